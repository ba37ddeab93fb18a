/*
 * Keeps other users' presence and status text, who is typing in each room, and the user's own
 * status for one client at a time, and raises Changed when any of it differs. Attach starts an
 * own-status watch, a typing watch and a 60-second timer that re-polls the tracked users. Detach
 * cancels them and clears everything. Watch callbacks are queued onto the dispatcher, and a
 * generation counter lets stale typing updates and in-flight polls discard their results.
 */
using Microsoft.UI.Dispatching;

using uniffi.zenlerio_ffi;

namespace SyreVik;

/// Other users' presence, polled while the UI is active rather than streamed. Each poll costs one
/// request per tracked user.
internal sealed class PresenceTracker
{
    private static readonly TimeSpan Interval = TimeSpan.FromSeconds(60);
    /// <summary>
    /// Track keeps only the first 40 IDs in enumeration order, so a list of 100 members polls 40
    /// users per tick.
    /// </summary>
    private const int MaxTracked = 40;

    private readonly Dictionary<string, PresenceStatus> presence = new();
    private readonly Dictionary<string, string> statuses = new();
    private readonly Dictionary<string, Typist[]> typing = new();
    private HashSet<string> tracked = new();
    private ZenlerioClient? client;
    private DispatcherQueue? dispatcher;
    private DispatcherQueueTimer? timer;
    private TaskHandle? typingTask;
    private TaskHandle? statusTask;
    private bool sharingTyping;
    /// Incremented at Detach so that a watch registered before an account switch cannot deliver
    /// into the new account's dictionaries.
    private int generation;

    public StatusMessage? OwnStatus { get; private set; }
    public event Action? Changed;

    public PresenceStatus? PresenceOf(string? userId) =>
        userId is not null && presence.TryGetValue(userId, out var status) ? status : null;

    public string? StatusOf(string? userId) =>
        userId is not null && statuses.TryGetValue(userId, out var text) ? text : null;

    public Typist[] TypingIn(string roomId) => typing.TryGetValue(roomId, out var value) ? value : [];

    public void Attach(ZenlerioClient owner, DispatcherQueue queue)
    {
        // Detach runs first so that a second Attach cancels the previous account's watches and
        // timer and empties its data.
        Detach();
        client = owner;
        dispatcher = queue;
        ++generation;
        App.Model.PrefsChanged += OnPrefs;
        // If the watch fails to start, statusTask stays null and OwnStatus stays unset until
        // SetStatus is called.
        try { statusTask = owner.ObserveOwnStatus(new StatusWatcher(this)); }
        catch (ZenlerioException) { }
        RestartTyping();
        timer = queue.CreateTimer();
        timer.Interval = Interval;
        // Refresh returns a Task that is not awaited here, so each tick starts a new poll.
        timer.Tick += (_, _) => Refresh();
        timer.Start();
        Refresh();
    }

    public void Detach()
    {
        App.Model.PrefsChanged -= OnPrefs;
        timer?.Stop();
        timer = null;
        typingTask?.Cancel();
        statusTask?.Cancel();
        typingTask = statusTask = null;
        client = null;
        ++generation;
        presence.Clear();
        statuses.Clear();
        typing.Clear();
        OwnStatus = null;
        sharingTyping = false;
    }

    /// Called each time a view that shows presence is filled. Only the first few are polled so
    /// that opening a member list does not turn every row into a request; an unchanged set is left
    /// as it is.
    public void Track(IEnumerable<string> userIds)
    {
        var wanted = userIds.Take(MaxTracked).ToHashSet();
        // SetEquals ignores order, so reordered rows with the same first 40 users cause no extra
        // poll.
        if (wanted.SetEquals(tracked)) return;
        tracked = wanted;
        Refresh();
    }

    public void SetStatus(StatusMessage status)
    {
        OwnStatus = status;
        Changed?.Invoke();
    }

    private void OnPrefs()
    {
        RestartTyping();
        Refresh();
    }

    private void RestartTyping()
    {
        var share = App.Model.Prefs?.ShareTyping ?? true;
        // Restarts only when the preference flipped or no watch is running. Clearing typing first
        // stops old indicators from lingering after sharing is turned off.
        if (share == sharingTyping && typingTask is not null) return;
        typingTask?.Cancel();
        typingTask = null;
        sharingTyping = share;
        typing.Clear();
        Changed?.Invoke();
        if (!share || client is null) return;
        // The watcher captures the current generation, so its updates are dropped once Detach or
        // Attach increments it.
        try { typingTask = client.ObserveTyping(new TypingWatcher(this, generation)); }
        catch (ZenlerioException) { }
    }

    /// Nothing is sent while the app is not active.
    private async Task Refresh()
    {
        // Client and generation are captured before any await. The check after each Presence call
        // stops the loop if the tracker was detached meanwhile.
        var current = client;
        var mine = generation;
        if (current is null || !App.IsActive) return;
        var share = App.Model.Prefs?.SharePresence ?? true;
        var changed = false;
        // With presence sharing off, known presence is dropped, but status texts are still fetched
        // and kept.
        if (!share && presence.Count > 0) { presence.Clear(); changed = true; }
        foreach (var userId in tracked.ToList())
        {
            try
            {
                var info = await current.Presence(userId);
                if (mine != generation) return;
                if (share)
                {
                    if (!presence.TryGetValue(userId, out var previous) || previous != info.Status)
                    { presence[userId] = info.Status; changed = true; }
                }
                if (info.StatusText is { } text)
                {
                    if (!statuses.TryGetValue(userId, out var old) || old != text)
                    { statuses[userId] = text; changed = true; }
                }
                else if (statuses.Remove(userId)) changed = true;
            }
            catch (ZenlerioException) { }
        }
        // One Changed event per poll, and none if no value differed.
        if (changed) Changed?.Invoke();
    }

    private void ReceiveTyping(int mine, string roomId, Typist[] typists)
    {
        if (mine != generation) return;
        var had = typing.ContainsKey(roomId);
        // An empty list removes the room; if the room was absent, nothing changed, so no event is
        // raised.
        if (typists.Length == 0) { if (!typing.Remove(roomId)) return; }
        else typing[roomId] = typists;
        if (had || typists.Length > 0) Changed?.Invoke();
    }

    private sealed class TypingWatcher(PresenceTracker owner, int mine) : TypingListener
    {
        public void OnUpdate(string roomId, Typist[] typists) =>
            owner.dispatcher?.TryEnqueue(() => owner.ReceiveTyping(mine, roomId, typists));
    }

    private sealed class StatusWatcher(PresenceTracker owner) : OwnStatusListener
    {
        public void OnUpdate(StatusMessage status) =>
            owner.dispatcher?.TryEnqueue(() => owner.SetStatus(status));
    }
}
