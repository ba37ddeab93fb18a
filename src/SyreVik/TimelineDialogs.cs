/*
 * Builds and shows the timeline's dialogs: composing a post with up to six photos, a live comment
 * thread, an author's profile with their recent posts, a searchable directory of public channels,
 * and the list of followed channels. Each public method builds a panel in code, wraps it with
 * Dialogs.Create and awaits Dialogs.ShowQueued. Local closures share that dialog's state, such as
 * the photo list and sending flag, the comment item list or the search generation counter. Joins
 * and space-wide follows call ZenlerioClient and then TimelineFeed.RefreshChannels. The per-room
 * switch calls TimelineFeed.SetChannel instead.
 */
using Microsoft.UI.Dispatching;
using Microsoft.UI.Input;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using uniffi.zenlerio_ffi;
using Windows.Storage;
using Windows.System;
using DispatcherQueue = Microsoft.UI.Dispatching.DispatcherQueue;
using Windows.UI.Core;

namespace SyreVik;

/// <summary>The dialogs opened from the tabs and the posts.</summary>
internal static class TimelineDialogs
{
    /// <summary>
    /// Caps the photos attached to one post. Both the add button's enabled state and the number of
    /// files taken from each pick depend on it. For example, with 4 attached, only the first 2
    /// picked files are added.
    /// </summary>
    private const int PhotoLimit = 6;

    /// <summary>
    /// Brushes are read from application resources on each access, so they reflect the resource
    /// dictionary at that moment.
    /// </summary>
    private static Brush Ink => (Brush)Application.Current.Resources["ZenlerioInkBrush"];
    private static Brush Muted => (Brush)Application.Current.Resources["ZenlerioInkMutedBrush"];

    // --- compose ------------------------------------------------------------

    /// <summary>Writes a post into one of the channels.</summary>
    public static async Task Publish(XamlRoot root, TimelineFeed feed,
        List<(string id, string name)> targets)
    {
        // Names are listed in the same order as targets, so SelectedIndex maps straight back to
        // targets when the id is looked up at send time.
        var where = new ComboBox
        {
            Header = Loc.T("Kam napsat", "Post in"),
            ItemsSource = targets.Select(t => t.name).ToList(),
            SelectedIndex = 0,
            HorizontalAlignment = HorizontalAlignment.Stretch,
        };
        var text = new TextBox
        {
            AcceptsReturn = true,
            TextWrapping = TextWrapping.Wrap,
            MinHeight = 110,
            MaxHeight = 240,
            PlaceholderText = Loc.T("Co je nového?", "What's new?"),
        };
        // Shared by the chip rows, the picker handler and the send handler. Photos are passed to
        // the feed in the order they were added.
        var photos = new List<StorageFile>();
        var chips = new StackPanel { Spacing = 4 };
        var add = new Button { Content = Loc.T("Přidat fotku", "Add photo") };
        var error = new TextBlock
        {
            Foreground = new SolidColorBrush(
                Windows.UI.Color.FromArgb(255, 239, 68, 68)),
            TextWrapping = TextWrapping.Wrap,
            Visibility = Visibility.Collapsed,
        };

        var panel = new StackPanel { Spacing = 12, Width = 480 };
        panel.Children.Add(where);
        panel.Children.Add(text);
        panel.Children.Add(chips);
        panel.Children.Add(add);
        panel.Children.Add(error);

        var dialog = Dialogs.Create(root, Loc.T("Nový příspěvek", "New post"), panel,
            Loc.T("Zveřejnit", "Publish"), null);
        // Starts disabled because there is neither text nor a photo yet. RefreshChips is what
        // enables it later.
        dialog.IsPrimaryButtonEnabled = false;
        // True while a publish is running. It blocks photo removal and keeps both buttons disabled
        // until a failed send resets it.
        var sending = false;

        // Rebuilds every chip row from photos, then recomputes both buttons, so any change to
        // text, photos or sending state ends in a call here. Publish is enabled when the trimmed
        // text is non-empty or at least one photo is attached. For example, text of only spaces
        // with no photos leaves it disabled.
        void RefreshChips()
        {
            chips.Children.Clear();
            foreach (var photo in photos.ToList())
            {
                var row = new Grid { ColumnSpacing = 8 };
                row.ColumnDefinitions.Add(
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                row.ColumnDefinitions.Add(
                    new ColumnDefinition { Width = GridLength.Auto });
                row.Children.Add(new TextBlock
                {
                    Text = photo.Name,
                    TextTrimming = TextTrimming.CharacterEllipsis,
                    VerticalAlignment = VerticalAlignment.Center,
                    Foreground = Ink,
                });
                var remove = new Button
                {
                    Content = new FontIcon { Glyph = "\uE711", FontSize = 11 },
                    Padding = new Thickness(8, 4, 8, 4),
                    Background = new SolidColorBrush(Microsoft.UI.Colors.Transparent),
                    BorderThickness = new Thickness(0),
                };
                ToolTipService.SetToolTip(remove, Loc.T("Odebrat fotku", "Remove photo"));
                // Each row's handler captures its own photo, so a click removes exactly that file
                // and redraws the rows.
                remove.Click += (_, _) =>
                {
                    // Ignored while publishing, so the list being sent does not change during the
                    // upload.
                    if (sending) return;
                    photos.Remove(photo);
                    RefreshChips();
                };
                Grid.SetColumn(remove, 1);
                row.Children.Add(remove);
                chips.Children.Add(row);
            }
            // Add stays enabled only below the cap. At 6 photos it greys out.
            add.IsEnabled = !sending && photos.Count < PhotoLimit;
            dialog.IsPrimaryButtonEnabled = !sending &&
                (text.Text.Trim().Length > 0 || photos.Count > 0);
        }

        // Typing only changes the publish button's state, but routing it through RefreshChips
        // keeps the enable rule in one place.
        text.TextChanged += (_, _) => RefreshChips();
        add.Click += async (_, _) =>
        {
            // Take trims the picked files to the room left under the cap. With 6 already attached
            // it takes none, and any extra picked files are dropped without a message.
            foreach (var file in (await Files.Pick(".jpg", ".jpeg", ".png", ".gif", ".webp", ".bmp"))
                .Take(PhotoLimit - photos.Count))
                photos.Add(file);
            RefreshChips();
        };

        // The deferral holds the dialog while the async publish runs. Setting args.Cancel before
        // completing it keeps the dialog open after a failure so the user can retry. A successful
        // send leaves Cancel unset, so the dialog closes.
        dialog.PrimaryButtonClick += async (_, args) =>
        {
            var deferral = args.GetDeferral();
            sending = true;
            dialog.IsPrimaryButtonEnabled = false;
            add.IsEnabled = false;
            error.Visibility = Visibility.Collapsed;
            void Show(string message)
            {
                error.Text = message;
                error.Visibility = Visibility.Visible;
            }
            // Problems the feed reports during this publish appear inline in the error text. The
            // handler is detached right after the await, so later feed problems do not reach this
            // dialog.
            feed.Problem += Show;
            // Math.Max turns a SelectedIndex of -1 into the first target.
            var sent = await feed.Publish(targets[Math.Max(0, where.SelectedIndex)].id,
                text.Text.Trim(), photos);
            feed.Problem -= Show;
            // On failure the sending lock is lifted, and RefreshChips re-enables the buttons from
            // the current text and photos.
            if (!sent)
            {
                args.Cancel = true;
                sending = false;
                RefreshChips();
            }
            deferral.Complete();
        };
        await Dialogs.ShowQueued(dialog);
    }

    // --- comments -----------------------------------------------------------

    /// <summary>Opens one post's comment timeline.</summary>
    public static async Task Comments(XamlRoot root, ZenlerioClient client, TimelineFeed feed,
        FeedItem post)
    {
        // A null timeline means the thread could not be opened. A notice is shown instead, and
        // nothing is observed or disposed.
        var timeline = await feed.Comments(post);
        if (timeline == null)
        {
            await Dialogs.ShowQueued(Dialogs.Create(root, Loc.T("Komentáře", "Comments"),
                SecurityDialogs.Note(Loc.T("Komentáře se nepodařilo otevřít.",
                    "The comments could not be opened.")), null, Loc.T("Zavřít", "Close")));
            return;
        }
        // Captured here on the UI thread, because the watcher's callback is marshalled back
        // through this queue before it touches items or controls.
        var queue = DispatcherQueue.GetForCurrentThread();
        // Local mirror of the thread's timeline, kept in step by Apply from the watcher's diffs.
        // It is only touched inside the queued callback and by Render.
        var items = new List<TimelineItem>();
        // The thread's timeline can include the root post itself, which Render skips by comparing
        // against this id.
        var postId = post.Event.EventId;
        var list = new StackPanel { Spacing = 12 };
        var none = new TextBlock
        {
            Text = Loc.T("Zatím bez komentářů", "No comments yet"),
            Foreground = Muted,
            Margin = new Thickness(0, 8, 0, 8),
        };
        var scroll = new ScrollViewer { MaxHeight = 340, Content = list };
        var input = new TextBox
        {
            PlaceholderText = Loc.T("Napsat komentář…", "Write a comment…"),
            AcceptsReturn = true,
            TextWrapping = TextWrapping.Wrap,
            MaxHeight = 100,
        };
        var send = new Button
        {
            Style = (Style)Application.Current.Resources["AccentButtonStyle"],
            Content = new FontIcon { Glyph = "\uE724", FontSize = 15 },
            VerticalAlignment = VerticalAlignment.Bottom,
        };

        // Redraws the whole list from items on every change. Only event items whose id differs
        // from the root post become comment lines, and other item kinds are skipped. When none
        // remain, the placeholder is shown. UpdateLayout runs first so ScrollableHeight reflects
        // the new content, and ChangeView then jumps to the newest comment at the bottom with
        // animation disabled.
        void Render()
        {
            list.Children.Clear();
            var any = false;
            foreach (var item in items)
                if (item.Kind is TimelineItemKind.Event looseEvent && looseEvent.EventValue.EventId != postId)
                {
                    any = true;
                    list.Children.Add(CommentLine(client, looseEvent.EventValue));
                }
            if (!any) list.Children.Add(none);
            scroll.UpdateLayout();
            scroll.ChangeView(null, scroll.ScrollableHeight, null, true);
        }

        // Whitespace-only input sends nothing. The button is disabled during the send. The input
        // is cleared only after SendText succeeds, so a failed send keeps the text for another
        // try.
        async Task Send()
        {
            var body = input.Text.Trim();
            if (body.Length == 0) return;
            send.IsEnabled = false;
            try
            {
                // A comment on someone else's post mentions that post's sender. A comment on one's
                // own post is sent as plain text.
                if (post.Event.IsOwn)
                    await timeline.SendText(body);
                else
                    await timeline.SendTextMentioning(body, post.Event.SenderId);
                input.Text = "";
            }
            catch (ZenlerioException)
            {
            }
            // Re-enabled after both success and a caught ZenlerioException.
            send.IsEnabled = true;
        }

        send.Click += async (_, _) => await Send();
        // Enter alone sends and is marked handled, so no newline is inserted. With Shift held, the
        // key falls through and AcceptsReturn adds a line break.
        input.PreviewKeyDown += async (_, e) =>
        {
            if (e.Key == VirtualKey.Enter && !Held(VirtualKey.Shift))
            {
                e.Handled = true;
                await Send();
            }
        };

        // The reactive part of it: history as it loads, echoes as they arrive.
        var watcher = new CommentWatcher(changes => queue.TryEnqueue(() =>
        {
            // The whole batch is applied in order before a single Render, so intermediate states
            // are never drawn.
            foreach (var change in changes) Apply(items, change);
            Render();
        }));
        // Observation is set up first. The backwards pagination below is not awaited, and its
        // results reach the list only as diffs delivered to the watcher.
        var handle = timeline.Observe(watcher);
        _ = SafePaginate(timeline);
        // The queued callbacks cannot run before this synchronous code yields, so items is still
        // empty here and the first render shows the placeholder.
        Render();

        var panel = new StackPanel { Spacing = 12, Width = 480 };
        panel.Children.Add(scroll);
        var bottom = new Grid { ColumnSpacing = 8 };
        bottom.ColumnDefinitions.Add(
            new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
        bottom.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        bottom.Children.Add(input);
        Grid.SetColumn(send, 1);
        bottom.Children.Add(send);
        panel.Children.Add(bottom);

        var dialog = Dialogs.Create(root, Loc.T("Komentáře", "Comments"), panel, null,
            Loc.T("Zavřít", "Close"));
        await Dialogs.ShowQueued(dialog);
        // Runs only after the dialog has closed. It stops observation and releases the handle
        // before disposing the timeline it observed.
        handle.Cancel();
        handle.Dispose();
        timeline.Dispose();
    }

    /// <summary>
    /// Forwards each change batch from the timeline to the closure given at construction. Comments
    /// wraps that closure in a dispatcher enqueue.
    /// </summary>
    private sealed class CommentWatcher(Action<TimelineChange[]> apply) : TimelineListener
    {
        public void OnChanges(TimelineChange[] changes) => apply(changes);
    }

    // --- author -------------------------------------------------------------

    /// <summary>The author's profile. Returns a room only when asked to write.</summary>
    public static async Task<string?> Author(XamlRoot root, ZenlerioClient client,
        FeedItem post, List<FeedItem> theirs, bool own)
    {
        // Falls back to the raw sender id when there is no display name. The id is also shown
        // beneath the name either way.
        var ev = post.Event;
        var name = ev.SenderName ?? ev.SenderId;

        var avatar = new PersonPicture
        {
            Width = 72,
            Height = 72,
            DisplayName = name,
            HorizontalAlignment = HorizontalAlignment.Center,
        };
        // Loaded without awaiting. The picture shows initials from DisplayName until Fill sets the
        // image, and stays that way if loading returns null.
        if (ev.SenderAvatar is { } url) _ = Fill(avatar, client, url);

        var panel = new StackPanel { Spacing = 8, Width = 440 };
        panel.Children.Add(avatar);
        panel.Children.Add(new TextBlock
        {
            Text = name,
            FontSize = 20,
            FontWeight = Microsoft.UI.Text.FontWeights.SemiBold,
            HorizontalAlignment = HorizontalAlignment.Center,
            Foreground = Ink,
        });
        panel.Children.Add(new TextBlock
        {
            Text = ev.SenderId,
            FontSize = 12,
            HorizontalAlignment = HorizontalAlignment.Center,
            Foreground = Muted,
        });

        // The heading counts every post in theirs, while the list below shows at most the first
        // 20.
        panel.Children.Add(SecurityDialogs.Heading(
            Loc.T($"Příspěvky v Timeline: {theirs.Count}", $"Posts in the Timeline: {theirs.Count}")));
        var recent = new StackPanel { Spacing = 8 };
        foreach (var other in theirs.Take(20))
        {
            var row = new StackPanel { Spacing = 1 };
            row.Children.Add(new TextBlock
            {
                Text = $"{other.RoomName} · {Format.ListTime(other.Event.TimestampMs)}",
                FontSize = 11,
                Foreground = Muted,
            });
            row.Children.Add(new TextBlock
            {
                Text = Snippet(other.Event.Content),
                TextWrapping = TextWrapping.Wrap,
                MaxLines = 3,
                TextTrimming = TextTrimming.CharacterEllipsis,
                Foreground = Ink,
            });
            recent.Children.Add(row);
        }
        panel.Children.Add(new ScrollViewer { MaxHeight = 280, Content = recent });

        // Own posts get no primary button, so only another author's profile can return Primary and
        // lead to OpenDirectChat.
        var dialog = Dialogs.Create(root, Loc.T("Autor", "Author"), panel,
            own ? null : Loc.T("Napsat zprávu", "Send a message"),
            Loc.T("Zavřít", "Close"));
        // Closing returns null, and so does a ZenlerioException from OpenDirectChat. Otherwise the
        // id that OpenDirectChat returns for the sender is passed to the caller.
        if (await Dialogs.ShowQueued(dialog) != ContentDialogResult.Primary) return null;
        try
        {
            return await client.OpenDirectChat(ev.SenderId);
        }
        catch (ZenlerioException)
        {
            return null;
        }
    }

    // --- discover -----------------------------------------------------------

    /// <summary>Searches the server's public directory.</summary>
    public static async Task Discover(XamlRoot root, ZenlerioClient client, TimelineFeed feed)
    {
        var search = new TextBox { PlaceholderText = Loc.T("Hledat kanál", "Search channels") };
        var results = new StackPanel { Spacing = 8 };
        var more = new Button
        {
            Content = Loc.T("Načíst další", "Load more"),
            HorizontalAlignment = HorizontalAlignment.Center,
            Visibility = Visibility.Collapsed,
        };
        var status = new TextBlock { Foreground = Muted, TextWrapping = TextWrapping.Wrap };
        // Tags each search. A reply is applied only if no newer search started meanwhile. For
        // example, typing "ab" then "abc" leaves the "ab" reply holding 1 while generation is 2,
        // so it returns without touching the list.
        var generation = 0;

        var panel = new StackPanel { Spacing = 10, Width = 480 };
        panel.Children.Add(SecurityDialogs.Note(Loc.T(
            "Veřejné kanály na serveru. Sledování tě do kanálu připojí a jeho příspěvky se objeví v Timeline.",
            "Public channels on the server. Following joins the channel and its posts show up in the Timeline.")));
        panel.Children.Add(search);
        panel.Children.Add(status);
        panel.Children.Add(new ScrollViewer { MaxHeight = 340, Content = results });
        panel.Children.Add(more);

        var dialog = Dialogs.Create(root, Loc.T("Objevit kanály", "Discover channels"), panel,
            null, Loc.T("Zavřít", "Close"));
        // Pagination token from the last applied result. Null means there is no further page,
        // which hides the load-more button.
        string? next = null;

        async Task Search(bool append)
        {
            var mine = ++generation;
            status.Text = Loc.T("Hledám…", "Searching…");
            try
            {
                // Append passes the stored token to continue from the previous page. A fresh
                // search passes null and starts from the first page. Both read the current search
                // text.
                var found = await client.SearchChannels(search.Text.Trim(),
                    append ? next : null);
                if (mine != generation) return;
                next = found.Next;
                // A fresh search replaces the list, while load-more appends below the existing
                // rows.
                if (!append) results.Children.Clear();
                foreach (var channel in found.Channels)
                    results.Children.Add(ChannelRow(client, feed, channel));
                // The not-found message appears only when the list is still empty after this
                // result.
                status.Text = results.Children.Count == 0
                    ? Loc.T("Žádné kanály nenalezeny", "No channels found")
                    : "";
                more.Visibility = next != null ? Visibility.Visible : Visibility.Collapsed;
            }
            catch (ZenlerioException)
            {
                // Errors from superseded searches are dropped, so they cannot overwrite a newer
                // search's status.
                if (mine == generation)
                    status.Text = Loc.T("Kanály se nepodařilo načíst",
                        "Channels could not be loaded");
            }
        }

        // Single-shot 400 ms timer. Each keystroke stops and restarts it, so one search runs once
        // typing pauses for that long.
        var debounce = dialog.DispatcherQueue.CreateTimer();
        debounce.Interval = TimeSpan.FromMilliseconds(400);
        debounce.IsRepeating = false;
        debounce.Tick += async (_, _) => await Search(false);
        search.TextChanged += (_, _) =>
        {
            debounce.Stop();
            debounce.Start();
        };
        more.Click += async (_, _) => await Search(true);
        // The first search runs when the dialog opens, with the still-empty query.
        dialog.Opened += async (_, _) => await Search(false);

        await Dialogs.ShowQueued(dialog);
        generation++; // a search still in flight finds its reason to stop
    }

    /// <summary>The channels you have joined here, each followable on its own.</summary>
    public static async Task<bool> Channels(XamlRoot root, ZenlerioClient client,
        TimelineFeed feed, List<Room> chats)
    {
        // Set by any switch toggle, follow-all, unfollow-all or join inside the dialog. It is
        // returned so the caller knows the followed set may have changed.
        var changed = false;
        var list = new StackPanel { Spacing = 4 };
        var spaces = new StackPanel { Spacing = 6 };
        TextBlock spacesHeading = SecurityDialogs.Heading(Loc.T("Prostory", "Spaces"));
        spacesHeading.Visibility = Visibility.Collapsed;

        var panel = new StackPanel { Spacing = 10, Width = 480 };
        panel.Children.Add(SecurityDialogs.Note(Loc.T(
            "Příspěvek je běžná zpráva v místnosti, takže ho uvidí i lidé s Elementem nebo jiným klientem. Komentáře jsou odpovědi ve vlákně.",
            "A post is an ordinary message in the room, so people using Element or another client see it too. Comments are replies in a thread.")));
        panel.Children.Add(SecurityDialogs.Heading(Loc.T("Moje chaty", "My chats")));
        panel.Children.Add(list);
        panel.Children.Add(spacesHeading);
        panel.Children.Add(spaces);
        var dialog = Dialogs.Create(root,
            Loc.T("Kanály v Timeline", "Channels in the Timeline"),
            new ScrollViewer { MaxHeight = 460, Content = panel }, null,
            Loc.T("Hotovo", "Done"));

        void Changed() => changed = true;

        // Chats are listed by name, ignoring case under the current culture.
        foreach (var chat in chats.OrderBy(c => c.Name, StringComparer.CurrentCultureIgnoreCase))
            list.Children.Add(Switch(client, feed, chat.Id, chat.Name, chat.AvatarUrl,
                Changed));
        if (chats.Count == 0)
            list.Children.Add(new TextBlock
            {
                Text = Loc.T("Zatím nejsi v žádné skupině.", "You are not in any group yet."),
                Foreground = Muted,
            });

        // Spaces are fetched after the dialog opens. The heading stays hidden when there are none.
        // If the request throws a ZenlerioException, the section stays empty.
        dialog.Opened += async (_, _) =>
        {
            try
            {
                var joinedSpaces = await client.JoinedSpaces();
                spacesHeading.Visibility = joinedSpaces.Length > 0
                    ? Visibility.Visible : Visibility.Collapsed;
                foreach (var space in joinedSpaces)
                    spaces.Children.Add(SpaceExpander(client, feed, space, () => changed = true));
            }
            catch (ZenlerioException)
            {
            }
        };
        await Dialogs.ShowQueued(dialog);
        return changed;
    }

    private static FrameworkElement SpaceExpander(ZenlerioClient client, TimelineFeed feed,
        Channel space, Action markChanged)
    {
        var rooms = new StackPanel { Spacing = 4, Margin = new Thickness(0, 4, 0, 4) };
        // A space's rooms are fetched on the first expand only. Later expands show the list
        // already built, and only the buttons inside call Reload again.
        var loaded = false;

        var header = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 8 };
        header.Children.Add(new TextBlock
        {
            Text = space.Name,
            FontWeight = Microsoft.UI.Text.FontWeights.SemiBold,
            Foreground = Ink,
            VerticalAlignment = VerticalAlignment.Center,
        });
        header.Children.Add(new TextBlock
        {
            Text = Loc.T($"Místností: {space.Children}", $"Rooms: {space.Children}"),
            FontSize = 12,
            Foreground = Muted,
            VerticalAlignment = VerticalAlignment.Center,
        });

        var expander = new Expander { Header = header, Content = rooms };
        expander.HorizontalAlignment = HorizontalAlignment.Stretch;
        expander.HorizontalContentAlignment = HorizontalAlignment.Stretch;
        expander.Expanding += async (_, _) =>
        {
            if (loaded) return;
            loaded = true;
            await Reload();
        };

        // Rebuilds the room list from SpaceChildren each time: first the follow-all and
        // unfollow-all pair, then a switch for each joined room and a join button for each room
        // not joined. Each action awaits its client call, refreshes the feed's channels, calls
        // markChanged and reloads, so the rebuilt switches read the updated feed.Channels.
        async Task Reload()
        {
            rooms.Children.Clear();
            try
            {
                var children = await client.SpaceChildren(space.RoomId);

                var buttons = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 8 };
                var followAll = new Button { Content = Loc.T("Sledovat všechny", "Follow all") };
                var unfollowAll = new Button { Content = Loc.T("Přestat sledovat", "Unfollow all") };
                followAll.Click += async (_, _) =>
                {
                    // Safe drops a ZenlerioException, so the refresh and reload still run after a
                    // failed call.
                    await Safe(() => client.FollowSpace(space.RoomId, true));
                    await feed.RefreshChannels();
                    markChanged();
                    await Reload();
                };
                unfollowAll.Click += async (_, _) =>
                {
                    await Safe(() => client.FollowSpace(space.RoomId, false));
                    await feed.RefreshChannels();
                    markChanged();
                    await Reload();
                };
                buttons.Children.Add(followAll);
                buttons.Children.Add(unfollowAll);
                rooms.Children.Add(buttons);

                foreach (var child in children)
                {
                    if (child.Joined)
                    {
                        // The avatar goes through the trailing avatarUrl parameter. Switch prefers
                        // it over the null avatar argument.
                        rooms.Children.Add(Switch(client, feed, child.RoomId, child.Name,
                            null, markChanged, child.AvatarUrl));
                        continue;
                    }
                    var join = new Button { Content = Loc.T("Připojit", "Join") };
                    join.Click += async (_, _) =>
                    {
                        // Disabled at once so a second click cannot start another join. The reload
                        // then replaces the row.
                        join.IsEnabled = false;
                        await Safe(() => client.JoinChannel(child.RoomId, true));
                        await feed.RefreshChannels();
                        markChanged();
                        await Reload();
                    };
                    rooms.Children.Add(Line(client, child.Name, child.AvatarUrl, null, join));
                }
            }
            catch (ZenlerioException)
            {
                rooms.Children.Add(new TextBlock
                {
                    Text = Loc.T("Kanály se nepodařilo načíst", "Channels could not be loaded"),
                    Foreground = Muted,
                });
            }
        }

        return expander;
    }

    /// <summary>An avatar, a name and a switch: one channel among the ones you chat in.</summary>
    private static FrameworkElement Switch(ZenlerioClient client, TimelineFeed feed,
        string roomId, string name, string? avatar, Action markChanged,
        string? avatarUrl = null)
    {
        // Starts in the state the feed already holds for this room. Empty on/off labels and a zero
        // MinWidth keep the switch compact at the row's end.
        var toggle = new ToggleSwitch
        {
            OnContent = "",
            OffContent = "",
            MinWidth = 0,
            IsOn = feed.Channels.Contains(roomId),
        };
        toggle.Toggled += async (_, _) =>
        {
            // markChanged runs before SetChannel is awaited, so the dialog reports a change even
            // if the update does not succeed.
            markChanged();
            await feed.SetChannel(roomId, toggle.IsOn);
        };
        // avatarUrl takes precedence whenever both avatar values are given.
        return Line(client, name, avatarUrl ?? avatar, null, toggle);
    }

    /// <summary>A known-but-unjoined channel, with a join button.</summary>
    private static FrameworkElement ChannelRow(ZenlerioClient client, TimelineFeed feed,
        Channel channel)
    {
        // Joined channels show a disabled Following label. Spaces offer Join, and other rooms
        // offer Follow.
        var button = new Button
        {
            Content = channel.Joined ? Loc.T("Sleduješ", "Following")
                : channel.IsSpace ? Loc.T("Připojit", "Join")
                : Loc.T("Sledovat", "Follow"),
            IsEnabled = !channel.Joined,
        };
        button.Click += async (_, _) =>
        {
            button.IsEnabled = false;
            try
            {
                // The second argument is true for rooms and false for spaces. The feed's channel
                // list is refreshed only after joining a room.
                await client.JoinChannel(channel.RoomId, !channel.IsSpace);
                if (!channel.IsSpace) await feed.RefreshChannels();
                button.Content = Loc.T("Sleduješ", "Following");
            }
            catch (ZenlerioException)
            {
                // On a ZenlerioException the button is re-enabled with a retry label. After
                // success it stays disabled.
                button.IsEnabled = true;
                button.Content = Loc.T("Zkusit znovu", "Try again");
            }
        };
        // For example, a space with 3 children reads "Space · rooms: 3". A non-blank topic is
        // appended after another separator.
        var detail = channel.IsSpace
            ? Loc.T($"Prostor · místností: {channel.Children}",
                $"Space · rooms: {channel.Children}")
            : Loc.T($"Členů: {channel.Members}", $"Members: {channel.Members}");
        if (!string.IsNullOrWhiteSpace(channel.Topic)) detail += " · " + channel.Topic;
        return Line(client, channel.Name, channel.AvatarUrl, detail, button);
    }

    /// <summary>An avatar, a name and something at the end of the row.</summary>
    private static FrameworkElement Line(ZenlerioClient client, string name, string? avatar,
        string? detail, FrameworkElement action)
    {
        // Three columns: the 34-pixel avatar at its natural width, the name and optional detail
        // filling the remaining width with ellipsis trimming, and the action at its natural size
        // in the last column.
        var row = new Grid { ColumnSpacing = 10 };
        row.MinHeight = 44;
        row.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        row.ColumnDefinitions.Add(new ColumnDefinition
        { Width = new GridLength(1, GridUnitType.Star) });
        row.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

        var picture = new PersonPicture { Width = 34, Height = 34, DisplayName = name };
        if (avatar is { } url) _ = Fill(picture, client, url);
        row.Children.Add(picture);

        var texts = new StackPanel { VerticalAlignment = VerticalAlignment.Center };
        texts.Children.Add(new TextBlock
        {
            Text = name,
            TextTrimming = TextTrimming.CharacterEllipsis,
            Foreground = Ink,
        });
        if (detail != null)
            texts.Children.Add(new TextBlock
            {
                Text = detail,
                FontSize = 12,
                TextTrimming = TextTrimming.CharacterEllipsis,
                Foreground = Muted,
            });
        Grid.SetColumn(texts, 1);
        row.Children.Add(texts);

        action.VerticalAlignment = VerticalAlignment.Center;
        Grid.SetColumn(action, 2);
        row.Children.Add(action);
        return row;
    }

    /// <summary>
    /// Builds one comment line: a top-aligned avatar, then a header with the sender and time, then
    /// the message text. The text is selectable so it can be copied.
    /// </summary>
    private static FrameworkElement CommentLine(ZenlerioClient client, TimelineEvent ev)
    {
        var grid = new Grid { ColumnSpacing = 10 };
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        grid.ColumnDefinitions.Add(new ColumnDefinition
        { Width = new GridLength(1, GridUnitType.Star) });

        var name = ev.SenderName ?? ev.SenderId;
        var avatar = new PersonPicture
        {
            Width = 30,
            Height = 30,
            DisplayName = name,
            VerticalAlignment = VerticalAlignment.Top,
        };
        if (ev.SenderAvatar is { } url) _ = Fill(avatar, client, url);
        grid.Children.Add(avatar);

        var body = new StackPanel { Spacing = 1 };
        var head = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 8 };
        head.Children.Add(new TextBlock
        {
            Text = name,
            FontWeight = Microsoft.UI.Text.FontWeights.SemiBold,
            FontSize = 13,
            Foreground = Ink,
        });
        head.Children.Add(new TextBlock
        {
            Text = Format.ListTime(ev.TimestampMs),
            FontSize = 12,
            Foreground = Muted,
            VerticalAlignment = VerticalAlignment.Center,
        });
        body.Children.Add(head);
        body.Children.Add(new TextBlock
        {
            Text = Snippet(ev.Content),
            TextWrapping = TextWrapping.Wrap,
            IsTextSelectionEnabled = true,
            Foreground = Ink,
        });

        Grid.SetColumn(body, 1);
        grid.Children.Add(body);
        return grid;
    }

    /// <summary>
    /// Uses RowView.Plain's text when it is not null. Otherwise media, file and redacted events get
    /// a short label. For example, a file shows its own name, and any other kind reads Attachment.
    /// </summary>
    private static string Snippet(TimelineContent content)
    {
        return RowView.Plain(content) ?? content switch
        {
            TimelineContent.Image => Loc.T("Fotka", "Photo"),
            TimelineContent.Video => Loc.T("Video", "Video"),
            TimelineContent.Audio => Loc.T("Zvuk", "Audio"),
            TimelineContent.File f => f.Name,
            TimelineContent.Redacted => Loc.T("Smazáno", "Deleted"),
            _ => Loc.T("Příloha", "Attachment"),
        };
    }

    /// <summary>
    /// Callers do not await this, so the row is returned before the image arrives. A null image
    /// leaves the initials in place.
    /// </summary>
    private static async Task Fill(PersonPicture picture, ZenlerioClient client, string source)
    {
        var image = await Avatars.Load(client, source);
        if (image != null) picture.ProfilePicture = image;
    }

    /// <summary>
    /// Requests one page of earlier history. A ZenlerioException is dropped, so the dialog still
    /// works with whatever has loaded.
    /// </summary>
    private static async Task SafePaginate(RoomTimeline timeline)
    {
        try { await timeline.PaginateBackwards(); }
        catch (ZenlerioException) { }
    }

    /// <summary>
    /// Awaits the action and discards a ZenlerioException, so the caller's follow-up steps still
    /// run.
    /// </summary>
    private static async Task Safe(Func<Task> action)
    {
        try { await action(); } catch (ZenlerioException) { }
    }

    /// <summary>
    /// Overload for actions whose task yields a uint. The value is discarded, and exceptions are
    /// handled the same way.
    /// </summary>
    private static async Task Safe(Func<Task<uint>> action)
    {
        try { await action(); } catch (ZenlerioException) { }
    }

    /// <summary>
    /// Reads the live key state on the current thread. The comment input uses it to tell Enter from
    /// Shift+Enter.
    /// </summary>
    private static bool Held(VirtualKey key) =>
        InputKeyboardSource.GetKeyStateForCurrentThread(key)
            .HasFlag(CoreVirtualKeyStates.Down);

    /// <summary>Applies one diff to a local list.</summary>
    internal static void Apply(List<TimelineItem> items, TimelineChange change)
    {
        // Mirrors one diff onto items. Index-based cases bounds-check with an unsigned compare and
        // ignore out-of-range diffs instead of throwing. For example, with 5 items, Insert at 5
        // appends and Insert at 6 is ignored, while Set and Remove need an index below 5.
        switch (change)
        {
            case TimelineChange.Reset r:
                items.Clear();
                items.AddRange(r.Items);
                break;
            case TimelineChange.Append a: items.AddRange(a.Items); break;
            case TimelineChange.Clear: items.Clear(); break;
            case TimelineChange.PushFront p: items.Insert(0, p.Item); break;
            case TimelineChange.PushBack p: items.Add(p.Item); break;
            // Pops on an empty list are ignored.
            case TimelineChange.PopFront: if (items.Count > 0) items.RemoveAt(0); break;
            case TimelineChange.PopBack:
                if (items.Count > 0) items.RemoveAt(items.Count - 1);
                break;
            case TimelineChange.Insert i:
                if ((uint)i.Index <= (uint)items.Count) items.Insert((int)i.Index, i.Item);
                break;
            case TimelineChange.Set s:
                if ((uint)s.Index < (uint)items.Count) items[(int)s.Index] = s.Item;
                break;
            case TimelineChange.Remove r:
                if ((uint)r.Index < (uint)items.Count) items.RemoveAt((int)r.Index);
                break;
            case TimelineChange.Truncate t:
                while (items.Count > (long)t.Length) items.RemoveAt(items.Count - 1);
                break;
        }
    }
}
