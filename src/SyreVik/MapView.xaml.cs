using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.Web.WebView2.Core;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using uniffi.zenlerio_ffi;
using Windows.Foundation;

namespace SyreVik;

/// <summary>
/// The interactive map: an embedded Chromium surface hosting bundled,
/// offline map assets served from a virtual https origin. Markers, the
/// destination circle and flyover are small JSON messages.
/// </summary>
public sealed partial class MapView : UserControl
{
    internal const double HomeLongitude = 17.3, HomeLatitude = 49.4, HomeZoom = 6;
    private const string MapOrigin = "https://zenlerio.map/";
    private bool started, loaded;
    private readonly List<string> queue = new();
    private readonly TaskCompletionSource ready = new();

    public MapView()
    {
        InitializeComponent();
        Failure.Text = Loc.T("Mapu se nepodařilo načíst.", "The map could not be loaded.");
        SizeChanged += (_, _) => Send(new { type = "resize" });
    }

    /// <summary>Whether a point lies inside the bundled map data's buffered coverage bounds.</summary>
    internal static bool Covers(double longitude, double latitude) =>
        longitude >= 10.4 && longitude <= 24.2 && latitude >= 46.9 && latitude <= 51.9;

    /// <summary>Raised with the longitude and latitude of a point picked on the map.</summary>
    internal event Action<double, double>? Picked;

    /// <summary>Completes once the WebView is seeded at the requested position and loaded.</summary>
    internal Task Ready => ready.Task;

    /// <summary>
    /// Brings the surface up and seeds it with the requested position and
    /// <paramref name="interactive"/> after the first navigation -idempotent,
    /// so repeated opens of the same view are free.
    /// </summary>
    internal async Task Start(double longitude = HomeLongitude, double latitude = HomeLatitude,
                              double zoom = HomeZoom, bool interactive = true)
    {
        // Setting the flag before the first await makes a second call during startup return at
        // once instead of initialising the WebView twice.
        if (started) return;
        started = true;
        try
        {
            await Web.EnsureCoreWebView2Async();
            var core = Web.CoreWebView2;
            core.Settings.AreDevToolsEnabled = false;
            core.Settings.AreDefaultContextMenusEnabled = false;
            core.Settings.IsStatusBarEnabled = false;
            core.Settings.AreHostObjectsAllowed = false;
            core.Settings.IsGeneralAutofillEnabled = false;
            core.Settings.IsPasswordAutosaveEnabled = false;
            core.Settings.AreBrowserAcceleratorKeysEnabled = false;
            core.SetVirtualHostNameToFolderMapping("zenlerio.map",
                Path.Combine(AppContext.BaseDirectory, "Map"),
                CoreWebView2HostResourceAccessKind.Allow);

            // Both top-level and frame navigations are cancelled unless they stay under the
            // virtual map origin, so a link or script in the page cannot load any other site into
            // this surface.
            core.NavigationStarting += (_, args) => args.Cancel = !IsMapPage(args.Uri);
            core.FrameNavigationStarting += (_, args) => args.Cancel = !IsMapPage(args.Uri);
            core.NewWindowRequested += (_, args) => args.Handled = true;
            core.WebMessageReceived += OnMessage;
            Web.Source = new Uri(MapOrigin + "map.html");

            // The seed handler removes itself first, so the init message is posted only after the
            // first completed navigation and a later reload does not re-seed.
            void Seed(CoreWebView2 sender, CoreWebView2NavigationCompletedEventArgs args)
            {
                core.NavigationCompleted -= Seed;
                core.PostWebMessageAsJson(JsonSerializer.Serialize(new
                {
                    type = "init",
                    center = new[] { longitude, latitude },
                    zoom,
                    interactive,
                })); //our own payload, not the user's text
            }
            core.NavigationCompleted += Seed;
        }
        catch (Exception error) when (error is System.Runtime.InteropServices.COMException
            or InvalidOperationException or FileNotFoundException)
        {
            Failure.Visibility = Visibility.Visible; //runtime absence or missing bundle is a normal state
            // Ready fails only for these caught errors; any other exception leaves it pending
            // forever.
            ready.TrySetException(error); //a caught error stays observed even with no awaiter
        }
    }

    private static bool IsMapPage(string uri) =>
        uri.StartsWith(MapOrigin, StringComparison.OrdinalIgnoreCase);

    private void OnMessage(CoreWebView2 sender, CoreWebView2WebMessageReceivedEventArgs args)
    {
        if (!IsMapPage(args.Source)) return; //the map posts only from the virtual origin
        var json = args.WebMessageAsJson;
        // A message posted from the page as a string arrives double-encoded as a JSON string
        // literal, so it is unwrapped once before parsing; an object posted directly is parsed as
        // is.
        using var message = JsonDocument.Parse(
            json != null && json.StartsWith('"') ? JsonSerializer.Deserialize<string>(json)! : args.WebMessageAsJson);
        var root = message.RootElement;
        switch (root.GetProperty("type").GetString())
        {
            case "ready":
                loaded = true;
                // Messages sent before the page reported ready were queued in order and are
                // flushed here in that same order, so a marker added early still lands after the
                // init seed.
                foreach (var pending in queue) Web.CoreWebView2.PostWebMessageAsJson(pending);
                queue.Clear();
                ready.TrySetResult();
                break;
            case "picked":
                Picked?.Invoke(root.GetProperty("lon").GetDouble(),
                               root.GetProperty("lat").GetDouble());
                break;
        }
    }

    private void Send(object message)
    {
        var json = JsonSerializer.Serialize(message);
        // Before Start nothing is queued, so calls made on a view that was never started are
        // dropped rather than kept.
        if (loaded) Web.CoreWebView2.PostWebMessageAsJson(json);
        else if (started) queue.Add(json);
    }

    /// <summary>Shows (or moves) a marker, optionally with an avatar.</summary>
    internal void Marker(string id, double longitude, double latitude,
                         string kind, string label, string? avatar = null) =>
        Send(new { type = "marker", id, lon = longitude, lat = latitude, kind, label, avatar });

    internal void RemoveMarker(string id) => Send(new { type = "removeMarker", id });

    internal void Pick(bool enabled) => Send(new { type = "pick", enabled });

    /// <summary>Shows the selected location.</summary>
    internal void Place(double longitude, double latitude) =>
        Send(new { type = "place", lon = longitude, lat = latitude });

    internal void Unplace() => Send(new { type = "unplace" });

    internal void Area(double longitude, double latitude, double radius) =>
        Send(new { type = "area", lon = longitude, lat = latitude, radius });

    internal void ClearArea() => Send(new { type = "clearArea" });

    internal void Fly(double longitude, double latitude, double zoom) =>
        Send(new { type = "fly", lon = longitude, lat = latitude, zoom });

    internal void Jump(double longitude, double latitude, double zoom) =>
        Send(new { type = "jump", lon = longitude, lat = latitude, zoom });

    /// <summary>
    /// The avatar as an inline data URI -no file. <c>null</c> when unavailable.
    /// </summary>
    internal static async Task<string?> AvatarData(ZenlerioClient client, string source)
    {
        try
        {
            var bytes = await client.LoadMedia(source, 96, 96);
            // The bytes are labelled as JPEG whatever their actual format; a load failure gives
            // null instead of throwing.
            return "data:image/jpeg;base64," + Convert.ToBase64String(bytes);
        }
        catch (ZenlerioException) { return null; }
    }
}

/// <summary>
/// Decrypted media access: downloads are staged in the app's temporary area,
/// which the app clears; thumbnails are cached in memory.
/// </summary>
internal static class Media
{
    private static readonly string TempDir =
        Path.Combine(Path.GetTempPath(), "SyreVik", "media");

    public static void ClearTemp()
    {
        try { if (Directory.Exists(TempDir)) Directory.Delete(TempDir, true); }
        catch (Exception error) when (error is IOException or UnauthorizedAccessException) { }
    }

    /// <summary>
    /// Fetches media and stages it under a hashed name that keeps the
    /// original extension (attachments open by file type).
    /// </summary>
    public static async Task<string> Download(ZenlerioClient client, string source, string name)
    {
        Directory.CreateDirectory(TempDir);
        // The key is the first 16 hex characters of the SHA-1 of the source, so the same source
        // always maps to the same file and a repeat download is skipped once it exists.
        var key = Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(
            System.Text.Encoding.UTF8.GetBytes(source)))[..16];
        // Only the extension of the supplied name is kept; an empty extension gives a file with
        // the bare key.
        var path = Path.Combine(TempDir, key + Path.GetExtension(name));
        if (!File.Exists(path))
        {
            var bytes = await client.LoadMedia(source, 0, 0);
            await File.WriteAllBytesAsync(path, bytes);
        }
        return path;
    }

    private static readonly Dictionary<string, Microsoft.UI.Xaml.Media.ImageSource> Thumbnails = new();
    private static readonly Dictionary<string, Task<Microsoft.UI.Xaml.Media.ImageSource?>> Loading = new();
    private static readonly Dictionary<string, DateTime> Failed = new();
    private const int CacheLimit = 300;

    /// <summary>
    /// Shared, memory-only thumbnail service: concurrent identical requests
    /// share one fetch, only successful decodes are cached (failures are
    /// retried after a backoff).
    /// </summary>
    public static Task<Microsoft.UI.Xaml.Media.ImageSource?> Thumbnail(ZenlerioClient client, string source, uint width, uint height)
    {
        // Size is part of the key, so the same source at two sizes is fetched and cached twice.
        var key = $"{width}x{height}|{source}";
        if (Thumbnails.TryGetValue(key, out var image)) return Task.FromResult<Microsoft.UI.Xaml.Media.ImageSource?>(image);
        // A failed key returns null for 60 seconds from the failure, after which the next request
        // fetches again.
        if (Failed.TryGetValue(key, out var failedAt) && DateTime.UtcNow - failedAt < TimeSpan.FromSeconds(60))
            return Task.FromResult<Microsoft.UI.Xaml.Media.ImageSource?>(null);
        // Concurrent callers for the same key share the one in-flight task; Fetch removes it when
        // it finishes, success or failure.
        if (!Loading.TryGetValue(key, out var task)) Loading[key] = task = Fetch(client, source, width, height, key);
        return task;
    }

    private static async Task<Microsoft.UI.Xaml.Media.ImageSource?> Fetch(ZenlerioClient client, string source, uint width, uint height, string key)
    {
        try
        {
            var bytes = await client.LoadMedia(source, width, height);
            // The decode width is capped at 960, so a 1200-wide request decodes at 960 while the
            // cache key still says 1200.
            var image = await Avatars.Decode(bytes, (int)Math.Min(width, 960));
            // At 300 entries the first 100 keys returned by the dictionary are dropped before
            // adding, keeping the count at most 300; which entries go follows enumeration order,
            // not age.
            if (Thumbnails.Count >= CacheLimit)
                foreach (var stale in Thumbnails.Keys.Take(100).ToList()) Thumbnails.Remove(stale);
            Thumbnails[key] = image;
            return image;
        }
        catch (Exception error) when (error is ZenlerioException or System.Runtime.InteropServices.COMException)
        {
            Failed[key] = DateTime.UtcNow;
            return null;
        }
        finally { Loading.Remove(key); }
    }
}
