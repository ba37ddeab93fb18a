/*
 * Shows the live locations that other people share with the user, both as a list and as map
 * markers, and reports how many chats the user shares in. Open connects three sources: the shared
 * live-model change event, a 30-second timer, and a native watcher whose updates pass through
 * Apply. Each of them ends in Rebuild, which drops expired entries, reuses or creates rows, and
 * adds or removes markers. A generation counter, raised by both Open and Close, lets late async
 * work and callbacks from an earlier session see that they are stale and stop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace SyreVik;

public sealed partial class MapPane : UserControl
{
    private DispatcherQueueTimer clock;
    private uniffi.zenlerio_ffi.TaskHandle watch;
    private uniffi.zenlerio_ffi.ZenlerioClient client;
    private readonly System.Collections.ObjectModel.ObservableCollection<PersonRow> rows = [];
    private readonly Dictionary<string, string> markerAvatars = [];
    private readonly HashSet<string> markers = [];
    private uniffi.zenlerio_ffi.LivePerson[] latest = Array.Empty<uniffi.zenlerio_ffi.LivePerson>();
    /// <summary>
    /// Open and the Watcher each capture the value current at their start, and any later Open or
    /// Close changes it.
    /// </summary>
    private int generation;

    public MapPane()
    {
        InitializeComponent();
        Title.Text = Loc.T("Mapa", "Map");
        StopAll.Content = Loc.T("Zastavit", "Stop");
        People.ItemsSource = rows;
        Summary.Text = Loc.T("Teď s tebou nikdo nesdílí polohu", "Nobody is sharing a location with you right now");
    }

    internal async System.Threading.Tasks.Task Open(uniffi.zenlerio_ffi.ZenlerioClient owner)
    {
        // Closing first keeps a second Open from subscribing Rebuild twice or leaving the previous
        // timer and watch running.
        Close();
        var mine = ++generation;
        client = owner;
        App.Model.Live.Changed += Rebuild;
        clock = DispatcherQueue.CreateTimer();
        clock.Interval = TimeSpan.FromSeconds(30);
        // Ticks rebuild without new data, so a share whose end time passes leaves the list and the
        // map within about 30 seconds.
        clock.Tick += (_, _) => Rebuild();
        clock.Start();
        try
        {
            await Map.Start(17.3, 49.4, 6, true);
            await Map.Ready;
        }
        catch (Exception e) when (e is System.Runtime.InteropServices.COMException or InvalidOperationException or System.IO.FileNotFoundException) { return; }
        // A Close or a newer Open during the awaits has raised the generation, so no watcher is
        // attached for this session.
        if (mine != generation) return;
        try { watch = owner.ObserveLiveLocations(new Watcher(this, mine)); }
        catch (uniffi.zenlerio_ffi.ZenlerioException) { }
    }

    internal void Close()
    {
        ++generation;
        App.Model.Live.Changed -= Rebuild;
        clock?.Stop();
        clock = null;
        watch?.Cancel();
        watch = null;
        rows.Clear();
        markers.Clear();
        latest = Array.Empty<uniffi.zenlerio_ffi.LivePerson>();
    }

    /// <summary>
    /// Runs on the UI thread after the Watcher has queued it.
    /// </summary>
    private void Apply(int mine, uniffi.zenlerio_ffi.LivePerson[] people)
    {
        // Updates from a watcher belonging to an earlier session carry an old number and are
        // dropped here.
        if (mine != generation) return;
        latest = people;
        Rebuild();
    }

    private void Rebuild()
    {
        var now = (ulong)DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        // EndsMs is compared in Unix milliseconds, and an entry whose end equals now already
        // counts as expired.
        var live = latest.Where(p => p.EndsMs > now).ToList();
        var someone = live.Where(p => !p.IsOwn).ToList();
        var mine = live.Where(p => p.IsOwn).ToList();
        // The Czech text uses one plural form for 2 to 4 people and another for 5 or more, for
        // example 3 gives "lidé" and 7 gives "lidí".
        Summary.Text = someone.Count switch
        {
            0 => Loc.T("Teď s tebou nikdo nesdílí polohu", "Nobody is sharing a location with you right now"),
            1 => Loc.T("1 člověk s tebou sdílí polohu", "1 person is sharing a location with you"),
            var n when n <= 4 => Loc.T($"{n} lidé s tebou sdílí polohu", $"{n} people are sharing a location with you"),
            var n => Loc.T($"{n} lidí s tebou sdílí polohu", $"{n} people are sharing a location with you"),
        };
        OwnBar.Visibility = mine.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
        OwnText.Text = mine.Count == 1
            ? Loc.T("Sdílíš polohu v 1 chatu", "You share your location in 1 chat")
            : Loc.T($"Sdílíš polohu v {mine.Count} chatech", $"You share your location in {mine.Count} chats");

        // Reuse rows across refreshes so the one just pressed neither jumps nor
        // changes while you are reading it.
        var order = new List<PersonRow>();
        foreach (var person in someone)
        {
            // Matches on room and user, so an existing row keeps its identity and is only updated
            // in place.
            var row = rows.FirstOrDefault(r => Key(r.Person) == Key(person));
            if (row is not null) { row.Update(person); order.Add(row); continue; }
            var fresh = new PersonRow(person);
            fresh.Refresh();
            order.Add(fresh);
            if (person.AvatarUrl is { } source && client is not null)
                _ = LoadAvatar(fresh, client, source);
        }
        // The collection is reset only when membership or order changed, which avoids needless
        // list refreshes.
        if (!rows.SequenceEqual(order))
        {
            rows.Clear();
            foreach (var row in order) rows.Add(row);
        }
        var seen = new HashSet<string>();
        foreach (var person in live)
        {
            // Markers cover the user's own shares too, but only entries that have a location get
            // one.
            if (person.Location is not { } location) continue;
            var id = Key(person);
            seen.Add(id);
            _ = Mark(id, person, location);
        }
        // Takes a copy first because markers is changed inside the loop.
        foreach (var gone in markers.Where(m => !seen.Contains(m)).ToList())
        {
            Map.RemoveMarker(gone);
            markers.Remove(gone);
        }
    }

    private async System.Threading.Tasks.Task Mark(string id, uniffi.zenlerio_ffi.LivePerson person, uniffi.zenlerio_ffi.GeoLocation location)
    {
        string avatar = null;
        if (person.AvatarUrl is { } source && client is not null && !markerAvatars.TryGetValue(source, out avatar))
        {
            avatar = await MapView.AvatarData(client, source);
            // A failed download should not be asked again for every fix.
            markerAvatars[source] = avatar;
        }
        // Recorded after any avatar download, so the removal pass in Rebuild only sees ids whose
        // marker has already been placed.
        markers.Add(id);
        Map.Marker(id, location.Longitude, location.Latitude,
            person.IsOwn ? "self" : "person", person.Name ?? person.UserId, avatar);
    }

    // One row per person per chat: the same account sharing in several chats is
    // several rows, each stopping on its own.
    private static string Key(uniffi.zenlerio_ffi.LivePerson person) => person.RoomId + "|" + person.UserId;

    private static async System.Threading.Tasks.Task LoadAvatar(PersonRow row, uniffi.zenlerio_ffi.ZenlerioClient client, string source)
    {
        row.SetAvatar(await Avatars.Load(client, source));
    }

    private void OnPersonClick(object sender, ItemClickEventArgs e)
    {
        // Rows without a location ignore the click, and the others fly to zoom level 14.
        if (e.ClickedItem is PersonRow { Person.Location: { } location })
            Map.Fly(location.Longitude, location.Latitude, 14);
    }

    private async void OnStopAll(object sender, RoutedEventArgs e)
    {
        // Stop mutates the set, so take a copy of the room ids first.
        foreach (var room in App.Model.Live.Rooms.ToList())
            await App.Model.Live.Stop(room);
    }

    private sealed class Watcher(MapPane pane, int mine) : uniffi.zenlerio_ffi.LiveLocationListener
    {
        /// <summary>
        /// The update is queued onto the pane's dispatcher so that Apply and Rebuild touch the UI
        /// and the collections on the UI thread.
        /// </summary>
        public void OnUpdate(uniffi.zenlerio_ffi.LivePerson[] people) =>
            pane.DispatcherQueue.TryEnqueue(() => pane.Apply(mine, people));
    }
}
