/*
 * Shows a live, merged list of posts from a TimelineFeed and routes user actions (react, comments,
 * author, edit, share, delete, compose, channel choice) to that feed or to dialogs. Open binds a
 * feed to a client and subscribes to its Posts, StateChanged and Problem events. Shutdown
 * unsubscribes and closes the feed, and Open calls it before switching clients. OnPosts merges
 * each snapshot into the observable rows, and Refresh derives the busy, empty and failure visuals
 * from ready plus the feed's flags. Scrolling near the bottom asks the feed for older posts, and
 * Notify shows a banner that hides itself.
 */
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using System.Collections.ObjectModel;
using uniffi.zenlerio_ffi;
using Windows.Foundation;

namespace SyreVik;

/// <summary>
/// The Timeline sidebar entry's pane: the merged posts of the Timeline's channels,
/// newest first.
/// </summary>
public sealed partial class TimelinePane : UserControl
{
    /// <summary>Open a room in the main room view.</summary>
    public event Action<string>? OpenRoom;

    /// <summary>
    /// Bound as the ItemsSource of Posts and changed in place by OnPosts, so the list sees
    /// individual moves and inserts instead of a full reset.
    /// </summary>
    private readonly ObservableCollection<PostRow> rows = [];
    private readonly DispatcherQueueTimer toastTimer;
    /// <summary>
    /// Set together with feed by Open and cleared together by Shutdown; most actions return early
    /// while either is null.
    /// </summary>
    private ZenlerioClient? client;
    private TimelineFeed? feed;
    /// <summary>
    /// Replaced by Open and called again on each use, so the Share, Compose and Channels dialogs
    /// list the rooms as they are at that moment.
    /// </summary>
    private Func<IEnumerable<Room>> rooms = () => Array.Empty<Room>();
    private ScrollViewer? scroller;
    private string ownId = "";
    /// <summary>
    /// Last snapshot passed to OnPosts; OpenAuthor filters it by sender.
    /// </summary>
    private FeedItem[] latest = Array.Empty<FeedItem>();
    /// <summary>
    /// ready means a first load finished; starting is true only while feed.Start runs and blocks
    /// LoadOlder in OnViewChanged.
    /// </summary>
    private bool ready, starting;

    public TimelinePane()
    {
        InitializeComponent();
        Posts.ItemsSource = rows;
        AlphaText.Text = Loc.T("Alfa", "Alpha");
        ComposeText.Text = Loc.T("Co je nového?", "What's new?");
        ToolTipService.SetToolTip(DiscoverButton, Loc.T("Objevit kanály", "Discover channels"));
        ToolTipService.SetToolTip(ChannelsButton, Loc.T("Vybrat kanály", "Choose channels"));
        // One-shot four-second timer; Notify restarts it, so each new message stays visible for
        // the full interval.
        toastTimer = DispatcherQueue.CreateTimer();
        toastTimer.Interval = TimeSpan.FromSeconds(4);
        toastTimer.IsRepeating = false;
        toastTimer.Tick += (_, _) =>
        {
            toastTimer.Stop();
            Toast.Visibility = Visibility.Collapsed;
        };
    }

    internal ZenlerioClient? Client => client;

    internal async Task Open(ZenlerioClient owner, string id, string name, ImageSource? picture,
        Func<IEnumerable<Room>> allRooms)
    {
        // Profile fields and the room provider are refreshed on every call, even when the feed is
        // kept.
        rooms = allRooms;
        ownId = id;
        OwnPicture.DisplayName = name;
        OwnPicture.ProfilePicture = picture;
        // The same client with a live feed keeps the existing feed and its loaded posts; only a
        // different client rebuilds.
        if (ReferenceEquals(client, owner) && feed is not null)
            return;
        Shutdown();
        client = owner;
        feed = new TimelineFeed(owner, DispatcherQueue);
        feed.Posts += OnPosts;
        feed.StateChanged += Refresh;
        feed.Problem += Notify;
        // ready is cleared before the first Refresh so the Busy ring shows while Start is awaited.
        ready = false;
        Refresh();
        starting = true;
        await feed.Start();
        starting = false;
        ready = true;
        Refresh();
    }

    /// <summary>
    /// Only hides the banner; the feed keeps running and its subscriptions stay in place.
    /// </summary>
    internal void Close() => Toast.Visibility = Visibility.Collapsed;

    /// <summary>Log-out teardown.</summary>
    internal void Shutdown()
    {
        if (feed is not null)
        {
            feed.Posts -= OnPosts;
            feed.StateChanged -= Refresh;
            feed.Problem -= Notify;
            feed.Close();
        }
        feed = null;
        client = null;
        latest = [];
        rows.Clear();
        ready = false;
    }

    internal async Task React(FeedItem post, string key)
    {
        if (feed is not null)
            await feed.React(post, key);
    }

    internal async Task OpenComments(FeedItem post)
    {
        if (feed is null || client is null) return;
        await TimelineDialogs.Comments(XamlRoot, client, feed, post);
    }

    internal async Task OpenAuthor(FeedItem post)
    {
        if (client is null) return;
        // Only posts from the same sender in the currently loaded snapshot are passed to the
        // author dialog.
        var posts = latest.Where(p => p.Event.SenderId == post.Event.SenderId).ToList();
        var opened = await TimelineDialogs.Author(XamlRoot, client, post, posts, post.Event.IsOwn);
        // The dialog returns a room id when the user chose to open one, which is forwarded through
        // OpenRoom.
        if (opened is not null)
            OpenRoom?.Invoke(opened);
    }

    internal async Task Edit(FeedItem post, string text)
    {
        if (feed is null) return;
        var box = new TextBox { Text = text, AcceptsReturn = true, TextWrapping = TextWrapping.Wrap, MinHeight = 110, MaxHeight = 260, Width = 460 };
        var dialog = Dialogs.Create(XamlRoot, Loc.T("Upravit příspěvek", "Edit post"), box, Loc.T("Uložit", "Save"));
        if (await Dialogs.ShowQueued(dialog) == ContentDialogResult.Primary)
            await feed.Edit(post, box.Text.Trim());
    }

    internal async Task Share(FeedItem post)
    {
        if (feed is null) return;
        // Captured once so the ListView index and the targets index match when the selection is
        // mapped back to a room id.
        var targets = rooms().Where(r => !r.IsInvite).ToList();
        var list = new ListView { SelectionMode = ListViewSelectionMode.Single, MaxHeight = 360, ItemsSource = targets.Select(r => r.Name).ToList() };
        var dialog = Dialogs.Create(XamlRoot, Loc.T("Sdílet do…", "Share to…"), list, Loc.T("Sdílet", "Share"));
        // The primary button stays disabled until a row is selected, and the result check below
        // also requires a selection.
        dialog.IsPrimaryButtonEnabled = false;
        list.SelectionChanged += (_, _) => dialog.IsPrimaryButtonEnabled = list.SelectedIndex >= 0;
        if (await Dialogs.ShowQueued(dialog) == ContentDialogResult.Primary && list.SelectedIndex >= 0)
        {
            await feed.Share(post, targets[list.SelectedIndex].Id);
            // Shown only after the awaited Share call completes.
            Notify(Loc.T("Příspěvek je sdílený.", "Post shared."));
        }
    }

    internal async Task Delete(FeedItem post)
    {
        if (feed is null) return;
        var dialog = Dialogs.Create(XamlRoot, Loc.T("Smazat příspěvek?", "Delete this post?"), SecurityDialogs.Note(Loc.T("Příspěvek zmizí všem.", "The post disappears for everyone.")), Loc.T("Smazat", "Delete"));
        if (await Dialogs.ShowQueued(dialog) == ContentDialogResult.Primary)
            await feed.Delete(post);
    }

    // Live posts diff into the list by identity: unchanged rows are not rebuilt, so
    // scroll position survives each update untouched.
    private void OnPosts(FeedItem[] next)
    {
        // Existing rows are indexed by Key; a post whose key matches reuses its row and updates it
        // in place, and other posts get new rows.
        latest = next;
        var existing = rows.ToDictionary(r => r.Key);
        var fresh = new List<PostRow>(next.Length);
        foreach (var post in next)
        {
            // The room id is part of the key, so the same item key in two rooms gives two rows,
            // for example "r1|x" and "r2|x".
            var key = post.RoomId + "|" + post.Event.ItemKey;
            if (existing.TryGetValue(key, out var row))
                row.Update(post);
            else
                row = new PostRow(post, this);
            fresh.Add(row);
        }
        var keep = fresh.ToHashSet();
        // Runs backwards so RemoveAt does not shift indices that are still to be checked.
        for (var i = rows.Count - 1; i >= 0; i--)
            if (!keep.Contains(rows[i])) rows.RemoveAt(i);
        // After removal, rows holds only rows from fresh, so each position is already correct,
        // filled by moving a later row, or filled by an insert. Example: rows [A,B,C], fresh
        // [C,A,D]: B removed gives [A,C]; C moves to give [C,A]; A matches; D is inserted to give
        // [C,A,D].
        for (var i = 0; i < fresh.Count; i++)
        {
            if (i < rows.Count && ReferenceEquals(rows[i], fresh[i])) continue;
            var current = rows.IndexOf(fresh[i]);
            if (current >= 0) rows.Move(current, i);
            else rows.Insert(i, fresh[i]);
        }
        // Any delivered snapshot, even an empty one, ends the loading state.
        ready = true;
        Refresh();
    }

    private void Refresh()
    {
        if (feed is null) return;
        MoreRing.Visibility = Visibility.Collapsed;
        // Busy shows only while not ready and not failed; failure takes over the empty-state area
        // instead.
        Busy.Visibility = ready || feed.Failed ? Visibility.Collapsed : Visibility.Visible;
        Busy.IsActive = Busy.Visibility == Visibility.Visible;
        ComposeCard.IsEnabled = !feed.Publishing;
        var showEmpty = ready && rows.Count == 0;
        EmptyState.Visibility = showEmpty || feed.Failed ? Visibility.Visible : Visibility.Collapsed;
        // Failure takes priority over the empty messages and offers a retry through EmptyAction.
        if (feed.Failed)
        {
            EmptyTitle.Text = Loc.T("Timeline se nepodařilo načíst", "The Timeline could not be loaded");
            EmptyBody.Text = Loc.T("Zkontroluj připojení a zkus to znovu.", "Check your connection and try again.");
            EmptyAction.Content = Loc.T("Zkusit znovu", "Try again");
            EmptyAction.Visibility = Visibility.Visible;
        }
        else if (showEmpty && feed.Channels.Count == 0)
        {
            EmptyTitle.Text = Loc.T("Timeline je zatím prázdná", "The Timeline is empty");
            EmptyBody.Text = Loc.T("Vyber chaty a prostory, jejichž příspěvky tu chceš vidět.", "Choose the chats and spaces whose posts you want to see here.");
            EmptyAction.Content = Loc.T("Vybrat kanály", "Choose channels");
            EmptyAction.Visibility = Visibility.Visible;
        }
        else if (showEmpty)
        {
            EmptyTitle.Text = Loc.T("Zatím tu nejsou žádné příspěvky", "No posts yet");
            EmptyBody.Text = Loc.T("Napiš první příspěvek nebo vyber další kanály.", "Write the first post or choose more channels.");
            EmptyAction.Visibility = Visibility.Collapsed;
        }
    }

    /// <summary>Non-blocking banner, self-hiding (dialogs are modal; this is not).</summary>
    private void Notify(string text) =>
        DispatcherQueue.TryEnqueue(() =>
        {
            ToastText.Text = text;
            Toast.Visibility = Visibility.Visible;
            toastTimer.Stop();
            toastTimer.Start();
        });

    private void OnListLoaded(object sender, RoutedEventArgs e)
    {
        // The ScrollViewer is found once, on first load; removing then adding the handler keeps
        // repeated Loaded events from subscribing twice.
        scroller ??= Descendant<ScrollViewer>(Posts);
        if (scroller is not null)
        {
            scroller.ViewChanged -= OnViewChanged;
            scroller.ViewChanged += OnViewChanged;
        }
    }

    private async void OnViewChanged(object? sender, ScrollViewerViewChangedEventArgs e)
    {
        // Skipped during the initial Start and when the content does not scroll.
        if (scroller is null || feed is null || starting || scroller.ScrollableHeight <= 0) return;
        // Triggers within 700 pixels of the end; with ScrollableHeight 5000, any offset of 4300 or
        // more loads older posts.
        if (scroller.VerticalOffset >= scroller.ScrollableHeight - 700)
        {
            MoreRing.Visibility = Visibility.Visible;
            MoreRing.IsActive = true;
            await feed.LoadOlder();
            MoreRing.IsActive = false;
            MoreRing.Visibility = Visibility.Collapsed;
        }
    }

    /// <summary>
    /// Depth-first search that returns the first match in child order, checking each child before
    /// its own descendants, or null if none is found.
    /// </summary>
    internal static T? Descendant<T>(DependencyObject root) where T : DependencyObject
    {
        for (var i = 0; i < Microsoft.UI.Xaml.Media.VisualTreeHelper.GetChildrenCount(root); i++)
        {
            var child = Microsoft.UI.Xaml.Media.VisualTreeHelper.GetChild(root, i);
            if (child is T hit) return hit;
            if (Descendant<T>(child) is { } deeper) return deeper;
        }
        return null;
    }

    private async void OnCompose(object sender, RoutedEventArgs e)
    {
        if (feed is null) return;
        // Invites are left out, and names are looked up by room id.
        var names = rooms().Where(r => !r.IsInvite).ToDictionary(r => r.Id, r => r.Name);
        // Only chosen channels that match a listed room are offered, sorted by name.
        var chosen = feed.Channels.Where(names.ContainsKey).Select(id => (id, name: names[id])).OrderBy(t => t.name).ToList();
        // With no usable channel, the user is told why and the channel chooser opens instead.
        if (chosen.Count == 0)
        {
            Notify(Loc.T("Nejdřív vyber kanály, do kterých chceš psát.", "First choose the channels you want to post in."));
            OnChannels(sender, e);
            return;
        }
        await TimelineDialogs.Publish(XamlRoot, feed, chosen);
    }

    private async void OnDiscover(object sender, RoutedEventArgs e)
    {
        if (client is null || feed is null) return;
        await TimelineDialogs.Discover(XamlRoot, client, feed);
        // Discovery can change the channel set, so channels are refreshed before the feed reloads.
        await feed.RefreshChannels();
        await feed.Reload(false);
    }

    private async void OnChannels(object sender, RoutedEventArgs e)
    {
        if (client is null || feed is null) return;
        // Direct chats and invites are not offered as channels.
        var changed = await TimelineDialogs.Channels(XamlRoot, client, feed, rooms().Where(r => !r.IsInvite && !r.IsDirect).ToList());
        if (changed)
        {
            // The spinner shows during the full reload and ready returns once it is done.
            ready = false;
            Refresh();
            await feed.Reload(true);
            ready = true;
            Refresh();
        }
    }

    private async void OnEmptyAction(object sender, RoutedEventArgs e)
    {
        if (feed is null) return;
        // A failed feed retries a full reload; otherwise the empty-state button opens the channel
        // chooser.
        if (feed.Failed)
        {
            ready = false;
            Refresh();
            await feed.Reload(true);
            ready = true;
            Refresh();
            return;
        }
        OnChannels(sender, e);
    }
}
