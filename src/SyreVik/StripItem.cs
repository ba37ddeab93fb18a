/*
 * Holds the display state of one room in the top strip for data binding. The identity fields are
 * fixed at construction, while the shown values are all replaced together by Set.
 */
using System.ComponentModel;
using Microsoft.UI.Xaml.Media;
using uniffi.zenlerio_ffi;

namespace SyreVik;

/// Jedna místnost v horním pruhu — název, štítek, stav a obrázek.
public sealed class StripItem : INotifyPropertyChanged
{
    internal StripItem(string id, string roomId, bool own)
    {
        Id = id;
        RoomId = roomId;
        IsOwn = own;
    }

    public string Id { get; }
    internal string RoomId { get; }
    internal bool IsOwn { get; }
    public string Name { get; private set; } = "";
    public string Label { get; private set; } = "";
    public string? Status { get; private set; }
    public string? Placeholder { get; private set; }
    public AvatarAura Aura { get; private set; }
    public bool Online { get; private set; }
    public ImageSource? Picture { get; private set; }
    /// <summary>
    /// A status takes precedence over the placeholder, and with neither there is no bubble. The
    /// plus sign shows only on the user's own item while it has no status.
    /// </summary>
    public string BubbleText => Status ?? Placeholder ?? "";
    public bool HasBubble => BubbleText.Length > 0;
    public bool ShowPlus => IsOwn && Status == null;

    public event PropertyChangedEventHandler? PropertyChanged;

    internal void Set(string name, string label, string? status, string? placeholder,
                     AvatarAura aura, bool online, ImageSource? picture)
    {
        Name = name;
        Label = label;
        Status = status;
        Placeholder = placeholder;
        Aura = aura;
        Online = online;
        Picture = picture;
        // An empty property name tells bindings that every property changed, which also refreshes
        // the computed ones. The event is raised on each call, even when no value differs.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
    }
}
