using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading.Tasks;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;
using uniffi.zenlerio_ffi;

namespace SyreVik;

/// <summary>
/// Loads conversation pictures through the engine and keeps the decoded images
/// shared, so the same avatar is decoded once. A picture that failed to load is
/// not asked for again for a minute.
/// </summary>
internal static class Avatars
{
    private static readonly TimeSpan Retry = TimeSpan.FromSeconds(60);
    private static readonly Dictionary<string, ImageSource?> Cache = new();
    private static readonly Dictionary<string, Task<ImageSource?>> Loading = new();
    private static readonly Dictionary<string, DateTime> Failed = new();

    public static Task<ImageSource?> Load(ZenlerioClient client, string source)
    {
        // Only successful decodes are cached, so a failed picture is retried once its cooldown
        // runs out.
        if (Cache.TryGetValue(source, out var cached))
        {
            return Task.FromResult(cached);
        }

        // Within a minute of a failure, callers get null at once without reaching the engine.
        if (Failed.TryGetValue(source, out var failedAt) && DateTime.UtcNow - failedAt < Retry)
        {
            return Task.FromResult<ImageSource?>(null);
        }

        // Concurrent callers for the same source share one in-flight task instead of fetching
        // twice.
        if (!Loading.TryGetValue(source, out var task))
        {
            task = Fetch(client, source);
            Loading[source] = task;
        }

        return task;
    }

    private static async Task<ImageSource?> Fetch(ZenlerioClient client, string source)
    {
        try
        {
            // The engine is asked for 96×96 and the decode also caps the width at 96, so cached
            // images stay small.
            var bytes = await client.LoadMedia(source, 96, 96);
            var image = await Decode(bytes, pixelWidth: 96);
            Cache[source] = image;
            return image;
        }
        catch (Exception error) when (error is ZenlerioException or System.Runtime.InteropServices.COMException)
        {
            // A COMException means the engine returned bytes that the image decoder could not read.
            Failed[source] = DateTime.UtcNow;
            return null;
        }
        finally
        {
            // Removal follows the cache write, so a later call always finds either the image or a
            // fresh fetch.
            Loading.Remove(source);
        }
    }

    public static async Task<BitmapImage> Decode(byte[] bytes, int pixelWidth = 0)
    {
        using var stream = new Windows.Storage.Streams.InMemoryRandomAccessStream();
        await stream.WriteAsync(bytes.AsBuffer());
        // Writing leaves the position at the end, and the decoder reads from the current position.
        stream.Seek(0);
        var image = new BitmapImage();
        // A width of 0 decodes at the image's full size.
        if (pixelWidth > 0)
        {
            image.DecodePixelWidth = pixelWidth;
        }

        await image.SetSourceAsync(stream);
        return image;
    }
}
