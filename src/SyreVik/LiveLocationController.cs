/*
 * Tracks the rooms where the user shares live location and forwards position fixes to them. Attach
 * binds a client and dispatcher, restores unexpired shares from the client, and starts tracking if
 * any remain. Start and Stop add or remove one room, and Detach clears everything. One Geolocator
 * feeds fixes through the dispatcher to every unexpired share, while a 30-second timer stops
 * shares past their end. The shares dictionary holds end time and area per room, and sent holds
 * the last fix sent per room.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.UI.Dispatching;
using uniffi.zenlerio_ffi;
using Windows.Devices.Geolocation;

namespace SyreVik;

/// <summary>
/// Live sharing rooms on a machine that may have no GPS.
///
/// ShouldSendLiveLocation decides whether a fix is sent; this only carries it. Detach stops tracking and forgets
/// every share.
/// </summary>
internal sealed class LiveLocationController
{
    private sealed record Share(ulong EndsMs, LocationArea Area);

    private ZenlerioClient? client;
    private DispatcherQueue? dispatcher;
    private DispatcherQueueTimer? ticker;
    private Geolocator? locator;

    private readonly Dictionary<string, Share> shares = new();
    private readonly Dictionary<string, LocationFix> sent = new();

    public event Action? Changed;

    public IReadOnlyCollection<string> Rooms => shares.Keys;

    public bool IsSharing(string roomId)
    {
        return shares.ContainsKey(roomId);
    }

    public async Task Attach(ZenlerioClient owner, DispatcherQueue queue)
    {
        client = owner;
        dispatcher = queue;
        try
        {
            var preferences = await owner.Preferences();
            foreach (var live in await owner.OwnLiveLocations())
            {
                // Restored shares take the current LocationPrecision preference as their area, and
                // already-ended ones are skipped.
                if (live.EndsMs > Now()) shares[live.RoomId] = new Share(live.EndsMs, preferences.LocationPrecision);
            }
        }
        catch (ZenlerioException) { }
        // This fires even when loading failed, with whatever shares were read before the
        // exception.
        Changed?.Invoke();
        if (shares.Count > 0) await Track();
    }

    public void Detach()
    {
        StopTracking();
        shares.Clear();
        sent.Clear();
        client = null;
        Changed?.Invoke();
    }

    public async Task<bool> Start(string roomId, LiveLength length, LocationArea area)
    {
        // Fails before contacting the client if tracking cannot begin, for example when
        // positioning is not allowed.
        if (client == null || !await Track()) return false;
        await client.StartLiveLocation(roomId, length);
        // The end is computed locally. A 900000 ms length started at Now() = 1000 ends at 901000.
        shares[roomId] = new Share(Now() + ZenlerioFfiMethods.LiveLengthMs(length), area);
        // Dropping the last fix means the next fix is judged with no previous one for this room.
        sent.Remove(roomId);
        Changed?.Invoke();
        return true;
    }

    public async Task Stop(string roomId)
    {
        if (client != null)
        {
            // A failed server stop is ignored, so the share is still removed locally.
            try { await client.StopLiveLocation(roomId); } catch (ZenlerioException) { }
        }
        shares.Remove(roomId);
        sent.Remove(roomId);
        if (shares.Count == 0) StopTracking();
        Changed?.Invoke();
    }

    private static ulong Now()
    {
        return (ulong)DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }

    private async Task<bool> Track()
    {
        // Only one locator exists, and later calls reuse it.
        if (locator != null) return true;
        if (!await Positioning.Allowed()) return false;
        locator = new Geolocator
        {
            // High accuracy, reported after five metres of movement.
            DesiredAccuracy = PositionAccuracy.High,
            MovementThreshold = 5,
        };
        locator.PositionChanged += OnPosition;
        // Ending has to happen at the end, not at the next movement, so a timer checks every thirty seconds.
        if (dispatcher != null)
        {
            ticker = dispatcher.CreateTimer();
            ticker.Interval = TimeSpan.FromSeconds(30);
            ticker.Tick += async (_, _) => await Expire();
            ticker.Start();
        }
        return true;
    }

    private void StopTracking()
    {
        if (locator != null)
        {
            locator.PositionChanged -= OnPosition;
            locator = null;
        }
        ticker?.Stop();
        ticker = null;
    }

    private async Task Expire()
    {
        // The snapshot is needed because Stop removes entries from shares while the loop runs.
        foreach (var roomId in shares.Where(s => s.Value.EndsMs <= Now()).Select(s => s.Key).ToList())
        {
            await Stop(roomId);
        }
    }

    private void OnPosition(Geolocator sender, PositionChangedEventArgs args)
    {
        var fix = Positioning.Fix(args.Position.Coordinate);
        // Delivery runs on the dispatcher, so shares and sent are only touched there.
        dispatcher?.TryEnqueue(async () => await Deliver(fix));
    }

    private async Task Deliver(LocationFix fix)
    {
        if (client == null) return;
        foreach (var (roomId, share) in shares.ToList())
        {
            // Re-checked after each await, because Detach may have cleared the client meanwhile.
            if (client == null) return;
            if (share.EndsMs <= Now()) continue;
            sent.TryGetValue(roomId, out var previous);
            // The count of active shares is passed along with the previous fix and the area.
            if (!ZenlerioFfiMethods.ShouldSendLiveLocation(previous, fix, share.Area, (uint)shares.Count)) continue;
            sent[roomId] = fix;
            try { await client.SendLiveLocation(roomId, fix.Location, share.Area); }
            catch (ZenlerioException) { }
        }
    }
}
