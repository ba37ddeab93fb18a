/*
 * Runs the main chats screen for the signed-in client. On navigation it attaches the shared
 * encryption, presence and live services, starts sync, and subscribes to room-list and sync-status
 * streams whose listener callbacks are posted back to the UI dispatcher. Each room snapshot is
 * stored and schedules a debounced Rebuild, which searches and filters the rooms, reuses one
 * RoomRow per room id, replaces the bound list only when it changed, restores the selection and
 * opens any pending room. The right-hand area holds one state at a time, switched by ShowRight,
 * which closes the screen being left and resizes the list column. The event handlers added in
 * OnNavigatedTo are removed again in OnNavigatedFrom.
 */
using System.Collections.ObjectModel;
using Microsoft.UI;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Text;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;
using uniffi.zenlerio_ffi;
using Windows.Foundation;
using Windows.UI;

namespace SyreVik;

public sealed partial class ChatsPage : Page
{
    /// <summary>
    /// Shared application model; each handler reads model.Client again rather than caching it, and
    /// returns early when there is no client.
    /// </summary>
    readonly AppModel model = App.Model;
    /// <summary>
    /// One RoomRow per room id, kept across rebuilds so rows are updated in place rather than
    /// recreated. A row is created only when its room first passes the search and filter, and rows
    /// for rooms missing from the latest snapshot are removed in Rebuild.
    /// </summary>
    readonly Dictionary<string, RoomRow> rows = new();
    /// <summary>
    /// Bound to RoomList in the constructor; Rebuild refills it only when its contents differ.
    /// </summary>
    readonly ObservableCollection<RoomRow> visible = new();
    /// <summary>
    /// Captured while the page is constructed, so it is the UI thread's queue; listeners, timers
    /// and the update handler post their work through it.
    /// </summary>
    readonly DispatcherQueue dispatcher = DispatcherQueue.GetForCurrentThread();
    /// <summary>
    /// Stream handles returned by the client; disposing them in OnNavigatedFrom stops further room
    /// and status callbacks.
    /// </summary>
    TaskHandle? roomsTask, statusTask;
    /// <summary>
    /// Latest room snapshot. RoomPane and TimelineScreen receive it as the lambda () =&gt; rooms,
    /// so they read whichever snapshot is current when they call it.
    /// </summary>
    Room[] rooms = [];
    SyncStatus status;
    /// <summary>
    /// openId is the room shown in RoomPane, or null when none is. pendingOpen is a room id that
    /// should be opened once it shows up in the filtered list.
    /// </summary>
    string ownName = "", ownId = null!, openId = null!, pendingOpen = null!;
    /// <summary>
    /// One-shot debounce timer, created lazily by the first room or presence update.
    /// </summary>
    DispatcherQueueTimer? rebuildTimer;
    Right right;
    Filter filter;
    /// <summary>
    /// loaded stays false until the first Rebuild finishes, so the empty-list panel is not shown on
    /// that first pass. restoring is true only while Rebuild puts the selection back, so OnSelected
    /// ignores that change.
    /// </summary>
    bool loaded, restoring;
    ImageSource? ownPicture;
    /// <summary>
    /// Status strip items. stripKnown keeps one StripItem per room id and ownItem is created once,
    /// so an unchanged strip yields the same instances and the SequenceEqual check in BuildStrip
    /// skips the refill.
    /// </summary>
    readonly ObservableCollection<StripItem> strip = new();
    readonly Dictionary<string, StripItem> stripKnown = new();
    StripItem? ownItem;

    enum Filter { All, Unread, People, Groups }

    enum Right { Empty, Room, Map, Settings, Timeline, News }

    /// <summary>
    /// Sets the labels, each from a Czech and an English text via Loc.T, binds the collections and
    /// wires control events; no client work happens until the page is navigated to.
    /// </summary>
    public ChatsPage()
    {
        InitializeComponent();
        HeaderName.Text = Loc.T("Ahoj", "Hi");
        StartWave();
        Search.PlaceholderText = Loc.T("Hledat v chatech", "Search chats");
        FilterAll.Content = Loc.T("Vše", "All");
        FilterUnread.Content = Loc.T("Nepřečtené", "Unread");
        FilterPeople.Content = Loc.T("Lidé", "People");
        FilterGroups.Content = Loc.T("Skupiny", "Groups");
        // filter starts at All, so this highlights only the All chip.
        MarkFilters();
        Strip.Source = strip;
        Strip.Picked += OnStripPicked;
        SignOutItem.Text = Loc.T("Odhlásit se", "Sign out");
        SettingsItem.Text = Loc.T("Nastavení", "Settings");
        Rail.Picked += OnRail;
        TimelineScreen.OpenRoom += Open;
        Rail.NewChat += () => StartChat();
        Rail.NewGroup += () => StartGroup();
        VerifyTitle.Text = Loc.T("Toto zařízení není ověřené", "This device is not verified");
        VerifyText.Text = Loc.T(
            "Ověř ho, aby šly číst šifrované zprávy.",
            "Verify it to read encrypted messages."
        );
        VerifyButton.Content = Loc.T("Ověřit", "Verify");
        Placeholder.Text = Loc.T("Vyber chat ze seznamu.", "Select a chat from the list.");
        RoomList.ItemsSource = visible;
    }

    /// <summary>
    /// Returns without wiring anything when there is no client. The steps run in order and each
    /// awaited step must finish before the next starts.
    /// </summary>
    protected override async void OnNavigatedTo(Microsoft.UI.Xaml.Navigation.NavigationEventArgs e)
    {
        var client = model.Client;
        if (client is null) return;
        try
        {
            // Handlers are added before the services are attached, so changes raised during Attach
            // already reach this page.
            App.Notifier.OpenRoom += OnNotificationRoom;
            Updater.Changed += OnUpdateState;
            // Called once directly so the settings dot reflects the current update state, not only
            // later changes.
            OnUpdateState();
            model.Encryption.Changed += OnEncryption;
            model.Encryption.IncomingVerification += OnIncomingVerification;
            model.Encryption.Attach(client, dispatcher);
            model.Presence.Changed += OnPresence;
            model.Presence.Attach(client, dispatcher);
            // Not awaited: the greeting, own avatar and strip fill in while sync starts.
            LoadOwn(client);
            await model.Live.Attach(client, dispatcher);
            await client.StartSync();
            roomsTask = await client.ObserveRooms(new RoomsListener(this));
            statusTask = await client.ObserveSyncStatus(new StatusListener(this));
            // Reached only when every step above succeeded. Any ZenlerioException skips the rest and
            // shows in StatusText.
            model.SaveSession();
        }
        catch (ZenlerioException err)
        {
            StatusText.Text = AppModel.ErrorText(err);
            StatusText.Visibility = Visibility.Visible;
        }
    }

    /// <summary>
    /// Stops both streams, closes the room pane and, through ShowRight(Empty), whichever of the
    /// map, settings, timeline or news screens is shown, then unhooks the handlers. openId is
    /// cleared last, so a later return starts with no room open.
    /// </summary>
    protected override void OnNavigatedFrom(Microsoft.UI.Xaml.Navigation.NavigationEventArgs e)
    {
        roomsTask?.Dispose();
        statusTask?.Dispose();
        roomsTask = statusTask = null;
        RoomPane.Close();
        TimelineScreen.Shutdown();
        ShowRight(Right.Empty);
        App.Notifier.OpenRoom -= OnNotificationRoom;
        Updater.Changed -= OnUpdateState;
        model.Encryption.Changed -= OnEncryption;
        model.Encryption.IncomingVerification -= OnIncomingVerification;
        model.Presence.Changed -= OnPresence;
        model.Presence.Detach();
        openId = null!;
    }

    /// <summary>
    /// Runs on the UI thread via RoomsListener. The unread total skips invites and muted rooms:
    /// rooms with 3 unread, 2 unread but muted, and an invite with 5 give 3 for both the app count
    /// and the rail badge.
    /// </summary>
    void ApplyRooms(Room[] next)
    {
        rooms = next;
        App.Notifier.Observe(next, openId);
        var unread = next.Where(r => !r.IsInvite && !r.IsMuted).Sum(r => (int)r.UnreadMessages);
        App.Unread(unread);
        Rail.SetBadge(NavSection.Chats, unread);
        // Debounce: the timer is started only when idle and is not restarted by later updates.
        // Updates at 0, 100 and 200 ms produce one Rebuild at 250 ms that reads the 200 ms
        // snapshot; an update at 300 ms starts a new run ending at 550 ms.
        rebuildTimer ??= CreateRebuildTimer();
        if (!rebuildTimer.IsRunning) rebuildTimer.Start();
    }

    /// <summary>
    /// Non-repeating 250 ms timer from the UI dispatcher, so Rebuild runs on the UI thread.
    /// </summary>
    DispatcherQueueTimer CreateRebuildTimer()
    {
        var t = dispatcher.CreateTimer();
        t.Interval = TimeSpan.FromMilliseconds(250);
        t.IsRepeating = false;
        t.Tick += (_, _) => Rebuild();
        return t;
    }

    /// <summary>
    /// A ZenlerioException at any step keeps whatever was loaded before it; if DisplayName throws,
    /// ownName stays "" and the header shows the plain greeting.
    /// </summary>
    async Task LoadOwn(ZenlerioClient client)
    {
        try
        {
            ownId = client.UserId();
            ownName = await client.DisplayName();
            var url = await client.AvatarUrl();
            ownPicture = url is null ? null : await Avatars.Load(client, url);
        }
        catch (ZenlerioException) { }
        // Greets by the first word of the display name; a blank or whitespace-only name gives an
        // empty word and the greeting without a name.
        var first = ownName.Split(' ', StringSplitOptions.RemoveEmptyEntries).FirstOrDefault() ?? "";
        HeaderName.Text = first.Length > 0 ? Loc.T("Ahoj, " + first, "Hi, " + first) : Loc.T("Ahoj", "Hi");
        // If UserId threw, ownId is still null, so the avatar is keyed by the display name
        // instead.
        OwnAvatar.AvatarId = ownId ?? ownName;
        OwnAvatar.DisplayName = ownName;
        OwnAvatar.Picture = ownPicture;
        // Rebuilt here so the own strip entry picks up the loaded name and picture.
        BuildStrip();
    }

    /// <summary>
    /// Builds a looping storyboard on WaveAngle.Angle.
    /// </summary>
    void StartWave()
    {
        var wave = new Microsoft.UI.Xaml.Media.Animation.DoubleAnimationUsingKeyFrames
        {
            RepeatBehavior = Microsoft.UI.Xaml.Media.Animation.RepeatBehavior.Forever,
        };
        // Pairs of seconds and degrees: four swings between 24 and -8 degrees settle back to 0 by
        // 1.1 s, the angle holds at 0 until 4.6 s, then the cycle repeats, so one wave every 4.6
        // seconds. Each segment eases in and out.
        foreach (var (at, angle) in new[]
                 {
                     (0.0, 0.0), (0.18, 24.0), (0.36, -8.0), (0.54, 24.0),
                     (0.72, -8.0), (0.90, 20.0), (1.10, 0.0), (4.60, 0.0),
                 })
        {
            wave.KeyFrames.Add(new Microsoft.UI.Xaml.Media.Animation.EasingDoubleKeyFrame
            {
                KeyTime = TimeSpan.FromSeconds(at),
                Value = angle,
                EasingFunction = new Microsoft.UI.Xaml.Media.Animation.CubicEase
                {
                    EasingMode = Microsoft.UI.Xaml.Media.Animation.EasingMode.EaseInOut,
                },
            });
        }
        Microsoft.UI.Xaml.Media.Animation.Storyboard.SetTarget(wave, WaveAngle);
        Microsoft.UI.Xaml.Media.Animation.Storyboard.SetTargetProperty(wave, "Angle");
        var story = new Microsoft.UI.Xaml.Media.Animation.Storyboard();
        story.Children.Add(wave);
        story.Begin();
    }

    /// <summary>
    /// Presence changes share the room debounce, since rows and strip show presence and typing
    /// state.
    /// </summary>
    void OnPresence()
    {
        rebuildTimer ??= CreateRebuildTimer();
        if (!rebuildTimer.IsRunning) rebuildTimer.Start();
    }

    /// <summary>
    /// Runs on the UI thread via StatusListener. Any status not listed gets empty text and
    /// collapses the line. The header sync line uses status too, but it is refreshed only by the
    /// next Rebuild.
    /// </summary>
    void ApplyStatus(SyncStatus next)
    {
        status = next;
        StatusText.Text = status switch
        {
            SyncStatus.Offline => Loc.T("Offline, čekám na připojení…", "Offline, waiting for a connection…"),
            SyncStatus.Error => Loc.T("Synchronizace selhala, zkouším znovu…", "Sync failed, retrying…"),
            SyncStatus.Idle => Loc.T("Připojuji se…", "Connecting…"),
            _ => "",
        };
        StatusText.Visibility = StatusText.Text.Length > 0 ? Visibility.Visible : Visibility.Collapsed;
    }

    /// <summary>
    /// Runs from the debounce timer, search changes and filter changes, so it must tolerate running
    /// with the same snapshot several times.
    /// </summary>
    void Rebuild()
    {
        var phrase = Search.Text.Trim();
        var next = new List<RoomRow>();
        // Tracks every direct-chat partner in the snapshot, whether or not search or the filter
        // hides the room.
        model.Presence.Track(rooms.Where(r => r.IsDirect && r.DirectUserId is not null).Select(r => r.DirectUserId!));
        // OrderByDescending on a bool puts invites first; being stable, it keeps the snapshot's
        // order within invites and within the rest.
        foreach (var room in rooms.OrderByDescending(r => r.IsInvite))
        {
            // Matches the trimmed phrase against the room name only, ignoring case under the
            // current culture; an empty phrase matches every room.
            if (phrase.Length > 0 && !room.Name.Contains(phrase, StringComparison.CurrentCultureIgnoreCase))
                continue;
            // The Unread filter also keeps invites, even with zero unread messages.
            var fine = filter switch
            {
                Filter.Unread => room.UnreadMessages > 0 || room.IsInvite,
                Filter.People => room.IsDirect,
                Filter.Groups => !room.IsDirect,
                _ => true,
            };
            if (!fine) continue;
            if (rows.TryGetValue(room.Id, out var row)) row.Update(room);
            else rows[room.Id] = row = new RoomRow(room);
            row.SetPresence(
                model.Presence.PresenceOf(room.DirectUserId),
                model.Presence.TypingIn(room.Id));
            next.Add(row);
        }
        // Refreshes presence on every known row, including ones hidden now, so they are current
        // when they reappear.
        foreach (var room in rooms)
        {
            if (rows.TryGetValue(room.Id, out var row))
                row.SetPresence(model.Presence.PresenceOf(room.DirectUserId), model.Presence.TypingIn(room.Id));
        }
        // Built from the full snapshot, not the filtered list, so a room hidden by search or
        // filter stays open and keeps its row.
        var ids = rooms.Select(r => r.Id).ToHashSet();
        // The open room left the snapshot: the pane is closed, but the view switches to Empty only
        // if the room pane was showing, so map, settings and other screens stay put.
        if (openId is not null && !ids.Contains(openId))
        {
            RoomPane.Close();
            openId = null!;
            if (right == Right.Room) ShowRight(Right.Empty);
        }
        // Keys are copied with ToList because removing from a Dictionary while enumerating its
        // keys throws.
        foreach (var gone in rows.Keys.Where(id => !ids.Contains(id)).ToList()) rows.Remove(gone);

        // Swap only on a real change. Refilling the collection - even with equal
        // rows - makes the ListView regenerate and replays the containers'
        // entrance animation.
        var selected = (RoomList.SelectedItem as RoomRow)?.Id;
        // Since rows are reused per id, an unchanged result yields the same instances in the same
        // order and the check skips the refill.
        if (!visible.SequenceEqual(next))
        {
            visible.Clear();
            foreach (var row in next) visible.Add(row);
        }

        // Clear drops the selection, so it is restored here. OnSelected ignores this restore, so
        // the current screen and the open room stay as they are.
        if (selected is not null)
        {
            // If the selected room is now filtered out, no row matches and the selection stays
            // cleared.
            var back = next.FirstOrDefault(r => r.Id == selected);
            if (back is not null)
            {
                restoring = true;
                RoomList.SelectedItem = back;
                restoring = false;
            }
        }
        // A room requested by a notification is adopted only once it appears in the filtered list;
        // until then it stays in Notifier.PendingRoom for a later rebuild.
        if (pendingOpen is null)
        {
            var fromNotification = App.Notifier.PendingRoom;
            if (fromNotification is not null && next.Any(r => r.Id == fromNotification))
            {
                pendingOpen = fromNotification;
                App.Notifier.PendingRoom = null;
            }
        }
        if (pendingOpen is not null)
        {
            // pendingOpen is kept until its room is listed, so a newly created chat opens as soon
            // as sync reports it.
            var row = next.FirstOrDefault(r => r.Id == pendingOpen);
            if (row is not null)
            {
                pendingOpen = null!;
                // An already selected row raises no SelectionChanged, so it is opened directly.
                if (RoomList.SelectedItem == row) _ = OpenRow(row);
                else RoomList.SelectedItem = row;
            }
        }

        // Shown only when the filtered list is empty and a previous Rebuild has already completed.
        EmptyList.Visibility = next.Count == 0 && rooms.Length >= 0 && loaded ? Visibility.Visible : Visibility.Collapsed;
        // A search phrase takes precedence over the filter when choosing the empty-list message.
        if (next.Count == 0)
        {
            (EmptyTitle.Text, EmptyText.Text) = phrase.Length > 0
                ? (Loc.T("Nic nenalezeno", "Nothing found"),
                   Loc.T("Zkus jiné jméno nebo název skupiny.", "Try another name or group name."))
                : filter switch
                {
                    Filter.Unread => (Loc.T("Všechno máš přečtené", "Everything is read"),
                        Loc.T("Žádná nová zpráva nečeká.", "No new message is waiting.")),
                    Filter.People => (Loc.T("Zatím žádný soukromý chat", "No private chat yet"),
                        Loc.T("Soukromé konverzace 1:1 se objeví tady.", "Private 1:1 conversations show up here.")),
                    Filter.Groups => (Loc.T("Zatím žádná skupina", "No group yet"),
                        Loc.T("Skupiny, ve kterých jsi, se objeví tady.", "Groups you are in show up here.")),
                    _ => (Loc.T("Zatím tu nejsou žádné konverzace.", "No conversations yet."),
                        Loc.T("Až ti někdo napíše, objeví se tady.", "When someone writes to you, it shows up here.")),
                };
        }
        loaded = true;
        // Keeps the header line in step with the snapshot used here and with the last status.
        UpdateSyncLine();
        BuildStrip();
        // Bootstrap missing avatars for whatever is on screen, so direct-chat
        // avatars show up even before anyone opens an older room.
        if (model.Client is { } bootstrapClient)
            foreach (var row in next) row.LoadAvatar(bootstrapClient);
    }

    /// <summary>
    /// Each text change rebuilds at once rather than through the debounce timer.
    /// </summary>
    void OnSearch(object sender, TextChangedEventArgs e) => Rebuild();

    /// <summary>
    /// Offline or Error wins; Idle with no rooms yet shows loading; otherwise the unread count. The
    /// Czech text has three forms: 1 gives the singular, 2 to 4 the form for small counts ("3
    /// nepřečtené zprávy"), 5 and more the genitive plural ("7 nepřečtených zpráv"); English just
    /// adds an s.
    /// </summary>
    void UpdateSyncLine()
    {
        var unread = rooms.Where(r => !r.IsInvite && !r.IsMuted).Sum(r => (int)r.UnreadMessages);
        SyncLine.Text = status switch
        {
            SyncStatus.Offline or SyncStatus.Error => Loc.T("Offline", "Offline"),
            SyncStatus.Idle when rooms.Length == 0 => Loc.T("Načítám chaty…", "Loading chats…"),
            _ when unread == 0 => Loc.T("Vše přečteno ✓", "All read ✓"),
            _ => Loc.T(
                unread == 1 ? "1 nepřečtená zpráva"
                    : unread >= 5 ? $"{unread} nepřečtených zpráv" : $"{unread} nepřečtené zprávy",
                unread == 1 ? "1 unread message" : $"{unread} unread messages"),
        };
    }

    /// <summary>
    /// Rebuilds immediately, so the list reflects the new chip at once.
    /// </summary>
    void SetFilter(Filter next) { filter = next; MarkFilters(); Rebuild(); }

    void OnFilterAll(object sender, RoutedEventArgs e) => SetFilter(Filter.All);

    void OnFilterUnread(object sender, RoutedEventArgs e) => SetFilter(Filter.Unread);

    void OnFilterPeople(object sender, RoutedEventArgs e) => SetFilter(Filter.People);

    void OnFilterGroups(object sender, RoutedEventArgs e) => SetFilter(Filter.Groups);

    void MarkFilters()
    {
        Mark(FilterAll, filter == Filter.All);
        Mark(FilterUnread, filter == Filter.Unread);
        Mark(FilterPeople, filter == Filter.People);
        Mark(FilterGroups, filter == Filter.Groups);
    }

    /// <summary>
    /// The active chip gets a violet fill at alpha 56 of 255 and an opaque border of the same
    /// color; inactive chips clear these local values so the style's defaults apply again.
    /// </summary>
    static void Mark(Button chip, bool on)
    {
        if (on)
        {
            chip.Background = new SolidColorBrush(Color.FromArgb(56, 139, 92, 246));
            chip.BorderBrush = new SolidColorBrush(Color.FromArgb(255, 139, 92, 246));
            chip.FontWeight = FontWeights.SemiBold;
        }
        else
        {
            chip.ClearValue(Control.BackgroundProperty);
            chip.ClearValue(Control.BorderBrushProperty);
            chip.ClearValue(Control.FontWeightProperty);
        }
    }

    /// <summary>
    /// The own entry always comes first, followed by up to 14 direct contacts.
    /// </summary>
    void BuildStrip()
    {
        var want = new List<StripItem>();
        var mine = ownItem ??= new StripItem(ownId ?? "own", null, true);
        var myNote = model.Presence.OwnStatus?.Text;
        // Presence sharing counts as on when prefs are not loaded; the own avatar's aura and dot
        // follow the same flag.
        var share = model.Prefs?.SharePresence ?? true;
        OwnAvatar.Aura = share ? AvatarAura.Online : AvatarAura.Offline;
        OwnAvatar.Dot = share;
        mine.Set(ownName, Loc.T("Ty", "You"), myNote, Loc.T("Přidat stav", "Add status"),
            share ? AvatarAura.Online : AvatarAura.Offline, share, ownPicture);
        want.Add(mine);
        // Direct contacts with a status note or online right now, those with a
        // note first, each with a live presence ring. Up to 14.
        var people = rooms.Where(r => r.IsDirect && r.DirectUserId is not null && !r.IsInvite)
            .Select(r => (Room: r, Note: model.Presence.StatusOf(r.DirectUserId), Online: model.Presence.PresenceOf(r.DirectUserId)))
            .Where(p => p.Note is not null || p.Online == PresenceStatus.Online)
            .OrderByDescending(p => p.Note is not null).ThenBy(p => p.Room.Name).Take(14);
        foreach (var (room, note, online) in people)
        {
            if (!stripKnown.TryGetValue(room.Id, out var item))
                stripKnown[room.Id] = item = new StripItem(room.DirectUserId!, room.Id, false);
            // Typing outranks online, which outranks Sober.
            var aura = model.Presence.TypingIn(room.Id).Length > 0 ? AvatarAura.Typing
                : online == PresenceStatus.Online ? AvatarAura.Online : AvatarAura.Sober;
            // Short label is the first word of the room name, or the whole name when it has no
            // word.
            var first = room.Name.Split(' ', StringSplitOptions.RemoveEmptyEntries).FirstOrDefault() ?? room.Name;
            item.Set(room.Name, first, note, null, aura, online == PresenceStatus.Online,
                rows.TryGetValue(room.Id, out var row) ? row.Avatar : null);
            want.Add(item);
        }
        // Refilled only on a real change, as in Rebuild.
        if (!strip.SequenceEqual(want))
        {
            strip.Clear();
            foreach (var item in want) strip.Add(item);
        }
    }

    /// <summary>
    /// The own entry opens the status dialog; a contact entry opens its room only when that room
    /// already has a row.
    /// </summary>
    async void OnStripPicked(StripItem item)
    {
        if (model.Client is not { } client) return;
        if (item.IsOwn)
        {
            await StatusDialog.Show(XamlRoot, client, model.Presence);
            return;
        }
        if (item.RoomId is { } id && rows.TryGetValue(id, out var row))
            await OpenRow(row);
    }

    async void OnRoomClick(object sender, ItemClickEventArgs e)
    {
        if (e.ClickedItem is RoomRow row) await OpenRow(row);
    }

    /// <summary>
    /// Both selecting and clicking go through OpenRow; repeated calls for the open room only bring
    /// its pane back.
    /// </summary>
    async void OnSelected(object sender, SelectionChangedEventArgs e)
    {
        if (restoring) return;
        if (RoomList.SelectedItem is RoomRow row) await OpenRow(row);
    }

    /// <summary>
    /// Invites are not opened; they are accepted or declined with their own buttons.
    /// </summary>
    async Task OpenRow(RoomRow row)
    {
        if (row.IsInvite || model.Client is not { } client) return;
        // Same room: only switch back to the pane, for example when returning from the map.
        if (openId == row.Id)
        {
            ShowRight(Right.Room);
            return;
        }
        // Set before the await, so another call for this room during loading takes the early
        // return above.
        openId = row.Id;
        App.Notifier.Clear(row.Id);
        ShowRight(Right.Room);
        await RoomPane.Open(client, row.Room, () => rooms);
    }

    /// <summary>
    /// The row comes from the button's Tag. Failures are swallowed by Try; the outcome shows
    /// through the next room update.
    /// </summary>
    async void OnAccept(object sender, RoutedEventArgs e)
    {
        if (((FrameworkElement)sender).Tag is RoomRow row && model.Client is { } client)
            await Try(() => client.AcceptInvite(row.Id));
    }

    async void OnDecline(object sender, RoutedEventArgs e)
    {
        if (((FrameworkElement)sender).Tag is RoomRow row && model.Client is { } client)
            await Try(() => client.DeclineInvite(row.Id));
    }

    /// <summary>
    /// Closes the screen being left before switching. RoomPane is not closed here, so its room
    /// stays loaded while other screens show.
    /// </summary>
    void ShowRight(Right next)
    {
        if (right == Right.Map && next != Right.Map) MapScreen.Close();
        if (right == Right.Settings && next != Right.Settings) SettingsScreen.Close();
        if (right == Right.Timeline && next != Right.Timeline) TimelineScreen.Close();
        if (right == Right.News && next != Right.News) NewsScreen.Close();
        right = next;
        var section = next switch
        {
            Right.Timeline => NavSection.Timeline,
            Right.News => NavSection.News,
            Right.Map => NavSection.Map,
            Right.Settings => NavSection.Settings,
            _ => NavSection.Chats,
        };
        Rail.Select(section);
        var chats = section == NavSection.Chats;
        ListPane.Visibility = Divider.Visibility = chats ? Visibility.Visible : Visibility.Collapsed;
        // Empty and Room both map to the chats section, so only they show the 390-pixel list
        // column; every other screen collapses it to zero.
        ListColumn.Width = new GridLength(chats ? 390 : 0);
        Empty.Visibility = next == Right.Empty ? Visibility.Visible : Visibility.Collapsed;
        RoomPane.Visibility = next == Right.Room ? Visibility.Visible : Visibility.Collapsed;
        MapScreen.Visibility = next == Right.Map ? Visibility.Visible : Visibility.Collapsed;
        SettingsScreen.Visibility = next == Right.Settings ? Visibility.Visible : Visibility.Collapsed;
        TimelineScreen.Visibility = next == Right.Timeline ? Visibility.Visible : Visibility.Collapsed;
        NewsScreen.Visibility = next == Right.News ? Visibility.Visible : Visibility.Collapsed;
    }

    /// <summary>
    /// The pane is switched before awaiting Open, so the screen is visible while it loads. Choosing
    /// Chats returns to the open room when there is one.
    /// </summary>
    async void OnRail(NavSection section)
    {
        if (model.Client is not { } client) return;
        switch (section)
        {
            case NavSection.Chats:
                ShowRight(openId is null ? Right.Empty : Right.Room);
                break;
            case NavSection.Timeline:
                ShowRight(Right.Timeline);
                await TimelineScreen.Open(client, ownId, ownName, ownPicture, () => rooms);
                break;
            case NavSection.News:
                ShowRight(Right.News);
                await NewsScreen.Open();
                break;
            case NavSection.Map:
                ShowRight(Right.Map);
                await MapScreen.Open(client);
                break;
            default:
                ShowRight(Right.Settings);
                await SettingsScreen.Open(client);
                break;
        }
    }

    void OnUpdateState()
    {
        // Updater.Changed can fire off-thread.
        dispatcher.TryEnqueue(() => Rail.SetDot(NavSection.Settings, Updater.Available is not null));
    }

    /// <summary>
    /// PendingRoom is cleared because Open sets pendingOpen itself; otherwise Rebuild could adopt
    /// the same room again later.
    /// </summary>
    void OnNotificationRoom(string roomId)
    {
        App.Notifier.PendingRoom = null;
        Open(roomId);
    }

    // Drop out of search and select the room.
    internal void Open(string roomId)
    {
        // Set before rebuilding so the next Rebuild selects the room once it is listed. Clearing
        // the search and the filter chip makes sure neither hides it.
        pendingOpen = roomId;
        Search.Text = "";
        // SetFilter rebuilds immediately, which already opens the room if it is in the snapshot.
        SetFilter(Filter.All);
    }

    /// <summary>
    /// The room id returned by the dialog goes through Open, so the chat opens once sync lists it.
    /// </summary>
    async Task StartChat()
    {
        if (model.Client is not { } client) return;
        if (await PeopleDialogs.NewChat(XamlRoot, client) is { } roomId) Open(roomId);
    }

    async Task StartGroup()
    {
        if (model.Client is not { } client) return;
        if (await PeopleDialogs.NewGroup(XamlRoot, client) is { } roomId) Open(roomId);
    }

    /// <summary>
    /// Acts as a toggle: a second press leaves settings for the open room, or for the empty view.
    /// </summary>
    async void OnSettings(object sender, RoutedEventArgs e)
    {
        if (right == Right.Settings)
        {
            ShowRight(openId is null ? Right.Empty : Right.Room);
            return;
        }
        if (model.Client is not { } client) return;
        ShowRight(Right.Settings);
        await SettingsScreen.Open(client);
    }

    // -- verification ----------------------------------------------------------

    void OnEncryption()
    {
        // Shows the banner only while the encryption state reports that this device needs
        // verification.
        VerifyBanner.Visibility = model.Encryption.NeedsVerification
            ? Visibility.Visible
            : Visibility.Collapsed;
    }

    async void OnVerify(object sender, RoutedEventArgs e)
    {
        if (model.Client is not { } client) return;
        await SecurityDialogs.VerifyDevice(XamlRoot, client, model.Encryption);
    }

    async void OnIncomingVerification(Verification verification)
    {
        string? who = null;
        if (!verification.IsSelfVerification() && model.Client is { } client)
        {
            var userId = verification.OtherUserId();
            who = await client.UserDisplayName(userId) ?? userId.TrimStart('@').Split(':')[0];
        }
        await VerificationDialog.Show(XamlRoot, verification, who, new VerificationStep.Incoming());
    }

    /// <summary>
    /// If fetching the warning fails, it is treated as no warning and the plain confirmation is
    /// shown.
    /// </summary>
    async void OnSignOut(object sender, RoutedEventArgs e)
    {
        if (model.Client is not { } client) return;

        LogoutWarning? warning = null;
        try
        {
            warning = await client.LogoutWarning();
        }
        catch (ZenlerioException) { }

        // Risky case: the primary button runs the backup and does not sign out, the secondary
        // signs out, and closing the dialog does nothing.
        if (warning is { LosesHistory: true })
        {
            var dialog = Dialogs.Create(
                XamlRoot,
                Loc.T("Ztratíš přístup k šifrovaným zprávám", "You will lose access to encrypted messages"),
                SecurityDialogs.Note(Loc.T(
                    "Toto je tvoje jediné zařízení a klíče nejsou zálohované. Po odhlášení už starší šifrované zprávy nepůjde přečíst.",
                    "This is your only device and the keys are not backed up. After signing out you will not be able to read older encrypted messages.")),
                Loc.T("Nejdřív zálohovat", "Back up first"));
            dialog.SecondaryButtonText = Loc.T("Přesto odhlásit", "Sign out anyway");
            switch (await Dialogs.ShowQueued(dialog))
            {
                case ContentDialogResult.Primary:
                    await SecurityDialogs.Backup(XamlRoot, client);
                    break;
                case ContentDialogResult.Secondary:
                    await model.SignOut();
                    break;
            }
            return;
        }

        var confirm = Dialogs.Create(
            XamlRoot,
            Loc.T("Odhlásit se?", "Sign out?"),
            SecurityDialogs.Note(Loc.T(
                "Na tomto zařízení se smažou všechna data aplikace.",
                "All app data on this device will be deleted.")),
            Loc.T("Odhlásit", "Sign out"));
        if (await Dialogs.ShowQueued(confirm) is ContentDialogResult.Primary)
            await model.SignOut();
    }

    /// <summary>
    /// Swallows only ZenlerioException; any other exception still propagates to the caller.
    /// </summary>
    static async Task Try(Func<Task> action)
    {
        try { await action(); } catch (ZenlerioException) { }
    }

    /// <summary>
    /// Called by the client's room stream; the snapshot is posted to the UI dispatcher before the
    /// page touches it.
    /// </summary>
    sealed class RoomsListener(ChatsPage page) : RoomListListener
    {
        public void OnUpdate(Room[] rooms) => page.dispatcher.TryEnqueue(() => page.ApplyRooms(rooms));
    }

    /// <summary>
    /// Same pattern for sync status: the value is posted to the UI dispatcher and applied there.
    /// </summary>
    sealed class StatusListener(ChatsPage page) : SyncStatusListener
    {
        public void OnUpdate(SyncStatus status) => page.dispatcher.TryEnqueue(() => page.ApplyStatus(status));
    }
}
