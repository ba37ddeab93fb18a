/*
 * Checks how TimelineRow.Layout turns timeline items into rows, and how rows and the Items
 * listener keep up with a live timeline. The synchronous tests build items by hand with Photo,
 * Text and Item and lay them out directly. The async ones sign in through Stand, send messages,
 * and watch the change batches that Items applies. Layout takes a known-rows dictionary, and
 * passing the same one across calls lets a row for the same item id come back as the same object,
 * which the pin and edit tests rely on.
 */
using uniffi.zenlerio_ffi;
using Xunit;

namespace SyreVik.Tests;

/// <summary>How the open chat's rows follow the timeline: albums, hidden rows, pins, and the stand-in's change batches.</summary>
public class RoomTests
{
    /// <summary>
    /// Shared by every test in the process and bumped with Interlocked, so each built item gets its
    /// own id even when tests run in parallel.
    /// </summary>
    static ulong at;

    /// <summary>
    /// Both media sources are built from the timestamp, so two photos with the same timestamp share
    /// a source.
    /// </summary>
    static TimelineItem Photo(string sender, ulong ts, string? caption = null) => Item(sender, ts,
        new TimelineContent.Image(caption, "mxc://x/" + ts, "mxc://x/" + ts, null, null, "p.jpg", 10, null));

    static TimelineItem Text(string sender, ulong ts, string body) => Item(sender, ts, new TimelineContent.Text(body, null));

    static TimelineItem Item(string sender, ulong ts, TimelineContent content)
    {
        // Ids run "$1", "$2" and so on, and the same string is passed as both identifiers of the
        // event.
        var id = "$" + Interlocked.Increment(ref at);
        return new TimelineItem(id, new TimelineItemKind.Event(new TimelineEvent(id, id, sender, null, null, ts, false, false,
            content, [], null, TimelineSendState.Sent, null, [], true, false, false)));
    }

    [Fact]
    public void PhotosSentTogetherFoldIntoOneAlbum()
    {
        // Eva's three photos lie within a minute of each other. Jan's first comes 1 s after Eva's
        // last, his second 10 minutes later, and his third 1 ms after that but with a caption.
        var items = new List<TimelineItem>
        {
            Photo("@eva:x", 1_000), Photo("@eva:x", 30_000), Photo("@eva:x", 60_000),
            Photo("@jan:x", 61_000),
            Photo("@jan:x", 61_000 + 10 * 60_000),
            Photo("@jan:x", 61_000 + 10 * 60_000 + 1, "caption"),
        };
        // One row comes back per item, in order, so rows[i] belongs to items[i].
        var rows = TimelineRow.Layout(items, new(), new HashSet<string>(), null!);
        // The album sits on its first row, and the rows of the photos folded into it are hidden.
        Assert.Equal(3, rows[0].Album!.Count);
        Assert.True(rows[1].Hidden && rows[2].Hidden);
        // A change of sender starts a new row even one second later, and a lone photo still gets a
        // one-item album.
        Assert.False(rows[3].Hidden);
        Assert.Single(rows[3].Album!);
        // The ten-minute gap keeps Jan's second photo out of the album before it.
        Assert.False(rows[4].Hidden);
        // The captioned photo gets no album, though it follows the previous one by only 1 ms.
        Assert.Null(rows[5].Album);
    }

    [Fact]
    public void ReadMarkersHideAndPinnedMessagesAreMarked()
    {
        var message = Text("@eva:x", 5, "pinned");
        // A read marker item, with no event behind it, comes before the message.
        var items = new List<TimelineItem> { new("marker", new TimelineItemKind.ReadMarker()), message };
        var known = new Dictionary<string, TimelineRow>();
        var rows = TimelineRow.Layout(items, known, new HashSet<string> { message.Id }, null!);
        Assert.True(rows[0].Hidden);
        Assert.True(rows[1].Marked);
        // The same known dictionary is passed with no pinned ids, so the row object is reused but
        // its Marked state is refreshed.
        var again = TimelineRow.Layout(items, known, new HashSet<string>(), null!);
        Assert.Same(rows[1], again[1]);
        Assert.False(again[1].Marked);
    }

    /// <summary>RoomView pages back once and keeps what it loaded; new messages must not push it out.</summary>
    [Fact]
    public async Task PagedHistoryStaysWhenNewMessagesArrive()
    {
        var (alice, _, _) = await Stand.Account("alice");
        var room = await alice.CreateGroup("History", []);
        using var timeline = await alice.Timeline(room);
        // The messages exist before observing, so the oldest ones are reached only by paging back.
        for (var i = 0; i < 25; i++) await timeline.SendText("m" + i);
        var items = new Items();
        using var watch = timeline.Observe(items);
        // A single backward page must report true and bring in m0.
        Assert.True(await timeline.PaginateBackwards());
        items.WaitFor(e => e.Content is TimelineContent.Text { Body: "m0" });

        for (var i = 25; i < 30; i++) await timeline.SendText("m" + i);
        items.WaitFor(e => e.Content is TimelineContent.Text { Body: "m29" });
        // Items writes All under this lock from the listener callback, so reads take it too.
        lock (items.All)
        {
            // The start-of-timeline item and the oldest message must both survive the five new
            // messages.
            Assert.Contains(items.All, i => i.Kind is TimelineItemKind.TimelineStart);
            Assert.Contains(items.Events(), e => e.Content is TimelineContent.Text { Body: "m0" });
        }
    }

    [Fact]
    public async Task AFileAndAVoiceNoteArriveWithTheirNamesAndSources()
    {
        var (alice, bob, roomId) = await Stand.DirectChat();
        using var sending = await alice.Timeline(roomId);
        using var receiving = await bob.Timeline(roomId);
        var items = new Items();
        using var watch = receiving.Observe(items);

        await sending.SendFile("milk, eggs"u8.ToArray(), "list.txt", "text/plain");
        await sending.SendVoice([1, 2, 3], "audio/mp4", 1500, [0.5f]);
        var file = (TimelineContent.File)items.WaitFor(e => e.Content is TimelineContent.File).Content;
        var voice = (TimelineContent.Audio)items.WaitFor(e => e.Content is TimelineContent.Audio).Content;
        Assert.Equal("list.txt", file.Name);
        // LoadMedia with both trailing arguments 0 returns exactly the bytes that were sent.
        Assert.Equal("milk, eggs"u8.ToArray(), await bob.LoadMedia(file.Source, 0, 0));
        Assert.Equal(new byte[] { 1, 2, 3 }, await bob.LoadMedia(voice.Source, 0, 0));
        Assert.True(voice.Voice);
    }

    [Fact]
    public async Task RowsFollowInsertsUpdatesAndRemovalsFromTheCore()
    {
        var (alice, _, _) = await Stand.Account("alice");
        var room = await alice.CreateGroup("Rows", []);
        using var timeline = await alice.Timeline(room);
        var items = new Items();
        using var watch = timeline.Observe(items);
        var known = new Dictionary<string, TimelineRow>();

        await timeline.SendText("one");
        await timeline.SendText("two");
        var two = items.WaitFor(e => e.Content is TimelineContent.Text { Body: "two" });
        // Snapshots All under the lock and lays it out with the shared known dictionary, so rows
        // for the same item can be compared by reference.
        List<TimelineRow> Rows() { lock (items.All) return TimelineRow.Layout(items.All.ToList(), known, new HashSet<string>(), null!); }
        var before = Rows().Single(r => r.Event?.ItemKey == two.ItemKey);

        await timeline.Edit(two.ItemKey, "two, edited");
        items.WaitFor(e => e.Content is TimelineContent.Text { Body: "two, edited" });
        var after = Rows().Single(r => r.Event?.ItemKey == two.ItemKey);
        // The edit reaches the row in place: it is the same object, with IsEdited now set.
        Assert.Same(before, after);
        Assert.True(after.Event!.IsEdited);

        lock (items.All)
        {
            // The first batch after Observe is a Reset, the sends arrive as PushBack, and the edit
            // arrives as a Set on the existing item.
            Assert.IsType<TimelineChange.Reset>(items.Changes[0]);
            Assert.Contains(items.Changes, c => c is TimelineChange.PushBack);
            Assert.Contains(items.Changes, c => c is TimelineChange.Set);
        }
    }
}
