using System.Collections.Concurrent;
using uniffi.zenlerio_ffi;

namespace SyreVik.Tests;

/// <summary>Helpers that sign people in on the stand-in core and wait for what listeners receive.</summary>
internal static class Stand
{
    static int next;

    public static string NewName(string prefix) => $"{prefix}{Interlocked.Increment(ref next)}x{Environment.ProcessId}";

    public static string Store() => Path.Combine(Path.GetTempPath(), "syrevik-tests", Guid.NewGuid().ToString("N"));

    /// <summary>A registered and signed-in account, with its client and user id.</summary>
    public static async Task<(ZenlerioClient Client, string UserId, string Session)> Account(string prefix = "user")
    {
        var client = await ZenlerioFfiMethods.CreateClient(Store(), null, ZenlerioFfiMethods.DefaultServer());
        var session = await client.Register(NewName(prefix), "correct horse", "invite", "tests");
        return (client, client.UserId()!, session);
    }

    /// <summary>Two accounts in a direct chat that the second one has accepted.</summary>
    public static async Task<(ZenlerioClient Alice, ZenlerioClient Bob, string RoomId)> DirectChat()
    {
        var (alice, _, _) = await Account("alice");
        var (bob, bobId, _) = await Account("bob");
        var roomId = await alice.OpenDirectChat(bobId);
        await bob.AcceptInvite(roomId);
        return (alice, bob, roomId);
    }

    /// <summary>Waits up to five seconds for a value that satisfies the test.</summary>
    public static T Wait<T>(BlockingCollection<T> values, Func<T, bool> test)
    {
        var until = DateTime.UtcNow + TimeSpan.FromSeconds(5);
        while (DateTime.UtcNow < until)
            if (values.TryTake(out var value, TimeSpan.FromMilliseconds(100)) && test(value)) return value;
        throw new TimeoutException("no matching value arrived");
    }
}

internal sealed class Rooms : RoomListListener
{
    public readonly BlockingCollection<Room[]> Updates = new();
    public void OnUpdate(Room[] rooms) => Updates.Add(rooms);
}

/// <summary>Keeps a timeline's items as the app does, by applying each batch of changes.</summary>
internal sealed class Items : TimelineListener
{
    public readonly List<TimelineItem> All = new();
    /// <summary>Every change received, in order.</summary>
    public readonly List<TimelineChange> Changes = new();
    readonly BlockingCollection<TimelineChange[]> batches = new();

    public void OnChanges(TimelineChange[] changes)
    {
        lock (All)
        {
            foreach (var change in changes) TimelineDialogs.Apply(All, change);
            Changes.AddRange(changes);
        }
        batches.Add(changes);
    }

    public TimelineEvent[] Events()
    {
        lock (All) return All.Select(i => i.Kind).OfType<TimelineItemKind.Event>().Select(e => e.EventValue).ToArray();
    }

    public TimelineEvent WaitFor(Func<TimelineEvent, bool> test)
    {
        var until = DateTime.UtcNow + TimeSpan.FromSeconds(5);
        while (DateTime.UtcNow < until)
        {
            if (Events().FirstOrDefault(test) is { } found) return found;
            batches.TryTake(out _, TimeSpan.FromMilliseconds(50));
        }
        throw new TimeoutException("the event did not arrive");
    }
}
