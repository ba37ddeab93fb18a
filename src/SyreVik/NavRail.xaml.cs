using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;

namespace SyreVik;

/// <summary>The parts of the app the side rail switches between.</summary>
internal enum NavSection
{
    Chats,
    Timeline,
    News,
    Map,
    Settings,
}

/// <summary>
/// The side rail: one button a section, with an unread badge or a dot, and a button that starts
/// a new chat or group.
/// </summary>
public sealed partial class NavRail : UserControl
{
    readonly Dictionary<NavSection, (ToggleButton Button, InfoBadge Badge)> items = new();

    public NavRail()
    {
        InitializeComponent();
        Add(NavSection.Chats, "\uE8BD", Loc.T("Chaty", "Chats"));
        Add(NavSection.Timeline, "\uE8F1", Loc.T("Příspěvky", "Timeline"));
        Add(NavSection.News, "\uE789", Loc.T("Zprávy", "News"));
        Add(NavSection.Map, "\uE707", Loc.T("Mapa", "Map"));
        Add(NavSection.Settings, "\uE713", Loc.T("Nastavení", "Settings"));
        NewChatItem.Text = Loc.T("Nový chat", "New chat");
        NewGroupItem.Text = Loc.T("Nová skupina", "New group");
        ToolTipService.SetToolTip(NewButton, Loc.T("Nová konverzace", "New conversation"));
        Select(NavSection.Chats);
    }

    internal event Action<NavSection>? Picked;
    internal event Action? NewChat;
    internal event Action? NewGroup;

    void Add(NavSection section, string glyph, string label)
    {
        var badge = new InfoBadge
        {
            HorizontalAlignment = HorizontalAlignment.Right,
            VerticalAlignment = VerticalAlignment.Top,
            Visibility = Visibility.Collapsed,
        };
        var content = new Grid { Width = 40, Height = 32 };
        content.Children.Add(new FontIcon { Glyph = glyph, FontSize = 18 });
        content.Children.Add(badge);
        var button = new ToggleButton { Content = content, Width = 48, Height = 48, Padding = new Thickness(0) };
        ToolTipService.SetToolTip(button, label);
        button.Click += (_, _) =>
        {
            Select(section);
            Picked?.Invoke(section);
        };
        Sections.Children.Add(button);
        items[section] = (button, badge);
    }

    /// <summary>A count on the section's button; zero hides it.</summary>
    internal void SetBadge(NavSection section, int count)
    {
        var badge = items[section].Badge;
        badge.Value = count;
        badge.Visibility = count > 0 ? Visibility.Visible : Visibility.Collapsed;
    }

    /// <summary>A dot without a number, such as an update waiting in Settings.</summary>
    internal void SetDot(NavSection section, bool on)
    {
        var badge = items[section].Badge;
        badge.Value = -1;
        badge.Visibility = on ? Visibility.Visible : Visibility.Collapsed;
    }

    internal void Select(NavSection section)
    {
        foreach (var (key, item) in items) item.Button.IsChecked = key == section;
    }

    void OnNewChat(object sender, RoutedEventArgs e) => NewChat?.Invoke();

    void OnNewGroup(object sender, RoutedEventArgs e) => NewGroup?.Invoke();
}
