using System;
using System.Threading.Tasks;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Documents;
using uniffi.zenlerio_ffi;
using Windows.System;

namespace SyreVik;

/// <summary>
/// How a clickable URL from a message behaves.
///
/// The label and the address are checked together (CheckLink), the click opens the address the check returns,
/// and anything the verdict is not sure about is said aloud before it goes anywhere.
/// </summary>
internal static class Links
{
    public static Hyperlink Create(string url)
    {
        var link = new Hyperlink();
        link.Inlines.Add(new Run { Text = url });
        link.Click += async (sender, _) =>
        {
            // The visible text is the URL itself, so label and address are checked as equal.
            if (sender.XamlRoot is { } root) await Open(root, url, url);
        };
        return link;
    }

    public static async Task Open(XamlRoot root, string label, string url)
    {
        var check = ZenlerioFfiMethods.CheckLink(label, url);
        // A null verdict or a URL that does not parse as absolute opens nothing.
        if (check is null || !Uri.TryCreate(check.Url, UriKind.Absolute, out var uri)) return;
        // The launched address is the one the check returned, not the raw url argument.
        if (check.Warn && !await Confirm(root, check)) return;
        await Launcher.LaunchUriAsync(uri);
    }

    private static async Task<bool> Confirm(XamlRoot root, LinkCheck check)
    {
        var body = new StackPanel { Spacing = 10, Width = 420 };
        body.Children.Add(new TextBlock
        {
            Text = check.LabelHost is { } shown && shown != check.Host
                ? Loc.T($"Odkaz ukazuje {shown}, ale ve skutečnosti vede na {check.Host}. Takhle často vypadá podvod.",
                        $"The link shows {shown} but really leads to {check.Host}. Scams often look like this.")
                : Loc.T($"Adresa {check.Host} vypadá neobvykle (napodobená písmena, číselná adresa nebo jméno v adrese). Otevři ji, jen když víš, kam vede.",
                        $"The address {check.Host} looks unusual (lookalike letters, a numeric address or a name inside the address). Only open it if you know where it goes."),
            TextWrapping = TextWrapping.Wrap,
        });
        // The full address is shown selectable so it can be copied and inspected before deciding.
        body.Children.Add(new TextBlock
        {
            Text = check.Url,
            TextWrapping = TextWrapping.Wrap,
            FontSize = 12,
            Opacity = 0.7,
            IsTextSelectionEnabled = true,
        });
        var dialog = Dialogs.Create(root, Loc.T("Opravdu otevřít odkaz?", "Open this link?"), body,
            Loc.T("Přesto otevřít", "Open anyway"));
        // The close button is the default, so Enter cancels.
        dialog.DefaultButton = ContentDialogButton.Close;
        // Only the primary button opens the link; closing or Escape counts as a refusal.
        return await Dialogs.ShowQueued(dialog) == ContentDialogResult.Primary;
    }
}
