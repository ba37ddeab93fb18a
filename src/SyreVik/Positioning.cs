using uniffi.zenlerio_ffi;
using Windows.Devices.Geolocation;

namespace SyreVik;

/// <summary>Windows location access: whether it is allowed, one fix now, and fixes as records.</summary>
internal static class Positioning
{
    /// <summary>Asks Windows once; a denied or unavailable service answers false.</summary>
    public static async Task<bool> Allowed()
    {
        try
        {
            return await Geolocator.RequestAccessAsync() == GeolocationAccessStatus.Allowed;
        }
        catch (Exception ex) when (ex is System.Runtime.InteropServices.COMException or UnauthorizedAccessException)
        {
            return false;
        }
    }

    public static LocationFix Fix(Geocoordinate coordinate) => new(
        new GeoLocation(coordinate.Point.Position.Latitude, coordinate.Point.Position.Longitude, coordinate.Accuracy),
        coordinate.Speed is double speed && !double.IsNaN(speed) ? speed : null,
        (ulong)coordinate.Timestamp.ToUnixTimeMilliseconds());

    /// <summary>One fix, or null when location is not allowed or none comes within 15 seconds.</summary>
    public static async Task<LocationFix?> Current()
    {
        if (!await Allowed()) return null;
        try
        {
            var locator = new Geolocator { DesiredAccuracy = PositionAccuracy.High };
            var position = await locator.GetGeopositionAsync(TimeSpan.FromMinutes(1), TimeSpan.FromSeconds(15));
            return Fix(position.Coordinate);
        }
        catch (Exception ex) when (ex is System.Runtime.InteropServices.COMException or UnauthorizedAccessException or TimeoutException)
        {
            return null;
        }
    }
}
