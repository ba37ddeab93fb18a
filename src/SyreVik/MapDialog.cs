/*
 * Shows one located point on a map inside a dialog, with a button that opens the same point on
 * OpenStreetMap in the browser. The dialog is queued before the map starts, so map setup runs
 * while it shows, and the method returns only after the dialog closes.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using uniffi.zenlerio_ffi;

namespace SyreVik;

/// <summary>Detail jednoho záznamu na mapě.</summary>
internal static class MapDialog
{
    public static async Task Show(XamlRoot root, string title, GeoLocation point)
    {
        var map = new MapView { Width = 680, Height = 440 };
        var dialog = new ContentDialog
        {
            XamlRoot = root,
            Title = title,
            Content = map,
            CloseButtonText = Loc.T("Zavřít", "Close"),
            SecondaryButtonText = Loc.T("Otevřít v prohlížeči", "Open in browser"),
            RequestedTheme = (root.Content as FrameworkElement)?.ActualTheme
                ?? ElementTheme.Default,
        };
        dialog.Resources["ContentDialogMaxWidth"] = 900d;
        // The button keeps the dialog open and opens the point in the browser.
        dialog.SecondaryButtonClick += async (_, args) =>
        {
            args.Cancel = true;
            // Invariant culture keeps a dot as the decimal separator, so a comma locale cannot
            // break the URL.
            var lat = point.Latitude.ToString(System.Globalization.CultureInfo.InvariantCulture);
            var lon = point.Longitude.ToString(System.Globalization.CultureInfo.InvariantCulture);
            await Windows.System.Launcher.LaunchUriAsync(
                new Uri($"https://www.openstreetmap.org/?mlat={lat}&mlon={lon}#map=16/{lat}/{lon}"));
        };
        var shown = Dialogs.ShowQueued(dialog);
        try
        {
            // The map calls take longitude before latitude.
            await map.Start(point.Longitude, point.Latitude, 15, interactive: true);
            await map.Ready;
            map.Marker("point", point.Longitude, point.Latitude, "pin", "");
            // An accuracy circle is drawn only when accuracy is known and above 30 m; with 25 m
            // only the marker appears.
            if (point.AccuracyM is { } accuracy && accuracy > 30)
                map.Area(point.Longitude, point.Latitude, accuracy);
        }
        catch (Exception ex) when (ex is System.Runtime.InteropServices.COMException
            or InvalidOperationException or FileNotFoundException)
        {
            // The dialog itself stays usable even when the map fails to start.
        }
        await shown;
    }
}
