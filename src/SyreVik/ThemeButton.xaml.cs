/*
 * Menu button for choosing the app's appearance: the constructor sets the item labels, each
 * opening of the menu syncs the check marks from AppSettings.Theme, and each item's click handler
 * writes its choice back to that setting.
 */
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;

namespace SyreVik;

public sealed partial class ThemeButton : UserControl
{
    public ThemeButton()
    {
        // Must run first, since it creates the named items and trigger that the following lines
        // label.
        InitializeComponent();
        SystemItem.Text = Loc.T("Podle systému", "Use system setting");
        LightItem.Text = Loc.T("Světlý vzhled", "Light");
        DarkItem.Text = Loc.T("Tmavý vzhled", "Dark");
        ToolTipService.SetToolTip(Trigger, Loc.T("Vzhled", "Appearance"));
    }

    /// <summary>
    /// Re-reading the setting on every opening keeps the check marks current even if
    /// AppSettings.Theme changed while the menu was closed.
    /// </summary>
    private void OnOpening(object sender, object e)
    {
        SystemItem.IsChecked = AppSettings.Theme == ThemeChoice.System;
        LightItem.IsChecked = AppSettings.Theme == ThemeChoice.Light;
        DarkItem.IsChecked = AppSettings.Theme == ThemeChoice.Dark;
    }

    private void OnSystem(object sender, Microsoft.UI.Xaml.RoutedEventArgs e) => AppSettings.Theme = ThemeChoice.System;
    private void OnLight(object sender, Microsoft.UI.Xaml.RoutedEventArgs e) => AppSettings.Theme = ThemeChoice.Light;
    private void OnDark(object sender, Microsoft.UI.Xaml.RoutedEventArgs e) => AppSettings.Theme = ThemeChoice.Dark;
}
