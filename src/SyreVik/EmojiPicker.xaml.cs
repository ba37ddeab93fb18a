/*
 * Shows emoji in a grid: one group's items, the recently used list, or every item whose folded
 * text contains the folded search term. Tab buttons carry their group index in Tag, with -1
 * meaning recents. Clicking a tab clears the search, sets the shared group field, dims the other
 * tabs and refills the grid. Search matching uses a precomputed array that runs parallel to
 * EmojiData.Items. Choosing an item records it as recent and raises Picked with the glyph.
 */
using System.Linq;
using System.Globalization;
using System.Text;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;

namespace SyreVik;

/// <summary>Grid picker over the shortcode list with search and recents.</summary>
public sealed partial class EmojiPicker: UserControl
{
    int group;
    readonly List<Button> tabs = [];

    public EmojiPicker()
    {
        InitializeComponent();
        Search.PlaceholderText = Loc.T("Hledat emoji", "Search emoji");
        EmptyText.Text = Loc.T("Nic nenalezeno.", "Nothing found.");
        // BuildTabs sets group, so it must run before the first Show.
        BuildTabs();
        Show();
    }

    /// <summary>Fires with the chosen glyph.</summary>
    internal event Action<string>? Picked;

    /// <summary>
    /// Built once in item order; Show looks entries up by an item's position, so this array must
    /// stay aligned with EmojiData.Items.
    /// </summary>
    static readonly string[] Normalized = [
        ..EmojiData.Items.Select(i => Fold(i.Item3))];

    /// <summary>Lower-cased, accent-stripped text so "cerven" finds
    /// "červeň".</summary>
    static string Fold(string text)
    {
        // FormD splits a letter such as "č" into "c" plus a combining caron, which the loop below
        // drops as a non-spacing mark.
        var normal = text.ToLowerInvariant().Normalize(NormalizationForm.FormD);
        var sb = new StringBuilder(normal.Length);
        foreach (var c in normal)
            if (CharUnicodeInfo.GetUnicodeCategory(c)
                != UnicodeCategory.NonSpacingMark)
                sb.Append(c);
        return sb.ToString();
    }

    void BuildTabs()
    {
        var recent = Tab("\uE81C", Loc.T("Naposledy použité", "Recent"), -1);
        recent.FontFamily = new FontFamily("Segoe Fluent Icons");
        Tabs.Children.Add(recent);
        tabs.Add(recent);

        for (var i = 0; i < EmojiData.Groups.Length; i++)
        {
            var index = i;
            // First throws if a group has no items, so every group needs at least one to give its
            // tab a sample glyph.
            var sample = EmojiData.Items.First(item => item.Group == index).Text;
            var tab = Tab(sample, EmojiData.Groups[index], index);
            Tabs.Children.Add(tab);
            tabs.Add(tab);
        }
        // Opens on recents when there are any, otherwise on group 0.
        group = RecentOrDefault();
        Mark();
    }

    static int RecentOrDefault() =>
        AppSettings.RecentEmoji.Count > 0 ? -1 : 0;

    Button Tab(string glyph, string tip, int index)
    {
        var button = new Button
        {
            Content = glyph, FontSize = 16,
            Padding = new Microsoft.UI.Xaml.Thickness(7, 5, 7, 5),
            Background = null, BorderThickness = new Microsoft.UI.Xaml.Thickness(0),
            Tag = index
        };
        Microsoft.UI.Xaml.Controls.ToolTipService.SetToolTip(button, tip);
        button.Click += (_, _) => { Search.Text = ""; group = index; Mark(); Show(); };
        return button;
    }

    void Mark()
    {
        foreach (var tab in tabs)
            tab.Opacity = (int)tab.Tag == group ? 1 : 0.5;
    }

    void OnSearch(object sender, TextChangedEventArgs e) => Show();

    void Show()
    {
        var term = Fold(Search.Text.Trim());
        IEnumerable<string> emoji;
        // A non-empty term searches all items and ignores the selected tab.
        if (term.Length > 0)
            emoji = EmojiData.Items
                .Where((_, i) => Normalized[i].Contains(term))
                .Select(i => i.Text);
        else if (group < 0)
            emoji = AppSettings.RecentEmoji;
        else
            emoji = EmojiData.Items.Where(i => i.Group == group).Select(i => i.Text);

        var list = emoji.ToList();
        Grid.ItemsSource = list;
        EmptyText.Visibility = list.Count == 0
            ? Visibility.Visible : Visibility.Collapsed;
    }

    void OnPicked(object sender, ItemClickEventArgs e)
    {
        if (e.ClickedItem is string glyph)
        {
            AppSettings.AddRecentEmoji(glyph);
            Picked?.Invoke(glyph);
        }
    }
}
