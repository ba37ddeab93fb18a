using Windows.UI.ViewManagement;
using Microsoft.UI;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media.Animation;

namespace SyreVik;

/// <summary>
/// The coloured backdrop the frosted panels show through. Three broad coloured
/// ovals drift across the page, clipped to its bounds, and stay still while the
/// OS's animation effects are off.
/// </summary>
public sealed partial class AuroraBackground : UserControl
{
    public AuroraBackground()
    {
        InitializeComponent();
    }

    // Keeps the drifting ovals inside the page's bounds.
    private void OnSized(object sender, SizeChangedEventArgs e)
    {
        // The clip is rebuilt on each resize so it always matches the current page size; the
        // ovals' negative margins and drift would otherwise spill past it.
        Layer.Clip = new Microsoft.UI.Xaml.Media.RectangleGeometry
        {
            Rect = new Windows.Foundation.Rect(0, 0, e.NewSize.Width, e.NewSize.Height),
        };
    }

    // A storyboard plays in whatever frame holds the page, even one that is
    // hidden, so it starts only once the page is actually showing.
    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        // The setting is read at each load, so turning effects back on takes hold the next time
        // the page is shown.
        if (new UISettings().AnimationsEnabled)
        {
            Drift.Begin();
        }
    }

    private void OnUnloaded(object sender, RoutedEventArgs e) => Drift.Stop();
}
