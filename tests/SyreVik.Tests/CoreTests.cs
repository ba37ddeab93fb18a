/*
 * Exercises the client bindings end to end: accounts, sessions, server lookup, room lists,
 * invitations, membership and timeline messages. Most tests create fresh accounts through Stand
 * helpers and open observers that push snapshots into Rooms or Items collectors. They then wait
 * for a snapshot matching a predicate before asserting. Updates arrive asynchronously and may
 * include intermediate states, so waits match on content rather than taking the first update.
 * Watches and timelines are mostly held in using declarations, so they are disposed when each test
 * ends.
 */
using uniffi.zenlerio_ffi;
using Xunit;

namespace SyreVik.Tests;

/// <summary>The jobs of the bindings, run through ZenlerioFfiMethods, ZenlerioClient and RoomTimeline against the stand-in core.</summary>
public class CoreTests
{
    /// <summary>
    /// Reduces an event to its text body, or to an empty string for any other content, so
    /// predicates can match messages by text without casting.
    /// </summary>
    static string Body(TimelineEvent e) => e.Content is TimelineContent.Text t ? t.Body : "";

    [Fact]
    public async Task SignInWithPasswordAndRefuseAWrongOne()
    {
        // One client registers the account, and a second client then signs in to it. The failed
        // login must leave that client signed out. The later success must resolve to the
        // registering client's user ID, with the display name equal to the chosen name.
        var name = Stand.NewName("sign");
        var first = await ZenlerioFfiMethods.CreateClient(Stand.Store(), null, ZenlerioFfiMethods.DefaultServer());
        await first.Register(name, "right password", "invite", "tests");

        var client = await ZenlerioFfiMethods.CreateClient(Stand.Store(), null, ZenlerioFfiMethods.DefaultServer());
        await Assert.ThrowsAsync<ZenlerioException.InvalidCredentials>(() => client.Login(name, "wrong", "tests"));
        Assert.False(client.IsLoggedIn());
        await client.Login(name, "right password", "tests");
        Assert.True(client.IsLoggedIn());
        Assert.Equal(first.UserId(), client.UserId());
        Assert.Equal(name, await client.DisplayName());
    }

    [Fact]
    public async Task RegisterRefusesATakenNameAndAMissingInvitation()
    {
        var (_, userId, _) = await Stand.Account("taken");
        var client = await ZenlerioFfiMethods.CreateClient(Stand.Store(), null, ZenlerioFfiMethods.DefaultServer());
        // Strips the leading @ and the server part from an ID such as @name:host, leaving the
        // local name that Register takes.
        var local = userId.TrimStart('@').Split(':')[0];
        await Assert.ThrowsAsync<ZenlerioException.UsernameTaken>(() => client.Register(local, "pw", "invite", "tests"));
        // An invitation code made of a single space is refused as missing.
        await Assert.ThrowsAsync<ZenlerioException.InvalidInviteCode>(() => client.Register(Stand.NewName("new"), "pw", " ", "tests"));
    }

    [Fact]
    public async Task AnExportedSessionRestoresUntilSignOut()
    {
        var (client, userId, session) = await Stand.Account("restore");
        // The exported session must equal the one the helper returned. Restoring it gives the same
        // user until Logout, after which restoring that session throws InvalidSession.
        Assert.Equal(session, client.ExportSession());

        var restored = await ZenlerioFfiMethods.RestoreClient(session, Stand.Store(), null);
        Assert.Equal(userId, restored.UserId());

        await restored.Logout();
        await Assert.ThrowsAsync<ZenlerioException.InvalidSession>(() => ZenlerioFfiMethods.RestoreClient(session, Stand.Store(), null));
    }

    [Fact]
    public async Task CheckServerFindsOnlyTheServerThatAnswers()
    {
        // A bare host with a trailing slash resolves to the default server URL. An unreachable
        // host and a string that is no URL both give ServerNotFound.
        var info = await ZenlerioFfiMethods.CheckServer("localhost:8008/");
        Assert.Equal(ZenlerioFfiMethods.DefaultServer(), info.HomeserverUrl);
        await Assert.ThrowsAsync<ZenlerioException.ServerNotFound>(() => ZenlerioFfiMethods.CheckServer("https://chat.example.org"));
        await Assert.ThrowsAsync<ZenlerioException.ServerNotFound>(() => ZenlerioFfiMethods.CheckServer("not a server"));
    }

    [Fact]
    public async Task AnAcceptedInviteReachesBothRoomLists()
    {
        var (alice, _, _) = await Stand.Account("alice");
        var (bob, bobId, _) = await Stand.Account("bob");
        var bobRooms = new Rooms();
        // The watch starts before the group exists, so the waits below can see the room first as
        // an invite and later as joined.
        using var watch = await bob.ObserveRooms(bobRooms);

        var roomId = await alice.CreateGroup("Hikers", [bobId]);
        // The first snapshot containing the room must show it as an invite. After accepting, a
        // later snapshot must show it joined, named Hikers and not direct.
        var invite = Stand.Wait(bobRooms.Updates, rooms => rooms.Any(r => r.Id == roomId)).Single(r => r.Id == roomId);
        Assert.True(invite.IsInvite);
        Assert.Equal(roomId, (await bob.InviteInfo(roomId)).RoomId);

        await bob.AcceptInvite(roomId);
        var joined = Stand.Wait(bobRooms.Updates, rooms => rooms.Any(r => r.Id == roomId && !r.IsInvite)).Single(r => r.Id == roomId);
        Assert.Equal("Hikers", joined.Name);
        Assert.False(joined.IsDirect);
    }

    [Fact]
    public async Task ACancelledOrDisposedWatchHearsNothingMore()
    {
        var (alice, _, _) = await Stand.Account("alice");
        var rooms = new Rooms();
        var disposed = new Rooms();
        var watch = await alice.ObserveRooms(rooms);
        var other = await alice.ObserveRooms(disposed);
        // Both watches must deliver a first snapshot, so the silence checked below comes from
        // stopping them and not from never starting.
        Stand.Wait(rooms.Updates, _ => true);
        Stand.Wait(disposed.Updates, _ => true);
        Assert.False(watch.IsFinished());

        // Cancel marks the watch finished, and Dispose stops the other one. Creating a room
        // afterwards must produce no update on either within the short timeouts.
        watch.Cancel();
        other.Dispose();
        Assert.True(watch.IsFinished());
        await alice.CreateGroup("Quiet", []);
        Assert.False(rooms.Updates.TryTake(out _, TimeSpan.FromMilliseconds(200)));
        Assert.False(disposed.Updates.TryTake(out _, TimeSpan.FromMilliseconds(50)));
    }

    [Fact]
    public async Task ARemovedMembersTimelineGetsNothingNew()
    {
        var (alice, _, _) = await Stand.Account("alice");
        var (bob, bobId, _) = await Stand.Account("bob");
        var roomId = await alice.CreateGroup("Club", [bobId]);
        await bob.AcceptInvite(roomId);
        using var bobTimeline = await bob.Timeline(roomId);
        var items = new Items();
        using var watch = bobTimeline.Observe(items);
        using var aliceTimeline = await alice.Timeline(roomId);
        await aliceTimeline.SendText("before");
        // Seeing "before" confirms the watch is live before the removal, so a missing "after"
        // reflects the lost membership.
        items.WaitFor(e => Body(e) == "before");

        await alice.RemoveMember(roomId, bobId);
        await aliceTimeline.SendText("after");
        // Absence cannot be waited for, so a fixed 200 ms delay gives any delivery time to happen
        // before checking.
        await Task.Delay(200);
        Assert.DoesNotContain(items.Events(), e => Body(e) == "after");
    }

    [Fact]
    public async Task ADirectMessageReachesTheOtherTimelineAndCountsAsUnread()
    {
        var (alice, bob, roomId) = await Stand.DirectChat();
        var bobItems = new Items();
        using var timeline = await bob.Timeline(roomId);
        using var watch = timeline.Observe(bobItems);

        using var aliceTimeline = await alice.Timeline(roomId);
        await aliceTimeline.SendText("Ahoj Bobe");

        // The message sent from the other account must arrive not marked as own. The room list
        // then reports exactly one unread message in this direct room, and after MarkRoomRead the
        // next snapshot shows zero.
        var received = bobItems.WaitFor(e => Body(e) == "Ahoj Bobe");
        Assert.False(received.IsOwn);
        var rooms = new Rooms();
        using var list = await bob.ObserveRooms(rooms);
        var room = Stand.Wait(rooms.Updates, _ => true).Single(r => r.Id == roomId);
        Assert.Equal(1ul, room.UnreadMessages);
        Assert.True(room.IsDirect);

        await bob.MarkRoomRead(roomId);
        Assert.Equal(0ul, Stand.Wait(rooms.Updates, _ => true).Single(r => r.Id == roomId).UnreadMessages);
    }

    [Fact]
    public async Task ReplyEditReactAndRedactFollowTheMessage()
    {
        var (alice, bob, roomId) = await Stand.DirectChat();
        using var aliceTimeline = await alice.Timeline(roomId);
        using var bobTimeline = await bob.Timeline(roomId);
        var items = new Items();
        using var watch = bobTimeline.Observe(items);

        await aliceTimeline.SendText("first");
        var first = items.WaitFor(e => Body(e) == "first");
        // The reply names the first message by its event ID, and the received reply carries that
        // ID in InReplyTo.
        await bobTimeline.SendReply("answer", first.EventId!);
        var reply = items.WaitFor(e => Body(e) == "answer");
        Assert.Equal(first.EventId, reply.InReplyTo!.EventId);

        // Edits and reactions address messages by ItemKey. The edited reply keeps its key and is
        // flagged as edited, while editing the other account's message from this timeline throws
        // Other.
        await bobTimeline.Edit(reply.ItemKey, "better answer");
        Assert.True(items.WaitFor(e => e.ItemKey == reply.ItemKey && Body(e) == "better answer").IsEdited);
        await Assert.ThrowsAsync<ZenlerioException.Other>(() => bobTimeline.Edit(first.ItemKey, "not mine"));

        // ToggleReaction returns true when it adds the reaction and false when the same emoji is
        // toggled off. Each change arrives as a snapshot with one, then zero, reactions.
        Assert.True(await bobTimeline.ToggleReaction(first.ItemKey, "👍"));
        var reacted = items.WaitFor(e => e.ItemKey == first.ItemKey && e.Reactions.Length == 1);
        Assert.True(reacted.Reactions[0].ReactedByMe);
        Assert.False(await bobTimeline.ToggleReaction(first.ItemKey, "👍"));
        items.WaitFor(e => e.ItemKey == first.ItemKey && e.Reactions.Length == 0);

        // Redaction keeps the item under the same key but replaces its content with Redacted.
        await bobTimeline.Redact(reply.ItemKey);
        items.WaitFor(e => e.ItemKey == reply.ItemKey && e.Content is TimelineContent.Redacted);
    }
}
