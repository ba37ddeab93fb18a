/*
 * Shows one chat and carries out every action its rows ask for. Open closes any previous chat,
 * then opens the room's timeline and subscribes a Watcher. The Watcher hands each change batch to
 * the dispatcher and on to Apply, which edits the raw items list; Relayout then reconciles the
 * bound rows with TimelineRow.Layout. A generation counter is bumped by every Open and Close, and
 * async work that finds it changed drops its result, so nothing from a closed chat leaks into the
 * next. The composer sends text, replies, edits and mentions, and the attachment handlers read
 * files through Read's size check. Server calls go through Attempt, which turns a
 * ZenlerioException into the notice line.
 */
using System.Collections.ObjectModel;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using uniffi.zenlerio_ffi;
using Windows.ApplicationModel.DataTransfer;
using Windows.Storage;
using Windows.Storage.FileProperties;
using Windows.System;
using DispatcherQueueTimer = Microsoft.UI.Dispatching.DispatcherQueueTimer;

namespace SyreVik;

/// <summary>
/// The open chat: its messages, paged in from older history as the list scrolls up, who is
/// typing, and the composer. It is also the owner of every row's actions (react, reply, edit,
/// forward, pin, report, delete), and it hosts the room's info and media panels.
/// </summary>
public sealed partial class RoomView : UserControl
{
    readonly AppModel model = App.Model;
    /// <summary>
    /// What the list shows; Relayout keeps it in step with the layout by moving, inserting and
    /// trimming, never by rebuilding.
    /// </summary>
    readonly ObservableCollection<TimelineRow> rows = new();
    /// <summary>
    /// Maps an item id to its row object, so a row survives across layouts and is updated in place.
    /// </summary>
    readonly Dictionary<string, TimelineRow> known = new();
    /// <summary>
    /// The raw timeline items, changed only by the batches applied in Apply.
    /// </summary>
    readonly List<TimelineItem> items = new();
    /// <summary>
    /// Event ids of the pinned messages, replaced as a whole by LoadPinned and read when rows are
    /// marked.
    /// </summary>
    readonly HashSet<string> pinned = new();
    readonly DispatcherQueueTimer typingTimer;
    readonly DispatcherQueueTimer recordingTimer;
    ZenlerioClient? client;
    Room? room;
    Func<Room[]> allRooms = () => [];
    RoomTimeline? timeline;
    TaskHandle? task;
    ScrollViewer? scroller;
    /// <summary>
    /// The members of the open chat, loaded in Open and searched by Mentioned.
    /// </summary>
    Member[] members = [];
    /// <summary>
    /// At most one of these is set, because Reply and Edit each clear the other.
    /// </summary>
    TimelineEvent? replyTo, editing;
    VoiceRecorder? recorder;
    /// <summary>
    /// The server's upload limit, fetched on the first Read of a chat and forgotten on Close.
    /// </summary>
    ulong? maxUpload;
    int generation;
    /// <summary>
    /// reachedStart becomes true once PaginateBackwards reports the start of history; paginating
    /// stops scroll fetches from overlapping; typingSent mirrors the last typing state sent.
    /// </summary>
    bool reachedStart, paginating, typingSent;

    public RoomView()
    {
        InitializeComponent();
        Rows.ItemsSource = rows;
        Composer.PlaceholderText = Loc.T("Napiš zprávu", "Write a message");
        AttachImage.Text = Loc.T("Fotka", "Photo");
        AttachVideo.Text = Loc.T("Video", "Video");
        AttachFile.Text = Loc.T("Soubor", "File");
        AttachPlace.Text = Loc.T("Poloha", "Location");
        ToolTipService.SetToolTip(GalleryButton, Loc.T("Fotky a videa", "Photos and videos"));
        ToolTipService.SetToolTip(InfoButton, Loc.T("Informace o chatu", "Chat info"));
        ToolTipService.SetToolTip(VoiceButton, Loc.T("Hlasová zpráva", "Voice message"));
        InfoPanel.CloseRequested += CloseInfo;
        InfoPanel.Left += _ => Close();
        Gallery.CloseRequested += CloseGallery;
        // A typing notice lapses after five quiet seconds.
        typingTimer = DispatcherQueue.CreateTimer();
        typingTimer.Interval = TimeSpan.FromSeconds(5);
        typingTimer.IsRepeating = false;
        // Typing catches its own ZenlerioException, so the discarded task does not fault unseen.
        typingTimer.Tick += (_, _) => _ = Typing(false);
        recordingTimer = DispatcherQueue.CreateTimer();
        recordingTimer.Interval = TimeSpan.FromMilliseconds(250);
        // Four ticks a second refresh the elapsed label; 75 seconds shows as 1:15.
        recordingTimer.Tick += (_, _) =>
        {
            if (recorder is { } r) RecordingText.Text = Loc.T("Nahrávám… ", "Recording… ") + r.Elapsed.ToString("m\\:ss");
        };
    }

    // -- what the rows ask of their owner --------------------------------------------

    internal ZenlerioClient? Client => client;
    /// <summary>
    /// False when no chat is open.
    /// </summary>
    internal bool IsDirect => room?.IsDirect ?? false;
    internal bool CanPin { get; private set; }
    internal bool CanModerate { get; private set; }
    internal bool IsPinned(string eventId) => pinned.Contains(eventId);

    internal void Copy(string text)
    {
        var package = new DataPackage();
        package.SetText(text);
        Clipboard.SetContent(package);
    }

    /// <summary>
    /// Does nothing when no timeline is open; failures show as the notice through Attempt.
    /// </summary>
    internal Task React(TimelineEvent ev, string key) =>
        Attempt(async () => { if (timeline is { } t) await t.ToggleReaction(ev.ItemKey, key); });

    internal Task RetrySend(TimelineEvent ev) =>
        Attempt(async () => { if (timeline is { } t) await t.RetrySend(ev.ItemKey); });

    internal Task CancelSend(TimelineEvent ev) =>
        Attempt(async () => { if (timeline is { } t) await t.CancelSend(ev.ItemKey); });

    /// <summary>
    /// Only editing is cleared here, so text left from an edit stays in the composer.
    /// </summary>
    internal void Reply(TimelineEvent ev)
    {
        (replyTo, editing) = (ev, null);
        ShowContext(Loc.T("Odpověď pro ", "Replying to ") + (ev.SenderName ?? ev.SenderId),
            RowView.Plain(ev.Content) ?? Loc.T("Příloha", "Attachment"));
        Composer.Focus(FocusState.Programmatic);
    }

    /// <summary>
    /// The caret goes to the end of the old text, ready to append.
    /// </summary>
    internal void Edit(TimelineEvent ev, string text)
    {
        (replyTo, editing) = (null, ev);
        ShowContext(Loc.T("Úprava zprávy", "Editing a message"), text);
        Composer.Text = text;
        Composer.SelectionStart = text.Length;
        Composer.Focus(FocusState.Programmatic);
    }

    /// <summary>Sends a copy of the message to another chat picked from the list.</summary>
    internal async Task Forward(TimelineEvent ev)
    {
        // A message without an event id cannot be forwarded, so nothing happens.
        if (client is not { } c || room is not { } current || ev.EventId is not { } eventId) return;
        // Invites and the current chat are left out; the list is filled in the same order, so a
        // selected index indexes targets directly.
        var targets = allRooms().Where(r => !r.IsInvite && r.Id != current.Id).ToList();
        var list = new ListView { SelectionMode = ListViewSelectionMode.Single, MaxHeight = 360 };
        foreach (var target in targets) list.Items.Add(target.Name);
        var dialog = Dialogs.Create(XamlRoot, Loc.T("Přeposlat do", "Forward to"), list, Loc.T("Přeposlat", "Forward"));
        dialog.IsPrimaryButtonEnabled = false;
        // Forward becomes clickable only once a chat is selected.
        list.SelectionChanged += (_, _) => dialog.IsPrimaryButtonEnabled = list.SelectedIndex >= 0;
        if (await dialog.ShowQueued() != ContentDialogResult.Primary || list.SelectedIndex < 0) return;
        var chosen = targets[list.SelectedIndex];
        await Attempt(() => c.ForwardMessage(current.Id, eventId, chosen.Id));
    }

    internal Task TogglePin(TimelineEvent ev) => Attempt(async () =>
    {
        if (client is not { } c || room is not { } r || ev.EventId is not { } eventId) return;
        // The choice of pin or unpin follows the local set, which is then reloaded from the
        // server, and Relayout updates every row's Marked.
        if (pinned.Contains(eventId)) await c.UnpinMessage(r.Id, eventId);
        else await c.PinMessage(r.Id, eventId);
        await LoadPinned(c, r.Id);
        Relayout();
    });

    internal async Task Report(TimelineEvent ev)
    {
        if (client is not { } c || room is not { } r || ev.EventId is not { } eventId) return;
        var reason = new TextBox
        {
            PlaceholderText = Loc.T("Důvod (nepovinné)", "Reason (optional)"),
            AcceptsReturn = true,
            TextWrapping = TextWrapping.Wrap,
            MinWidth = 320,
        };
        var dialog = Dialogs.Create(XamlRoot, Loc.T("Nahlásit zprávu", "Report message"), reason, Loc.T("Nahlásit", "Report"));
        if (await dialog.ShowQueued() != ContentDialogResult.Primary) return;
        // A blank reason is sent as null rather than as an empty string.
        var text = reason.Text.Trim();
        await Attempt(() => c.ReportMessage(r.Id, eventId, text.Length > 0 ? text : null));
    }

    internal async Task Delete(TimelineEvent ev)
    {
        var dialog = Dialogs.Create(XamlRoot, Loc.T("Smazat zprávu?", "Delete message?"),
            Loc.T("Zpráva zmizí pro všechny v chatu.", "The message disappears for everyone in the chat."),
            Loc.T("Smazat", "Delete"));
        if (await dialog.ShowQueued() != ContentDialogResult.Primary) return;
        // The message is redacted by its item key, and only after the user confirms.
        await Attempt(async () => { if (timeline is { } t) await t.Redact(ev.ItemKey); });
    }

    // -- opening and closing ------------------------------------------------------------

    internal async Task Open(ZenlerioClient owner, Room target, Func<Room[]> rooms)
    {
        // Close first, so the previous chat's subscription, timeline and rows are gone before
        // anything new is set.
        Close();
        // Every Open and Close bumps the generation; work that finds it changed belongs to a chat
        // that is no longer shown.
        int mine = ++generation;
        client = owner;
        room = target;
        allRooms = rooms;
        HeaderName.Text = target.Name;
        HeaderAvatar.AvatarId = target.Id;
        HeaderAvatar.DisplayName = target.Name;
        HeaderAvatar.Square = !target.IsDirect;
        HeaderAvatar.Picture = null;
        // Close unsubscribes this, so handlers do not pile up across chats.
        model.Presence.Changed += ShowTyping;
        ShowTyping();
        Busy.Visibility = Visibility.Visible;
        // The view is shown by now, so the list's template, and the scroller in it, can be built.
        Rows.ApplyTemplate();
        // Called directly so the scroller is found now; it does nothing if the scroller is already
        // known.
        OnRowsLoaded(Rows, new RoutedEventArgs());
        try
        {
            // The picture loads without being awaited; SetHeaderPicture drops it if the chat
            // changed meanwhile.
            if (target.AvatarUrl is { } url) _ = SetHeaderPicture(owner, url, mine);
            var opened = await owner.Timeline(target.Id);
            // Another Open or Close ran during the await, so this timeline belongs to no shown
            // chat and is disposed unused.
            if (mine != generation)
            {
                opened.Dispose();
                return;
            }
            timeline = opened;
            // The Watcher carries this generation, so its batches are ignored after the chat
            // changes.
            task = opened.Observe(new Watcher(this, mine));
            CanPin = await owner.CanPinMessages(target.Id);
            CanModerate = await owner.CanModerateMessages(target.Id);
            await LoadPinned(owner, target.Id);
            members = (await owner.RoomInfo(target.Id)).Members;
            // Checked again after the chain of awaits before history is fetched.
            if (mine != generation) return;
            // A first screenful of history; scrolling up fetches the rest.
            for (int attempt = 0; attempt < 5 && rows.Count(r => !r.Hidden) < 30 && !reachedStart; attempt++)
            {
                // Up to five pages, stopping early at 30 visible rows or at the start of history.
                // The row count reflects whatever batches the Watcher has applied so far.
                reachedStart = await opened.PaginateBackwards();
                if (mine != generation) return;
            }
            // The chat is marked read once the first history has loaded.
            await owner.MarkRoomRead(target.Id);
        }
        catch (ZenlerioException error)
        {
            // An error from a chat that is no longer shown is dropped silently.
            if (mine == generation) ShowNotice(AppModel.ErrorText(error));
        }
        // Runs after success and after a caught error alike, so the spinner does not stay up.
        if (mine == generation)
        {
            Busy.Visibility = Visibility.Collapsed;
            ScrollToEnd();
        }
    }

    /// <summary>Stops watching the chat and forgets it, its rows and the composer's state.</summary>
    internal void Close()
    {
        // Pending callbacks and awaits of the closed chat see the new generation and stop.
        ++generation;
        // A stop-typing notice goes out only if a start was sent.
        if (room is { } r && typingSent && client is { } c) _ = c.SendTyping(r.Id, false);
        typingSent = false;
        typingTimer.Stop();
        model.Presence.Changed -= ShowTyping;
        // Observation is cancelled before the timeline it watches is disposed.
        task?.Cancel();
        task = null;
        timeline?.Dispose();
        timeline = null;
        // The recording is cancelled; StopRecording then drops it and restores the composer.
        if (recorder is { } voice) _ = voice.Cancel();
        StopRecording();
        items.Clear();
        known.Clear();
        rows.Clear();
        pinned.Clear();
        members = [];
        maxUpload = null;
        reachedStart = paginating = false;
        CanPin = CanModerate = false;
        CancelContext();
        Composer.Text = "";
        Notice.Visibility = Visibility.Collapsed;
        CloseInfo();
        CloseGallery();
        room = null;
    }

    async Task SetHeaderPicture(ZenlerioClient owner, string url, int mine)
    {
        var picture = await Avatars.Load(owner, url);
        if (mine == generation) HeaderAvatar.Picture = picture;
    }

    async Task LoadPinned(ZenlerioClient owner, string roomId)
    {
        // The set is rebuilt from the server's list, so unpinned ids disappear.
        var list = await owner.PinnedMessages(roomId);
        pinned.Clear();
        foreach (var pin in list) pinned.Add(pin.EventId);
    }

    // -- the message list ----------------------------------------------------------------

    void Apply(int mine, TimelineChange[] changes)
    {
        // Batches queued for a chat that was closed or replaced are dropped.
        if (mine != generation) return;
        // Measured before the batch: within 40 px of the bottom counts as at the end. With a
        // scrollable height of 1000, an offset of 965 follows new messages but 950 does not. No
        // scroller yet also counts.
        bool atEnd = scroller is null || scroller.VerticalOffset >= scroller.ScrollableHeight - 40;
        // Only a batch that grows the list marks the chat read; updates and removals do not.
        int before = items.Count;
        foreach (var change in changes) TimelineDialogs.Apply(items, change);
        Relayout();
        if (atEnd) ScrollToEnd();
        // New messages seen while the window is in front count as read.
        if (items.Count > before && App.IsActive && client is { } c && room is { } r)
            _ = Attempt(() => c.MarkRoomRead(r.Id));
    }

    void Relayout()
    {
        // Layout reuses rows from known and adds a new one for each unseen item id.
        var next = TimelineRow.Layout(items, known, pinned, this);
        var ids = items.Select(i => i.Id).ToHashSet();
        // Rows whose items are gone are dropped, so known does not grow with history.
        foreach (var gone in known.Keys.Where(id => !ids.Contains(id)).ToList()) known.Remove(gone);
        // Only moved, added and removed rows change, so the list keeps its scroll position and
        // does not redraw every row.
        for (int i = 0; i < next.Count; i++)
        {
            // Example: rows [A,B,C] and next [A,C]. At i=0 A matches; at i=1 C is found at 2 and
            // moved to 1, giving [A,C,B]; the trailing B is then removed. A row not present
            // (IndexOf -1) is inserted.
            if (i < rows.Count && ReferenceEquals(rows[i], next[i])) continue;
            int at = rows.IndexOf(next[i]);
            if (at > i) rows.Move(at, i);
            else rows.Insert(i, next[i]);
        }
        while (rows.Count > next.Count) rows.RemoveAt(rows.Count - 1);
    }

    void ScrollToEnd()
    {
        // Does nothing on an empty list.
        if (rows.Count > 0) Rows.ScrollIntoView(rows[^1]);
    }

    void OnRowsLoaded(object sender, RoutedEventArgs e)
    {
        // The scroller is looked up once, so ViewChanged is subscribed only once.
        if (scroller is not null) return;
        // Returns null until the template is built; a later call tries again.
        scroller = TimelinePane.Descendant<ScrollViewer>(Rows);
        if (scroller is not null) scroller.ViewChanged += OnViewChanged;
    }

    /// <summary>Near the top of the list, older messages are fetched.</summary>
    async void OnViewChanged(object? sender, ScrollViewerViewChangedEventArgs e)
    {
        // Fetches only within 200 px of the top, one page at a time, and never after the start is
        // reached.
        if (scroller is null || scroller.VerticalOffset > 200 || paginating || reachedStart || timeline is not { } t) return;
        // If the chat changes during the fetch, this result and this flag reset must not touch the
        // new chat; Close has already reset paginating.
        int mine = generation;
        paginating = true;
        try
        {
            var done = await t.PaginateBackwards();
            if (mine == generation) reachedStart = done;
        }
        catch (ZenlerioException) { }
        if (mine == generation) paginating = false;
    }

    void ShowTyping()
    {
        if (room is not { } r) return;
        var typists = model.Presence.TypingIn(r.Id);
        // The line collapses when nobody is typing.
        TypingLine.Text = Format.Typing(typists, r.IsDirect);
        TypingLine.Visibility = typists.Length > 0 ? Visibility.Visible : Visibility.Collapsed;
    }

    // -- the composer ------------------------------------------------------------------

    void OnComposerKey(object sender, KeyRoutedEventArgs e)
    {
        // Escape cancels a reply or edit only while its bar shows; otherwise the key passes on.
        if (e.Key == VirtualKey.Escape && ContextBar.Visibility == Visibility.Visible)
        {
            CancelContext();
            e.Handled = true;
            return;
        }
        // Enter sends; Shift+Enter makes a new line.
        if (e.Key != VirtualKey.Enter) return;
        var shift = Microsoft.UI.Input.InputKeyboardSource.GetKeyStateForCurrentThread(VirtualKey.Shift);
        // With Shift held the key is left to the text box, which inserts the new line.
        if (shift.HasFlag(Windows.UI.Core.CoreVirtualKeyStates.Down)) return;
        e.Handled = true;
        _ = Send();
    }

    void OnComposerChanged(object sender, TextChangedEventArgs e)
    {
        // Emptying the composer, as Send does, must not announce typing again.
        if (Composer.Text.Length == 0) return;
        typingTimer.Stop();
        // Restarting extends the five-second window from the latest keystroke.
        typingTimer.Start();
        if (!typingSent) _ = Typing(true);
    }

    /// <summary>Typing notices go out only when the account shares typing.</summary>
    async Task Typing(bool on)
    {
        if (client is not { } c || room is not { } r) return;
        // Without prefs, sharing defaults to on; stop notices are sent regardless of the setting.
        if (on && !(model.Prefs?.ShareTyping ?? true)) return;
        // typingSent changes before the await, so a quick repeat call is skipped; a failed send
        // leaves it changed.
        if (on == typingSent) return;
        typingSent = on;
        try { await c.SendTyping(r.Id, on); }
        catch (ZenlerioException) { }
    }

    void OnSend(object sender, RoutedEventArgs e) => _ = Send();

    async Task Send()
    {
        if (timeline is not { } t) return;
        var text = Composer.Text.Trim();
        if (text.Length == 0) return;
        // Taken before CancelContext clears both fields.
        var (reply, edit) = (replyTo, editing);
        // The composer and the context bar are cleared, and typing is switched off, before the
        // message is sent.
        Composer.Text = "";
        CancelContext();
        typingTimer.Stop();
        await Typing(false);
        await Attempt(async () =>
        {
            // An edit wins over a reply, a reply needs the replied event's id, and a mention is
            // checked only for plain messages.
            if (edit is not null) await t.Edit(edit.ItemKey, text);
            else if (reply?.EventId is { } replyId) await t.SendReply(text, replyId);
            else if (Mentioned(text) is { } userId) await t.SendTextMentioning(text, userId);
            else await t.SendText(text);
        });
    }

    /// <summary>The member whose name follows an @ in the text, if one does.</summary>
    string? Mentioned(string text) => members
        .Where(m => !m.IsOwn)
        .FirstOrDefault(m => text.Contains("@" + (m.Name ?? m.UserId), StringComparison.CurrentCultureIgnoreCase)
            || text.Contains(m.UserId, StringComparison.OrdinalIgnoreCase))?.UserId;

    void ShowContext(string title, string text)
    {
        ContextTitle.Text = title;
        // Line breaks become spaces so the preview stays on one line.
        ContextText.Text = text.ReplaceLineEndings(" ");
        ContextBar.Visibility = Visibility.Visible;
    }

    void CancelContext()
    {
        // An edit's old text is in the composer, so cancelling clears it; text typed for a reply
        // is kept.
        if (editing is not null) Composer.Text = "";
        replyTo = editing = null;
        ContextBar.Visibility = Visibility.Collapsed;
    }

    void OnCancelContext(object sender, RoutedEventArgs e) => CancelContext();

    // -- attachments ----------------------------------------------------------------------

    /// <summary>The file's bytes, or null after telling the user it is over the server's limit or unreadable.</summary>
    async Task<byte[]?> Read(StorageFile file)
    {
        // Without a client nothing is read and the caller skips the file.
        if (client is not { } c) return null;
        // The limit is asked for only once per chat.
        maxUpload ??= await c.MaxUploadSize();
        try
        {
            var size = (await file.GetBasicPropertiesAsync()).Size;
            // A limit of 0 counts as no limit; otherwise a 120 MB file against a 100 MB limit is
            // refused with a notice.
            if (maxUpload is { } limit && limit > 0 && size > limit)
            {
                ShowNotice(Loc.T($"{file.Name} je moc velký, limit je {Format.Size(limit)}.",
                    $"{file.Name} is too large; the limit is {Format.Size(limit)}."));
                return null;
            }
            // The whole file is read into memory before it is uploaded.
            return await File.ReadAllBytesAsync(file.Path);
        }
        catch (IOException)
        {
            // A file that is locked or was removed after it was picked.
            ShowNotice(Loc.T("Soubor se nepodařilo přečíst.", "The file could not be read."));
            return null;
        }
    }

    async void OnAttachImage(object sender, RoutedEventArgs e)
    {
        // Each picked file is sent on its own; a refused file is skipped and the rest still go.
        // The timeline is re-checked each time because the chat may close between awaits.
        foreach (var file in await Files.Pick(".jpg", ".jpeg", ".png", ".gif", ".webp", ".bmp"))
        {
            if (timeline is not { } t || await Read(file) is not { } bytes) continue;
            await Attempt(() => t.SendImage(bytes, null, false));
        }
    }

    async void OnAttachVideo(object sender, RoutedEventArgs e)
    {
        foreach (var file in await Files.Pick(".mp4", ".mov", ".m4v", ".webm", ".mkv"))
        {
            if (timeline is not { } t || await Read(file) is not { } bytes) continue;
            // The width, height and duration sent with the clip come from these properties.
            var video = await file.Properties.GetVideoPropertiesAsync();
            byte[]? thumb = null;
            // The thumbnail is optional and stays null when Windows has none.
            using (var picture = await file.GetThumbnailAsync(ThumbnailMode.VideosView))
            {
                if (picture is not null)
                {
                    using var stream = picture.AsStreamForRead();
                    using var copy = new MemoryStream();
                    await stream.CopyToAsync(copy);
                    thumb = copy.ToArray();
                }
            }
            // An unknown content type is sent as video/mp4.
            var clip = new VideoUpload(bytes, string.IsNullOrEmpty(file.ContentType) ? "video/mp4" : file.ContentType,
                video.Width, video.Height, (ulong)video.Duration.TotalMilliseconds, thumb);
            await Attempt(() => t.SendVideo(clip, null));
        }
    }

    async void OnAttachFile(object sender, RoutedEventArgs e)
    {
        foreach (var file in await Files.Pick("*"))
        {
            if (timeline is not { } t || await Read(file) is not { } bytes) continue;
            // An unknown content type is sent as generic binary.
            var mime = string.IsNullOrEmpty(file.ContentType) ? "application/octet-stream" : file.ContentType;
            await Attempt(() => t.SendFile(bytes, file.Name, mime));
        }
    }

    /// <summary>A place picked on the map is sent once; "Share live" starts live location instead.</summary>
    async void OnAttachPlace(object sender, RoutedEventArgs e)
    {
        if (room is not { } r) return;
        var picker = new LocationPicker { Width = 560 };
        var dialog = Dialogs.Create(XamlRoot, Loc.T("Sdílet polohu", "Share location"), picker, Loc.T("Poslat místo", "Send place"));
        dialog.SecondaryButtonText = Loc.T("Sdílet živě", "Share live");
        dialog.Resources["ContentDialogMaxWidth"] = 800d;
        dialog.IsPrimaryButtonEnabled = false;
        // Send place becomes clickable only once the picker has a point.
        picker.Changed += () => dialog.IsPrimaryButtonEnabled = picker.HasPoint;
        // The dialog is shown first and awaited later, so the picker starts while the dialog is
        // visible.
        var shown = dialog.ShowQueued();
        await picker.Start(model.Prefs?.LocationPrecision ?? LocationArea.Exact);
        var result = await shown;
        // The timeline is checked again because the chat may have closed while the dialog was
        // open.
        if (result == ContentDialogResult.Primary && picker.HasPoint && timeline is { } t)
        {
            await Attempt(() => t.SendLocation(picker.Point, picker.Area));
        }
        else if (result == ContentDialogResult.Secondary)
        {
            await Attempt(async () =>
            {
                // Live sharing runs through model.Live with the picker's duration and area; false
                // means no location is available.
                if (!await model.Live.Start(r.Id, picker.LiveDuration, picker.Area))
                    ShowNotice(Loc.T("Polohu nelze zjistit. Povol ji v nastavení Windows.",
                        "Your location is not available. Allow it in Windows settings."));
            });
        }
    }

    /// <summary>The first press records, the second sends the voice message.</summary>
    async void OnVoice(object sender, RoutedEventArgs e)
    {
        // The second press: StopRecording restores the composer before Finish, and a null clip
        // sends nothing.
        if (recorder is { } running)
        {
            StopRecording();
            var clip = await running.Finish();
            if (clip is { } voice && timeline is { } t)
                await Attempt(() => t.SendVoice(voice.Clip, "audio/mp4", voice.DurationMs, voice.Levels));
            return;
        }
        // Null when no microphone can be opened.
        recorder = await VoiceRecorder.Start();
        if (recorder is null)
        {
            ShowNotice(Loc.T("Mikrofon není k dispozici.", "No microphone is available."));
            return;
        }
        // The button's icon changes while recording; StopRecording sets it back.
        VoiceIcon.Glyph = "\uE71A";
        Composer.Visibility = Visibility.Collapsed;
        RecordingText.Visibility = Visibility.Visible;
        recordingTimer.Start();
    }

    void StopRecording()
    {
        // The recorder is only dropped here; callers finish or cancel it first.
        recorder = null;
        recordingTimer.Stop();
        VoiceIcon.Glyph = "\uE720";
        Composer.Visibility = Visibility.Visible;
        RecordingText.Visibility = Visibility.Collapsed;
    }

    // -- panels ----------------------------------------------------------------------------

    async void OnInfo(object sender, RoutedEventArgs e)
    {
        if (client is not { } c || room is not { } r) return;
        // The room as the list has it now: muting, favouriting and renaming change it.
        room = r = allRooms().FirstOrDefault(x => x.Id == r.Id) ?? r;
        HeaderName.Text = r.Name;
        InfoPanel.Visibility = Visibility.Visible;
        await InfoPanel.Open(c, r);
    }

    void CloseInfo()
    {
        // Closing the panel also hides it, so Close can call this whether or not it was open.
        InfoPanel.Close();
        InfoPanel.Visibility = Visibility.Collapsed;
    }

    async void OnGallery(object sender, RoutedEventArgs e)
    {
        if (client is not { } c || room is not { } r) return;
        Gallery.Visibility = Visibility.Visible;
        await Gallery.Open(c, r.Id);
    }

    void CloseGallery()
    {
        Gallery.Close();
        Gallery.Visibility = Visibility.Collapsed;
    }

    // -- errors ------------------------------------------------------------------------------

    void ShowNotice(string text)
    {
        Notice.Text = text;
        Notice.Visibility = Visibility.Visible;
    }

    /// <summary>
    /// Success hides any earlier notice; a ZenlerioException becomes the notice; other exceptions
    /// pass to the caller.
    /// </summary>
    async Task Attempt(Func<Task> action)
    {
        try
        {
            await action();
            Notice.Visibility = Visibility.Collapsed;
        }
        catch (ZenlerioException error)
        {
            ShowNotice(AppModel.ErrorText(error));
        }
    }

    /// <summary>One dispatcher call carries a whole batch of changes.</summary>
    sealed class Watcher(RoomView view, int mine) : TimelineListener
    {
        /// <summary>
        /// OnChanges may arrive off the UI thread, so the batch is queued to the view's dispatcher
        /// with the generation it was made for.
        /// </summary>
        public void OnChanges(TimelineChange[] changes) =>
            view.DispatcherQueue.TryEnqueue(() => view.Apply(mine, changes));
    }
}
