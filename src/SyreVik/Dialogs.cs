/*
 * Helpers for ContentDialog. Create builds a dialog bound to a XamlRoot in the shell's current
 * theme, ShowQueued shows dialogs one at a time, and HideAll closes any open on a root.
 */
using System.Threading;
using System.Threading.Tasks;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;

namespace SyreVik;

/// <summary>Serialises ContentDialog over the app, so concurrent sources never collide.</summary>
static class Dialogs
{
    /// <summary>
    /// One slot, so later callers of ShowQueued wait until the current dialog closes.
    /// </summary>
    static readonly SemaphoreSlim Gate = new(1, 1);

    public static async Task<ContentDialogResult> ShowQueued(this ContentDialog dialog)
    {
        await Gate.WaitAsync();
        try
        {
            return await dialog.ShowAsync();
        }
        finally
        {
            // Released in finally so a failed ShowAsync does not block later dialogs.
            Gate.Release();
        }
    }

    /// <summary>Builds a dialog themed and anchored to the given root.</summary>
    public static ContentDialog Create(XamlRoot root, string title, object content, string? primary, string? close = null)
    {
        // Falls back to the default theme when the root content is not a FrameworkElement.
        var dialog = new ContentDialog
        {
            XamlRoot = root,
            Title = title,
            Content = content,
            RequestedTheme = root.Content is FrameworkElement shell ? shell.ActualTheme : ElementTheme.Default,
        };
        if (primary is not null)
        {
            dialog.PrimaryButtonText = primary;
            dialog.DefaultButton = ContentDialogButton.Primary;
        }
        dialog.CloseButtonText = close ?? Loc.T("Zrušit", "Cancel");
        return dialog;
    }

    /// <summary>Closes every dialog open on the given root.</summary>
    public static void HideAll(XamlRoot root)
    {
        // Hiding a dialog lets its ShowAsync return, which frees the gate for the next queued one.
        foreach (var popup in VisualTreeHelper.GetOpenPopupsForXamlRoot(root))
            if (popup.Child is ContentDialog open)
                open.Hide();
    }
}
