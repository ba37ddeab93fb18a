/*
 * Holds one feed item for data binding; Update replaces the item and raises PropertyChanged with
 * an empty property name, which signals that every bound property may have changed.
 */
using System.ComponentModel;

using uniffi.zenlerio_ffi;

namespace SyreVik;

/// One message in the feed.
public sealed class PostRow : INotifyPropertyChanged
{
    internal PostRow(FeedItem item, TimelinePane owner)
    {
        Item = item;
        Owner = owner;
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    internal FeedItem Item { get; private set; }
    internal TimelinePane Owner { get; }
    internal string Key => Item.RoomId + "|" + Item.Event.ItemKey;

    internal void Update(FeedItem item)
    {
        Item = item;
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
    }
}
