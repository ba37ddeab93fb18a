/*
 * Wraps a client feed over a set of room ids: it opens the feed, pages in older posts, and passes
 * posts, state changes and error text to subscribers. Each Reload takes a new generation number
 * and only swaps in its feed if no later Reload or Close has run; the Listener keeps that number
 * so callbacks from a replaced feed are dropped on the dispatcher queue. Post actions take a
 * snapshot of the current feed and report failures through Problem instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.UI.Dispatching;
using uniffi.zenlerio_ffi;
using Windows.Storage;

namespace SyreVik;

/// <summary>The unified cross-room time-line over the chosen channels.</summary>
internal sealed class TimelineFeed
{
    private readonly ZenlerioClient client;
    private readonly DispatcherQueue queue;
    private PostFeed? feed;
    private TaskHandle? handle;
    private int generation;        // scopes stale loads and events while a rebuild is in flight
    /// <summary>
    /// Set once the feed reports the start of history, so LoadOlder does nothing until the next
    /// Reload resets it.
    /// </summary>
    private bool reachedStart;
    private bool loadingOlder;

    public HashSet<string> Channels { get; private set; } = new();

    public TimelineFeed(ZenlerioClient client, DispatcherQueue queue)
    {
        this.client = client;
        this.queue = queue;
    }

    public bool Publishing { get; private set; }
    public bool Failed { get; private set; }
    public bool Loaded { get; private set; }

    public event Action<FeedItem[]>? Posts;
    public event Action? StateChanged;
    public event Action<string>? Problem;

    public async Task Start()
    {
        if (feed is not null) { return; }
        await Reload(refreshChannels: true);
    }

    public async Task Reload(bool refreshChannels)
    {
        // Example: Reload A takes generation 1 and awaits OpenFeed; Reload B takes 2; when A
        // resumes, 1 != 2, so A disposes its feed and B's feed is kept.
        var mine = ++generation;
        try
        {
            if (refreshChannels) { Channels = (await client.FeedRooms()).ToHashSet(); }
            var next = await client.OpenFeed(Channels.ToArray());
            if (mine != generation) { next.Dispose(); return; }
            // The previous observation handle and feed are disposed before the new feed is stored.
            Release();
            Failed = false;
            feed = next;
            reachedStart = false;
            loadingOlder = false;
            // The Listener keeps this reload's generation so its posts are delivered only while
            // this feed is current.
            handle = next.Observe(new Listener(this, mine));   // wire-up before the first page
            Loaded = true;
            StateChanged?.Invoke();
            // Loads the first page; LoadOlder swallows its own failures, so they do not mark the
            // feed as failed.
            await LoadOlder();
        }
        catch (ZenlerioException) { if (mine == generation) { Failed = true; StateChanged?.Invoke(); } }
    }

    public async Task LoadOlder()
    {
        // Snapshot taken so that, after the await, a Reload that replaced the feed can be detected
        // by comparing references.
        var s = feed;
        if (s is null || loadingOlder || reachedStart) { return; }
        loadingOlder = true;
        // Failures are swallowed so the flag is still cleared and a later call can retry; a load
        // whose feed has since been replaced leaves the new feed's state alone.
        try { var start = await s.LoadOlder(); if (feed == s) { reachedStart = start; } }
        catch (ZenlerioException) { }
        if (feed == s) { loadingOlder = false; }
    }

    public async Task React(FeedItem post, string key)
    {
        var current = feed;
        if (current is null) { return; }
        await Guard(() => current.ToggleReaction(post.RoomId, post.Event.ItemKey, key));
    }

    public async Task<bool> Publish(string roomId, string text, IReadOnlyList<StorageFile> photos)
    {
        var current = feed;
        // Returns false without raising any event when there is no feed, a publish is already
        // running, or both text and photos are empty.
        if (current is null || Publishing || (text.Length == 0 && photos.Count == 0)) { return false; }
        Publishing = true;
        StateChanged?.Invoke();
        try
        {
            if (photos.Count == 0)
            {
                await current.SendText(roomId, text);
            }
            else
            {
                for (var i = 0; i < photos.Count; i++)
                {
                    var bytes = await File.ReadAllBytesAsync(photos[i].Path);
                    // The text becomes the caption of the first photo only; with three photos and
                    // text "hi", photo 0 gets "hi" and photos 1 and 2 get null.
                    await current.SendImage(roomId, bytes, i == 0 && text.Length > 0 ? text : null, false);
                }
            }
            return true;
        }
        catch (Exception e) when (e is ZenlerioException or IOException or UnauthorizedAccessException)
        {
            // Feed errors use the client's error text; file read errors get a fixed localized
            // message. Photos sent before the failure stay sent.
            Problem?.Invoke(e is ZenlerioException p ? AppModel.ErrorText(p) : Loc.T("Fotku se nepodařilo přečíst.", "The photo could not be read."));
            return false;
        }
        finally { Publishing = false; StateChanged?.Invoke(); }
    }

    public async Task<bool> Edit(FeedItem post, string text)
    {
        var current = feed;
        if (current is null || text.Length == 0) { return false; }
        return await Guard(() => current.Edit(post.RoomId, post.Event.ItemKey, text));
    }

    public async Task Delete(FeedItem post)
    {
        var current = feed;
        if (current is null) { return; }
        await Guard(() => current.Redact(post.RoomId, post.Event.ItemKey));
    }

    public async Task Share(FeedItem post, string toRoom)
    {
        // Posts without an event id are skipped silently; sharing goes through the client and does
        // not need an open feed.
        if (post.Event.EventId is not { } id) { return; }
        try { await client.ForwardMessage(post.RoomId, id, toRoom); }
        catch (ZenlerioException e) { Problem?.Invoke(AppModel.ErrorText(e)); }
    }

    public async Task<RoomTimeline?> Comments(FeedItem post)
    {
        // Returns null when there is no feed, the post has no event id, or the call fails.
        if (feed is null || post.Event.EventId is not { } id) { return null; }
        try { return await feed.Comments(post.RoomId, id); }
        catch (ZenlerioException) { return null; }
    }

    public async Task SetChannel(string roomId, bool enabled)
    {
        try
        {
            await client.SetFeedRoom(roomId, enabled);
            // The local set changes only after the server call succeeds; the open feed is not
            // reopened here.
            if (enabled) { Channels.Add(roomId); } else { Channels.Remove(roomId); }
        }
        catch (ZenlerioException e) { Problem?.Invoke(AppModel.ErrorText(e)); }
    }

    public async Task RefreshChannels()
    {
        // On failure the previous set is kept.
        try { Channels = (await client.FeedRooms()).ToHashSet(); }
        catch (ZenlerioException) { }
    }

    public void Close()
    {
        // Bumping the generation makes any in-flight Reload discard its feed and drops listener
        // posts still queued.
        generation++;
        Release();
        Loaded = false;
    }

    private async Task<bool> Guard(Func<Task> action)
    {
        try { await action(); return true; }
        catch (ZenlerioException e) { Problem?.Invoke(AppModel.ErrorText(e)); return false; }
    }

    /// <summary>
    /// The action's own bool result is ignored; success means only that no exception was thrown.
    /// </summary>
    private async Task<bool> Guard(Func<Task<bool>> action)
    {
        try { await action(); return true; }
        catch (ZenlerioException e) { Problem?.Invoke(AppModel.ErrorText(e)); return false; }
    }

    private void Release()
    {
        // The handle is cancelled before it is disposed, and both fields are nulled, so a second
        // call does nothing.
        handle?.Cancel();
        handle?.Dispose();
        handle = null;
        feed?.Dispose();
        feed = null;
    }

    private sealed class Listener : FeedListener
    {
        private readonly TimelineFeed owner;
        private readonly int mine;

        public Listener(TimelineFeed owner, int mine)
        {
            this.owner = owner;
            this.mine = mine;
        }

        public void OnPosts(FeedItem[] posts)
        {
            // The generation is checked on the queue thread when the post is delivered, so posts
            // from a feed replaced in the meantime are dropped.
            owner.queue.TryEnqueue(() => { if (mine == owner.generation) { owner.Posts?.Invoke(posts); } });
        }
    }
}
