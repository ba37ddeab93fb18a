using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using uniffi.zenlerio_ffi;
using Windows.Foundation;

namespace SyreVik;

// The media of the open chat - every image and video, shown in a grid. It uses the Zenlerio
// library's own media timeline, paged as the grid scrolls, so the newest media is the
// first on screen.

public sealed partial class GalleryPanel : UserControl
{
  ZenlerioClient client;
  RoomTimeline timeline;
  TaskHandle task;
  ScrollViewer scroller;
  readonly ObservableCollection<GalleryItem> shown = new();
  readonly Dictionary<string, GalleryItem> known = new();
  readonly List<TimelineItem> all = new();
  int generation;
  bool reachedStart;
  bool paginating;

  public GalleryPanel()
  {
    InitializeComponent();
    Title.Text = Loc.T("Fotky a videa", "Photos and videos");
    EmptyText.Text = Loc.T(
      "V tomto chatu zatím nejsou žádná média.",
      "There is no media in this chat yet.");
    Tiles.ItemsSource = shown;
  }

  internal event Action CloseRequested;

  internal async Task Open(ZenlerioClient owner, string roomId)
  {
    Close();
    // Each Open or Close bumps the generation; any await that finds it changed belongs to a
    // superseded chat and must stop touching the panel.
    int mine = ++generation;
    client = owner;
    Busy.Visibility = Visibility.Visible;
    EmptyText.Visibility = Visibility.Collapsed;
    // The panel is shown by now, so the grid's template, and the scroller in it, can be built.
    Tiles.ApplyTemplate();
    OnTilesLoaded(Tiles, new RoutedEventArgs());
    try
    {
      RoomTimeline opened = await owner.RoomMedia(roomId);
      // The chat changed while the timeline was opening, so this timeline is discarded instead of
      // replacing the current one.
      if (mine != generation)
      {
        opened.Dispose();
        return;
      }
      timeline = opened;
      task = opened.Observe(new Watcher(this, mine));
      // Load a first screenful of history, then let scrolling fetch more.
      for (int attempt = 0; attempt < 6 && shown.Count < 40 && !reachedStart; attempt++)
      {
        reachedStart = await opened.PaginateBackwards();
        if (mine != generation) return;
      }
    }
    catch (ZenlerioException) { }
    if (mine == generation)
    {
      Busy.Visibility = Visibility.Collapsed;
      EmptyText.Visibility = shown.Count == 0 ? Visibility.Visible : Visibility.Collapsed;
    }
  }

  // Stops watching and drops everything.
  internal void Close()
  {
    // Bumping first makes batches already queued by the old Watcher fail their generation check in
    // Apply.
    ++generation;
    task?.Cancel();
    task = null;
    timeline?.Dispose();
    timeline = null;
    all.Clear();
    known.Clear();
    shown.Clear();
    reachedStart = false;
    paginating = false;
  }

  void OnBack(object sender, RoutedEventArgs e) => CloseRequested?.Invoke();

  void OnTilesLoaded(object sender, RoutedEventArgs e)
  {
    // The grid's scroller is built only once the grid is shown; it is subscribed to once.
    if (scroller != null) return;
    scroller = Descendant(Tiles);
    if (scroller != null) scroller.ViewChanged += OnViewChanged;
  }

  static ScrollViewer Descendant(DependencyObject root)
  {
    for (int i = 0; i < VisualTreeHelper.GetChildrenCount(root); i++)
    {
      DependencyObject child = VisualTreeHelper.GetChild(root, i);
      if (child is ScrollViewer scroll) return scroll;
      ScrollViewer nested = Descendant(child);
      if (nested != null) return nested;
    }
    return null;
  }

  // Near the end of what is loaded, older media is fetched - the grid grows as it is scrolled.
  async void OnViewChanged(object sender, ScrollViewerViewChangedEventArgs e)
  {
    if (scroller == null || reachedStart || paginating || timeline == null) return;
    // Fetches only within 300 pixels of the bottom, where the oldest loaded media sits since the
    // grid runs newest first.
    if (scroller.VerticalOffset < scroller.ScrollableHeight - 300) return;
    // The timeline is captured so a Close during the await does not redirect the request, and the
    // result of a timeline that has since been replaced leaves the new one's state alone.
    RoomTimeline encountered = timeline;
    // Guards against overlapping fetches, since ViewChanged fires many times during one scroll.
    paginating = true;
    try { bool done = await encountered.PaginateBackwards(); if (timeline == encountered) reachedStart = done; }
    catch (ZenlerioException) { }
    if (timeline == encountered) paginating = false;
  }

  async void OnItemClick(object sender, ItemClickEventArgs e)
  {
    if (e.ClickedItem is not GalleryItem item || client == null) return;
    if (item.IsVideo)
    {
      await MediaViews.Player.Show(XamlRoot, client, item.Source, item.Name);
    } else
    {
      await MediaViews.Viewer.Show(XamlRoot, client, item.Source, item.Name);
    }
  }

  // Merges one batch of timeline changes into the full media list.
  void Apply(int mine, TimelineChange[] changes)
  {
    // Drops batches that were queued for a timeline since closed or replaced.
    if (mine != generation) return;
    foreach (TimelineChange change in changes)
    {
      switch (change)
      {
        case TimelineChange.Reset reset: all.Clear(); all.AddRange(reset.Items); break;
        case TimelineChange.Append append: all.AddRange(append.Items); break;
        case TimelineChange.Clear: all.Clear(); break;
        case TimelineChange.PushFront front: all.Insert(0, front.Item); break;
        case TimelineChange.PushBack back: all.Add(back.Item); break;
        case TimelineChange.PopFront:
          if (all.Count > 0) all.RemoveAt(0);
          break;
        case TimelineChange.PopBack:
          if (all.Count > 0) all.RemoveAt(all.Count - 1);
          break;
        case TimelineChange.Insert insert:
          // Insert accepts an index equal to the count, which appends; out-of-range indices are
          // skipped rather than thrown.
          if (insert.Index <= (uint)all.Count) all.Insert((int)insert.Index, insert.Item);
          break;
        case TimelineChange.Set set:
          if (set.Index < (uint)all.Count) all[(int)set.Index] = set.Item;
          break;
        case TimelineChange.Remove remove:
          if (remove.Index < (uint)all.Count) all.RemoveAt((int)remove.Index);
          break;
        case TimelineChange.Truncate truncate:
          // Truncate keeps the first Length items; a Length at or above the count changes nothing.
          if (all.Count > truncate.Length) all.RemoveRange((int)truncate.Length, all.Count - (int)truncate.Length);
          break;
      }
    }
    Rebuild();
  }

  // Newest media first.
  void Rebuild()
  {
    var list = new List<GalleryItem>();
    // The timeline runs oldest to newest, so walking it backwards yields newest first.
    for (int i = all.Count - 1; i >= 0; i--)
    {
      if (all[i].Kind is not TimelineItemKind.Event found) continue;
      TimelineEvent ev = found.EventValue;
      GalleryItem item = null;
      switch (ev.Content)
      {
        case TimelineContent.Image image:
          item = Item(ev.ItemKey, image.Source, image.Name, false, image.Source);
          break;
        case TimelineContent.Video video:
          item = Item(ev.ItemKey, video.Source, video.Name, true, video.Thumbnail);
          break;
      }
      if (item != null) list.Add(item);
    }
    // Resetting the collection makes the grid redraw every tile, so it happens only when the order
    // or membership actually changed.
    if (!shown.SequenceEqual(list))
    {
      shown.Clear();
      foreach (GalleryItem item in list) shown.Add(item);
    }
    Busy.Visibility = Visibility.Collapsed;
    EmptyText.Visibility = shown.Count == 0 ? Visibility.Visible : Visibility.Collapsed;
  }

  // Keeps one GalleryItem per media event, so thumbnails survive list rebuilds.
  GalleryItem Item(string id, string source, string name, bool video, string thumbSource)
  {
      // Returning the cached item keeps the reference equality SequenceEqual relies on and avoids
      // refetching the thumbnail.
      if (known.TryGetValue(id, out GalleryItem existing)) return existing;
      var item = new GalleryItem(
        id,
        source,
        name,
        video
      ) { ThumbSource = thumbSource };
      known[id] = item;
      if (thumbSource != null && client != null)
        LoadThumb(item, client, thumbSource);
      return item;
  }

  static async Task LoadThumb(GalleryItem item, ZenlerioClient client, string source)
  {
    ImageSource thumb = await Media.Thumbnail(client, source, 280u, 280u);
    item.SetThumb(thumb);
  }

  // One dispatcher call carries a whole batch of changes.
  sealed class Watcher(GalleryPanel panel, int mine) : TimelineListener
  {
    public void OnChanges(TimelineChange[] changes) =>
      panel.DispatcherQueue.TryEnqueue(() => panel.Apply(mine, changes));
  }
}
