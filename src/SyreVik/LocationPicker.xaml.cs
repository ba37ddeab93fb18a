using System;
using System.Threading.Tasks;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using uniffi.zenlerio_ffi;

namespace SyreVik;

// A location in chat (design-ui.md §10). Without a location nothing else works, so the user picks one for
// themselves: a tap in the map of Czechia or Slovakia, or their GPS position when the device has one. The
// settings below the map decide how precisely it leaves the device.
public sealed partial class LocationPicker : UserControl
{
    public LocationPicker()
    {
        this.InitializeComponent();
        Hint.Text = Loc.T(
            "Klepni do mapy a vyber místo, nebo použij svou polohu. Mapa pokrývá Česko a Slovensko.",
            "Click the map to pick a place, or use your location. The map covers Czechia and Slovakia.");
        Locate.Content = Loc.T("Moje poloha", "My location");
        AreaLabel.Text = Loc.T("Přesnost sdílené polohy", "Precision of the shared location");
        Exact.Content = Loc.T("Přesně", "Exact");
        Neighborhood.Content = Loc.T("Okolí", "Neighborhood");
        City.Content = Loc.T("Město", "City");
        LiveLabel.Text = Loc.T("Sdílet živě na", "Share live for");
        Length.Items.Add(Loc.T("15 minut", "15 minutes"));
        Length.Items.Add(Loc.T("1 hodinu", "1 hour"));
        Length.Items.Add(Loc.T("8 hodin", "8 hours"));
        Length.SelectedIndex = 1;

        Map.Picked += (lon, lat) =>
        {
            // The map reports longitude first, while GeoLocation takes latitude first.
            point = new GeoLocation(lat, lon, null);
            Changed?.Invoke();
            Refresh();
        };
    }

    internal event Action? Changed;

    GeoLocation? point;
    LocationArea area;
    /// <summary>
    /// Guards OnArea while Start sets the radio buttons, so checking them programmatically neither
    /// overwrites the initial area nor redraws before a point exists.
    /// </summary>
    bool starting = true;

    internal bool HasPoint => point != null;
    internal GeoLocation Point => point!;
    internal LocationArea Area => area;

    /// <summary>
    /// Maps the combo box order built in the constructor; any other index, including -1 with
    /// nothing selected, falls back to one hour.
    /// </summary>
    internal LiveLength LiveDuration => Length.SelectedIndex switch
    {
        0 => LiveLength.Minutes15,
        2 => LiveLength.Hours8,
        _ => LiveLength.Hour1,
    };

    internal async Task Start(LocationArea initial)
    {
        area = initial;
        Exact.IsChecked = initial == LocationArea.Exact;
        Neighborhood.IsChecked = initial == LocationArea.Neighborhood;
        City.IsChecked = initial == LocationArea.City;
        // Cleared before the map loads, so the area choice works even when the map control fails
        // and Start returns early.
        starting = false;

        try
        {
            await Map.Start(17.3, 49.4, 6, interactive: true);
            await Map.Ready;
        }
        catch (Exception e) when (e is InvalidOperationException or System.Runtime.InteropServices.COMException
            or System.IO.FileNotFoundException)
        {
            // Without the map control the picker still works: the user can use their GPS position.
            return;
        }

        // Opened for a location, the picker is expected to take one: a tap in the map places the point.
        Map.Pick(true);
        // Asks for the GPS position right after the map is ready; a failure only changes the hint,
        // the map tap stays available.
        await Locate_();
    }

    async void OnLocate(object sender, RoutedEventArgs e) => await Locate_();

    async Task Locate_()
    {
        Locate.IsEnabled = false;
        var fix = await Positioning.Current();
        Locate.IsEnabled = true;

        if (fix == null)
        {
            Hint.Text = Loc.T(
                "Polohu se nepodařilo zjistit. Zkontroluj v nastavení Windows, že aplikace smí používat polohu, nebo vyber místo v mapě.",
                "Your location could not be determined. Check in Windows settings that apps may use your location, or pick a place on the map.");
            return;
        }

        // The point is taken even outside the map area, since it can still be sent; only the pin
        // and the fly-to need the map to cover it.
        point = fix.Location;
        if (MapView.Covers(point.Longitude, point.Latitude))
        {
            Map.Place(point.Longitude, point.Latitude);
            Map.Fly(point.Longitude, point.Latitude, 15);
        }
        else
        {
            Hint.Text = Loc.T(
                "Jsi mimo oblast mapy (Česko a Slovensko). Polohu můžeš přesto odeslat.",
                "You are outside the map area (Czechia and Slovakia). You can still send your location.");
        }

        Changed?.Invoke();
        Refresh();
    }

    void OnArea(object sender, RoutedEventArgs e)
    {
        if (starting) return;
        area = Neighborhood.IsChecked == true ? LocationArea.Neighborhood
            : City.IsChecked == true ? LocationArea.City
            : LocationArea.Exact;
        Refresh();
    }

    // Draws the circle that matches the chosen precision, so the user sees what the recipient will get, and
    // nothing at all for an exact location, which is drawn as a pin instead.
    void Refresh()
    {
        if (point == null) return;
        if (area == LocationArea.Exact)
        {
            Map.ClearArea();
            return;
        }

        var blurred = ZenlerioFfiMethods.BlurLocation(point, area);
        // A missing accuracy draws a circle of radius zero.
        Map.Area(blurred.Longitude, blurred.Latitude, blurred.AccuracyM ?? 0);
    }
}
