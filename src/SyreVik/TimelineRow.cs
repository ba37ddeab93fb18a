using System.ComponentModel;
using uniffi.zenlerio_ffi;

namespace SyreVik;

/// <summary>
/// One row of an open chat: a message, a day divider or the start of the conversation. Rows of
/// photos sent one after another by the same person fold into one album row.
/// </summary>
public sealed class TimelineRow : INotifyPropertyChanged
{
    /// <summary>Photos further apart than this start a new album.</summary>
    static readonly ulong AlbumGapMs = 2 * 60 * 1000;

    internal TimelineRow(TimelineItem item, RoomView owner)
    {
        Item = item;
        Owner = owner;
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    internal TimelineItem Item { get; private set; }
    internal RoomView Owner { get; }
    internal TimelineEvent? Event => Item.Kind is TimelineItemKind.Event e ? e.EventValue : null;
    /// <summary>Read markers, and photos shown inside another row's album, take no space.</summary>
    public bool Hidden { get; private set; }
    /// <summary>A pinned message gets a gold edge.</summary>
    public bool Marked { get; private set; }
    internal IReadOnlyList<TimelineEvent>? Album { get; private set; }

    void Set(TimelineItem item, bool hidden, bool marked, IReadOnlyList<TimelineEvent>? album)
    {
        bool same = ReferenceEquals(item, Item) || item == Item;
        if (same && hidden == Hidden && marked == Marked
            && (album ?? []).SequenceEqual(Album ?? [])) return;
        (Item, Hidden, Marked, Album) = (item, hidden, marked, album);
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
    }

    /// <summary>
    /// The rows for the items in order. The row of an item id is reused, so a list bound to the
    /// rows updates in place. A run of caption-less photos from one sender, each within two
    /// minutes of the one before, shows as an album on its first row, and the rest are hidden.
    /// </summary>
    internal static List<TimelineRow> Layout(IReadOnlyList<TimelineItem> items,
        Dictionary<string, TimelineRow> known, ISet<string> pinned, RoomView owner)
    {
        // The albums are worked out first, so each row is set once with its final state.
        var albums = new List<TimelineEvent>?[items.Count];
        var hidden = new bool[items.Count];
        int head = -1;
        for (int i = 0; i < items.Count; i++)
        {
            var kind = items[i].Kind;
            if (kind is TimelineItemKind.ReadMarker) { hidden[i] = true; continue; }
            var ev = (kind as TimelineItemKind.Event)?.EventValue;
            if (!Photo(ev)) { head = -1; continue; }
            var previous = head >= 0 ? albums[head]![^1] : null;
            if (previous != null && previous.SenderId == ev!.SenderId
                && ev.TimestampMs >= previous.TimestampMs && ev.TimestampMs - previous.TimestampMs <= AlbumGapMs)
            {
                albums[head]!.Add(ev);
                hidden[i] = true;
            }
            else
            {
                head = i;
                albums[i] = [ev!];
            }
        }
        var rows = new List<TimelineRow>(items.Count);
        for (int i = 0; i < items.Count; i++)
        {
            var item = items[i];
            if (!known.TryGetValue(item.Id, out var row)) known[item.Id] = row = new TimelineRow(item, owner);
            var marked = (item.Kind as TimelineItemKind.Event)?.EventValue.EventId is { } id && pinned.Contains(id);
            row.Set(item, hidden[i], marked, albums[i]);
            rows.Add(row);
        }
        return rows;
    }

    static bool Photo(TimelineEvent? ev) =>
        ev is { Content: TimelineContent.Image { Caption: null or "" }, SendState: not TimelineSendState.Failed };
}
