/*
 * Covers the post feed, presence and status, read receipts, blocking, and live location, mostly
 * with two accounts from Stand. Listener classes push every callback's array into a
 * BlockingCollection. Stand.Wait drops arrays until one passes its test, so each wait reads the
 * first update that shows the expected state, not simply the next update. Timeline tests reuse
 * Items from Stand.cs to follow messages.
 */
using uniffi.zenlerio_ffi;
using Xunit;

namespace SyreVik.Tests;

/// <summary>The post feed through TimelineFeed, presence and status, and live location through the bindings and LiveLocationController.</summary>
public class SocialTests
{
    /// <summary>
    /// Non-text events give an empty body, so predicates can test any event without a cast.
    /// </summary>
    static string Body(TimelineEvent e) => e.Content is TimelineContent.Text t ? t.Body : "";

    sealed class Posts : FeedListener
    {
        public readonly System.Collections.Concurrent.BlockingCollection<FeedItem[]> Seen = new();
        public void OnPosts(FeedItem[] posts) => Seen.Add(posts);
    }

    [Fact]
    public async Task APublishedPostGetsAReactionAndAComment()
    {
        var (alice, _, _) = await Stand.Account("author");
        var channel = await alice.CreateGroup("Hory", []);
        var feed = new TimelineFeed(alice, null!);
        // The channel is set before Reload with refreshChannels, which must then list it in
        // Channels.
        await feed.SetChannel(channel, true);
        await feed.Reload(refreshChannels: true);
        Assert.Contains(channel, feed.Channels);

        Assert.True(await feed.Publish(channel, "Na Sněžce je sníh", []));
        using var reading = await alice.OpenFeed([channel]);
        var posts = new Posts();
        using var watch = reading.Observe(posts);
        // The post is awaited only after LoadOlder has pulled in the feed's history.
        await reading.LoadOlder();
        var post = Stand.Wait(posts.Seen, p => p.Length == 1)[0];
        Assert.Equal("Na Sněžce je sníh", Body(post.Event));

        await feed.React(post, "❤️");
        // The reaction shows up on the post the feed reports, marked as the reader's own.
        Assert.True(Stand.Wait(posts.Seen, p => p[0].Event.Reactions.Length == 1)[0].Event.Reactions[0].ReactedByMe);

        using var comments = (await feed.Comments(post))!;
        var items = new Items();
        using var thread = comments.Observe(items);
        await comments.SendText("Tak jedem!");
        // A comment is a reply in the post's thread, so its InReplyTo names the post's event id.
        Assert.Equal(post.Event.EventId, items.WaitFor(e => Body(e) == "Tak jedem!").InReplyTo!.EventId);
        // The post's comment count and latest comment update after the reply.
        var counted = Stand.Wait(posts.Seen, p => p[0].CommentCount == 1)[0];
        Assert.Equal("Tak jedem!", ((MessageContent.Text)counted.LatestComment!.Content).Body);
    }

    [Fact]
    public async Task PresenceFollowsSyncAndTheSharingPreference()
    {
        var (alice, _, _) = await Stand.Account("alice");
        var (bob, bobId, _) = await Stand.Account("bob");
        // Before Bob syncs, Alice sees him as offline.
        Assert.Equal(PresenceStatus.Offline, (await alice.Presence(bobId)).Status);
        await bob.StartSync();
        var until = (ulong)DateTimeOffset.UtcNow.AddHours(1).ToUnixTimeMilliseconds();
        await bob.SetStatus("Na horách", until);
        var info = await alice.Presence(bobId);
        Assert.Equal(PresenceStatus.Online, info.Status);
        Assert.Equal("Na horách", info.StatusText);
        // ExpireStatus called with the status's own end time clears the status and reports true.
        Assert.True(await bob.ExpireStatus(until));
        Assert.Null(await bob.OwnStatus());

        // An end time of now makes the status already expired, so neither side sees it.
        await bob.SetStatus("Hned jsem zpět", (ulong)DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
        Assert.Null(await bob.OwnStatus());
        Assert.Null((await alice.Presence(bobId)).StatusText);
        await bob.SavePreferences((await bob.Preferences()) with { SharePresence = false });
        // With sharing off, Alice sees Unknown rather than Offline.
        Assert.Equal(PresenceStatus.Unknown, (await alice.Presence(bobId)).Status);
    }

    [Fact]
    public async Task WithReadReceiptsOffTheSenderDoesNotSeeItRead()
    {
        var (alice, bob, roomId) = await Stand.DirectChat();
        await bob.SavePreferences((await bob.Preferences()) with { SendReadReceipts = false });
        using var aliceTimeline = await alice.Timeline(roomId);
        await aliceTimeline.SendText("seen?");
        await bob.MarkRoomRead(roomId);

        var items = new Items();
        using var watch = aliceTimeline.Observe(items);
        // No receipt goes out, so Alice's message lists nobody in ReadBy and her room list shows
        // it as Sent. Bob's own unread count still drops to 0.
        Assert.Empty(items.WaitFor(e => Body(e) == "seen?").ReadBy);
        var aliceRooms = new Rooms();
        using var aliceList = await alice.ObserveRooms(aliceRooms);
        Assert.Equal(MessageDelivery.Sent, Stand.Wait(aliceRooms.Updates, _ => true).Single(r => r.Id == roomId).LastMessage!.Delivery);
        var bobRooms = new Rooms();
        using var bobList = await bob.ObserveRooms(bobRooms);
        Assert.Equal(0ul, Stand.Wait(bobRooms.Updates, _ => true).Single(r => r.Id == roomId).UnreadMessages);
    }

    [Fact]
    public async Task ABlockedPersonsMessagesAreHiddenUntilUnblocked()
    {
        var (alice, bob, roomId) = await Stand.DirectChat();
        await bob.BlockUser(alice.UserId()!);
        using var aliceTimeline = await alice.Timeline(roomId);
        await aliceTimeline.SendText("hidden");

        using var bobTimeline = await bob.Timeline(roomId);
        var items = new Items();
        using var watch = bobTimeline.Observe(items);
        var rooms = new Rooms();
        using var list = await bob.ObserveRooms(rooms);
        // A blocked sender's message adds nothing to Bob's unread count.
        Assert.Equal(0ul, Stand.Wait(rooms.Updates, _ => true).Single(r => r.Id == roomId).UnreadMessages);
        // Waiting for any event first makes sure the timeline has loaded, so the absence check
        // below is meaningful.
        items.WaitFor(_ => true);
        Assert.DoesNotContain(items.Events(), e => Body(e) == "hidden");

        await bob.UnblockUser(alice.UserId()!);
        // Unblocking brings the hidden message back without it being sent again.
        items.WaitFor(e => Body(e) == "hidden");
    }

    sealed class People : LiveLocationListener
    {
        public readonly System.Collections.Concurrent.BlockingCollection<LivePerson[]> Seen = new();
        public void OnUpdate(LivePerson[] people) => Seen.Add(people);
    }

    [Fact]
    public async Task ALiveLocationReachesTheOtherMapUntilItStops()
    {
        var (alice, bob, roomId) = await Stand.DirectChat();
        var map = new People();
        using var watch = bob.ObserveLiveLocations(map);
        var controller = new LiveLocationController();
        await controller.Attach(alice, null!);
        // Nothing is shared live yet, so the controller lists no rooms.
        Assert.Empty(controller.Rooms);

        await alice.StartLiveLocation(roomId, LiveLength.Minutes15);
        var fix = new LocationFix(new GeoLocation(50.0875, 14.4213, 8), null, 1000);
        // With no previous fix, the first fix is due.
        Assert.True(ZenlerioFfiMethods.ShouldSendLiveLocation(null, fix, LocationArea.Neighborhood, 1));
        await alice.SendLiveLocation(roomId, fix.Location, LocationArea.Neighborhood);
        var seen = Stand.Wait(map.Seen, p => p.Any(x => x.Location is not null)).Single();
        // The Neighborhood area coarsens the fix: the received latitude rounds to 50.09 at two
        // decimals, and the accuracy reads 500 instead of 8.
        Assert.Equal(50.09, seen.Location!.Latitude, 2);
        Assert.Equal(500, seen.Location.AccuracyM);

        // Stopping through the controller empties Bob's map, and later sends fail with
        // LiveLocationEnded.
        await controller.Stop(roomId);
        Stand.Wait(map.Seen, p => p.Length == 0);
        await Assert.ThrowsAsync<ZenlerioException.LiveLocationEnded>(() => alice.SendLiveLocation(roomId, fix.Location, LocationArea.Exact));
    }

    [Fact]
    public void ALiveFixGoesOutOnlyAfterMovingOrWaiting()
    {
        // 0.00001° of latitude is about 1 m and 0.01° is about 1.1 km. Both near and far come 10 s
        // after the first fix.
        var first = new LocationFix(new GeoLocation(50, 14, null), null, 0);
        var near = first with { Location = new GeoLocation(50.00001, 14, null), AtMs = 10_000 };
        var far = first with { Location = new GeoLocation(50.01, 14, null), AtMs = 10_000 };
        var late = near with { AtMs = 61_000 };
        Assert.False(ZenlerioFfiMethods.ShouldSendLiveLocation(first, near, LocationArea.Exact, 1));
        Assert.True(ZenlerioFfiMethods.ShouldSendLiveLocation(first, far, LocationArea.Exact, 1));
        // The same small move becomes due once 61 s have passed.
        Assert.True(ZenlerioFfiMethods.ShouldSendLiveLocation(first, late, LocationArea.Exact, 1));
        // A last argument of 0 keeps even the far move from going out.
        Assert.False(ZenlerioFfiMethods.ShouldSendLiveLocation(first, far, LocationArea.Exact, 0));
    }
}
