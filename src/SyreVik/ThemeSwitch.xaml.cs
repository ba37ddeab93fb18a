using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace SyreVik;

/// Three-way appearance control (Light / Dark / System) shared by every page's Appearance card.
/// Each segment carries its own icon above its caption; the selected segment is ringed.
public sealed partial class ThemeSwitch : UserControl
{
    public ThemeSwitch()
    {
        this.InitializeComponent();

        LightLabel.Text = Loc.T("Světlý", "Light");
        DarkLabel.Text = Loc.T("Tmavý", "Dark");
        SystemLabel.Text = Loc.T("Podle systému", "System");
    }

    /// <summary>
    /// Subscribes on every load and unsubscribes on unload, so a page that drops this card stops
    /// receiving settings changes; the immediate Refresh shows the stored choice before any change
    /// arrives.
    /// </summary>
    private void OnLoaded(object sender, RoutedEventArgs e) { AppSettings.Changed += Refresh; Refresh(); }
    private void OnUnloaded(object sender, RoutedEventArgs e) => AppSettings.Changed -= Refresh;

    private void Refresh()
    {
        Mark(LightMark, LightContent, AppSettings.Theme == ThemeChoice.Light);
        Mark(DarkMark, DarkContent, AppSettings.Theme == ThemeChoice.Dark);
        Mark(SystemMark, SystemContent, AppSettings.Theme == ThemeChoice.System);
    }

    /// The selected segment shows its ring at full opacity; the others hide it and are dimmed.
    private static void Mark(UIElement mark, UIElement content, bool selected)
    {
        mark.Visibility = selected ? Visibility.Visible : Visibility.Collapsed;
        // Dimming only the content panel keeps the ring at full strength; exactly one segment
        // matches the stored theme, so one stays at 1.0 and the others drop to 0.6.
        content.Opacity = selected ? 1.0 : 0.6;
    }

    /// <summary>
    /// The handlers only store the choice; the ring moves when AppSettings raises Changed and
    /// Refresh runs.
    /// </summary>
    private void OnLight(object sender, RoutedEventArgs e) => AppSettings.Theme = ThemeChoice.Light;
    private void OnDark(object sender, RoutedEventArgs e) => AppSettings.Theme = ThemeChoice.Dark;
    private void OnSystem(object sender, RoutedEventArgs e) => AppSettings.Theme = ThemeChoice.System;
}
