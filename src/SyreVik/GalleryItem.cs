using System.ComponentModel;
using Microsoft.UI.Xaml.Media;

namespace SyreVik;

/// <summary>One tile of the media gallery; the thumbnail arrives later and updates the tile.</summary>
public sealed class GalleryItem(string id, string source, string name, bool video) : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler? PropertyChanged;

    public string Id { get; } = id;
    public string Source { get; } = source;
    public string Name { get; } = name;
    public bool IsVideo { get; } = video;
    public string? ThumbSource { get; set; }
    public ImageSource? Thumb { get; private set; }

    public void SetThumb(ImageSource? thumb)
    {
        Thumb = thumb;
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Thumb)));
    }
}
