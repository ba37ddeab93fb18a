using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Windows.AppNotifications;
using Microsoft.Windows.AppNotifications.Builder;
using uniffi.zenlerio_ffi;

namespace SyreVik;

/// <summary>
/// Toast notifications and their actions: open a room, accept an
/// invitation from the notification itself, and reply inline.
///
/// While the app runs, <see cref="Observe"/> turns changes in the rooms
/// list into toasts.
/// </summary>
internal sealed class Notifier
{
    /// <summary>A room the user clicked a notification to open. Checked
    /// by the shell when it becomes ready: the click may launch the
    /// window while the model is still loading.</summary>
    public string PendingRoom { get; set; }

    public event Action<string> OpenRoom;

    public void Register()
    {
        var manager = AppNotificationManager.Default;
        // The handler is attached before Register, so an activation delivered during registration
        // already finds it.
        manager.NotificationInvoked += OnInvoked;
        manager.Register();
    }

    public void Unregister() => AppNotificationManager.Default.Unregister();

    /// <summary>Remove this room's notifications from the Action
    /// Center. Group equals the room id in every toast.</summary>
    public void Clear(string roomId) =>
        AppNotificationManager.Default.RemoveByGroupAsync(roomId).AsTask();

    public void Handle(AppNotificationActivatedEventArgs args)
    {
        var actions = args.Arguments;

        // The update toast: show the offer, then walk through it. Reveal
        // first, because a click on the toast may have relaunched a
        // process that was running to the tray.
        if (actions.ContainsKey("update"))
        {
            App.Reveal();
            App.Dispatch(Updater.OfferNow);
            return;
        }

        if (!actions.TryGetValue("room", out var roomId))
            return;

        // The inline reply: answered in this process, over the same
        // connection as the window.
        if (actions.TryGetValue("action", out var action) && action == "reply")
        {
            // Blank or whitespace-only replies send nothing; the trimmed text is what gets sent.
            if (args.UserInput.TryGetValue("reply", out var text) && text.Trim().Length > 0)
                _ = Reply(roomId, text.Trim());
            return;
        }

        App.Reveal();
        App.Dispatch(() =>
        {
            // Set as well as raised, so a shell that is not ready yet picks the room up when it
            // becomes ready.
            PendingRoom = roomId;
            OpenRoom?.Invoke(roomId);
        });
    }

    /// <summary>The "update available" toast. The offer is ready; the
    /// download itself happens on a click.</summary>
    public void ShowUpdate(string version)
    {
        var builder = new AppNotificationBuilder()
            .AddArgument("update", "1")
            .SetGroup("update")
            .AddText(Loc.T("Je dostupná nová verze", "A new version is available"))
            .AddText(Loc.T(
                $"SyreVik {version} je připravená ke stažení.",
                $"SyreVik {version} is ready to download."))
            .AddButton(new AppNotificationButton(Loc.T("Aktualizovat", "Update"))
                .AddArgument("update", "1"));

        AppNotificationManager.Default.Show(builder.BuildNotification());
    }

    // What has been seen, per room: the latest event. An invitation is
    // a toast too, once per session.
    private readonly Dictionary<string, ulong> seen = new();
    private readonly HashSet<string> invites = new();

    // The first moments of a session are catching up on history, not
    // news: every room's newest event is "new" then. Toasts start once
    // the first pass is over.
    private readonly DateTime armedAt = DateTime.UtcNow + Settle;
    /// <summary>
    /// Static, so it is set before the instance field armedAt reads it, despite coming after it.
    /// </summary>
    private static readonly TimeSpan Settle = TimeSpan.FromSeconds(20);

    // A message older than this is history, however long the app has
    // been closed.
    private static readonly ulong Fresh = 120_000;

    /// <summary>Look at the rooms list: send a toast for what arrived
    /// since the last look.</summary>
    public void Observe(Room[] rooms, string openId)
    {
        // Decided once per pass, so every room in one call is judged by the same moment.
        var open = DateTime.UtcNow >= armedAt;
        var now = (ulong)DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

        foreach (var room in rooms)
        {
            if (room.IsInvite)
            {
                // The invitation is recorded even while not armed or with notifications off, so
                // invitations present at start-up never toast this session.
                if (invites.Add(room.Id) && open && AppSettings.Notifications)
                    Show(room, Loc.T("Pozvánka do chatu", "Invitation to chat"));
                continue;
            }

            // TimestampMs is null until the SDK has loaded an event for
            // this room; absent counts as zero.
            var at = room.TimestampMs ?? 0;
            // A room's first sighting only records its timestamp and never toasts, so rooms that
            // appear mid-session start quietly too.
            var moved = seen.TryGetValue(room.Id, out var before);

            // The timestamp is stored before any filter below, so a muted or suppressed event is
            // still counted as seen and never toasts later.
            seen[room.Id] = at;

            // Only a strictly newer event counts: 1000 then 1000 again is no news, and an older
            // value (at <= before) is skipped but still stored.
            if (!moved || at <= before) continue;

            if (!open) continue;
            if (!AppSettings.Notifications || room.IsMuted) continue;

            var message = room.LastMessage;
            if (message is null || message.IsOwn || room.UnreadMessages == 0) continue;
            // Fresh is in milliseconds, 120_000 is two minutes: with now at 1_000_200_000, an
            // event at 1_000_000_000 (200_000 old) is history.
            if (now - at > Fresh) continue;

            // The open room in the foreground has nothing left to tell.
            if (App.IsActive && openId == room.Id) continue;

            Show(room, Body(message, room.IsDirect));
        }
    }

    // How much the newest message gives away. Evaluated on every toast:
    // changing the setting takes effect with the next one, and a locked
    // client never claims to know who wrote.
    private static string Body(LastMessage message, bool direct)
    {
        // Without preferences yet, previews default to Always.
        var hide = App.Model.Prefs?.NotificationPreview ?? NotificationText.Always;
        if (hide == NotificationText.Never || (hide == NotificationText.WhenUnlocked && App.Model.Lock.Locked))
            return Loc.T("Nová zpráva", "New message");

        return Format.Preview(message, direct);
    }

    private static void Show(Room room, string body)
    {
        var builder = new AppNotificationBuilder()
            .AddArgument("room", room.Id)
            .SetGroup(room.Id)
            .AddText(room.Name)
            .AddText(body);

        // Inline reply. Invitations get no reply box — there is nothing
        // to answer.
        if (!App.Model.Lock.Enabled && !room.IsInvite)
        {
            builder
                .AddTextBox("reply",
                            Loc.T("Odpovědět…", "Reply…"),
                            "")
                .AddButton(new AppNotificationButton(Loc.T("Odeslat", "Send"))
                    .AddArgument("action", "reply")
                    .AddArgument("room", room.Id)
                    .SetInputId("reply"));
        }

        // The toast carries no sound of its own: the chime plays
        // separately.
        builder.MuteAudio();
        // Shown before the chime, so a failing Show plays no sound.
        AppNotificationManager.Default.Show(builder.BuildNotification());
        Chime.Play();
    }

    private void OnInvoked(AppNotificationManager sender,
                           AppNotificationActivatedEventArgs args)
    {
        // In this process (see Handle), which uses the model the window
        // owns.
        Handle(args);
    }

    private static async Task Reply(string roomId, string text)
    {
        // No client: the session died (logged out, server gone). Protocol
        // exceptions are reported in a toast below.
        var client = App.Model.Client;
        // Checked again at send time, since the session or lock may have changed since the toast
        // was shown.
        if (client is null || App.Model.Lock.Enabled) return;

        try
        {
            using var room = await client.Timeline(roomId);
            // A reply isn't news to its own sender.
            await room.SendText(text);
            // After a successful send the room's toasts go, since the user has answered them.
            await AppNotificationManager.Default.RemoveByGroupAsync(roomId);
        }
        catch (ZenlerioException)
        {
            // The reply did not go out: say so, and keep the typed text visible.
            AppNotificationManager.Default.Show(new AppNotificationBuilder()
                .AddArgument("room", roomId)
                .SetGroup(roomId)
                .AddText(Loc.T("Zpráva nebyla odeslána", "Message not sent"))
                .AddText(text)
                .BuildNotification());
        }
    }
}
