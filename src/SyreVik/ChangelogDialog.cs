/*
 * Builds a "What's new" dialog from the changelog loaded for the current language. It shows either
 * one release or all of them, each as a bold header line followed by bulleted fixes and additions,
 * then passes the dialog to the shared queue and awaits it.
 */
using System.Linq;
using System.Threading.Tasks;
using Microsoft.UI.Text;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace SyreVik;

/// <summary>Dialog novinek — zobrazí verze z changelogu.</summary>
internal static class ChangelogDialog
{
    /// <param name="latestOnly">true = jen nejnovější verze;
    /// false = plný seznam historie.</param>
    public static async Task Show(XamlRoot root, bool latestOnly = false)
    {
        var panel = new StackPanel { Spacing = 6, Width = 480 };
        // Only the first header gets a zero top margin; each later header is pushed down 14 to
        // separate releases.
        var first = true;
        var releases = WindowsChangelog.Load(Loc.Code);
        // Take(1) keeps whichever release Load returns first; an empty list leaves the panel
        // blank.
        foreach (var r in latestOnly ? releases.Take(1) : releases)
        {
            panel.Children.Add(new TextBlock
            {
                Text = $"{r.Version} · {r.Channel} · {r.Date}",
                FontWeight = FontWeights.SemiBold,
                FontSize = 15,
                Margin = new Thickness(0, first ? 0 : 14, 0, 2)
            });
            first = false;
            // A section with no entries gets no heading at all.
            if (r.Fixed.Count > 0)
            {
                panel.Children.Add(SecurityDialogs.Heading(Loc.T("Opravy", "Fixes")));
                foreach (var e in r.Fixed)
                    panel.Children.Add(new TextBlock { Text = "• " + e, TextWrapping = TextWrapping.Wrap, FontSize = 13 });
            }
            if (r.Added.Count > 0)
            {
                panel.Children.Add(SecurityDialogs.Heading(Loc.T("Novinky", "New")));
                foreach (var e in r.Added)
                    panel.Children.Add(new TextBlock { Text = "+ " + e, TextWrapping = TextWrapping.Wrap, FontSize = 13 });
            }
        }
        // Capping the height at 480 makes long histories scroll inside the dialog.
        await Dialogs.ShowQueued(Dialogs.Create(root,
            Loc.T("Co je nového", "What's new"),
            new ScrollViewer { MaxHeight = 480, Content = panel },
            null, Loc.T("Zavřít", "Close")));
    }
}
