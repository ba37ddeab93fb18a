using System.ComponentModel;
using Microsoft.UI.Xaml.Media;
using uniffi.zenlerio_ffi;

namespace SyreVik;

/// <summary>
/// One chat in the list: its name, picture, last message, time, unread count, and who is there
/// or typing. Update and SetPresence replace the data and refresh every binding at once.
/// </summary>
public sealed class RoomRow : INotifyPropertyChanged
{
    PresenceStatus? presence;
    Typist[] typists = [];
    string? avatarSource;

    internal RoomRow(Room room)
    {
        Room = room;
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    internal Room Room { get; private set; }
    public string Id => Room.Id;
    public string Name => Room.Name;
    public bool IsInvite => Room.IsInvite;
    public bool IsGroup => !Room.IsDirect;
    public bool IsFavourite => Room.IsFavourite;
    public bool IsMuted => Room.IsMuted;
    public ImageSource? Avatar { get; private set; }

    /// <summary>Only a direct chat shows the other person's presence.</summary>
    public bool Online => Room.IsDirect && presence == PresenceStatus.Online;
    public bool Typing => typists.Length > 0;
    public bool NotTyping => !Typing;
    public AvatarAura Aura => Typing ? AvatarAura.Typing : Online ? AvatarAura.Online : AvatarAura.None;

    /// <summary>An invite shows its buttons in place of the last message.</summary>
    public bool ShowMeta => !Room.IsInvite;
    public bool ShowInviteActions => Room.IsInvite;
    public string AcceptText => Loc.T("Přijmout", "Accept");
    public string DeclineText => Loc.T("Odmítnout", "Decline");

    public string Preview => Room.LastMessage is { } last ? Format.Preview(last, Room.IsDirect) : "";
    /// <summary>The tick shows when the other side has read this account's last message.</summary>
    public bool ShowRead => Room.LastMessage is { IsOwn: true, Delivery: MessageDelivery.Read };
    public string Time => Room.TimestampMs is { } ms ? Format.ListTime(ms) : "";

    public string TypingText => Format.Typing(typists, Room.IsDirect);

    /// <summary>A muted chat counts quietly unless someone mentioned this account there.</summary>
    public bool UnreadLoud => Room.UnreadMessages > 0 && (!Room.IsMuted || Room.UnreadMentions > 0);
    public bool UnreadQuiet => Room.UnreadMessages > 0 && !UnreadLoud;
    public string UnreadText => Room.UnreadMessages > 99 ? "99+" : Room.UnreadMessages.ToString();

    internal void Update(Room room)
    {
        if (room == Room) return;
        Room = room;
        Changed();
    }

    internal void SetPresence(PresenceStatus? status, Typist[] typing)
    {
        if (status == presence && typing.SequenceEqual(typists)) return;
        presence = status;
        typists = typing;
        Changed();
    }

    /// <summary>Loads the room's picture once per address; a failed load leaves the initials.</summary>
    internal async Task LoadAvatar(ZenlerioClient client)
    {
        if (Room.AvatarUrl is not { } source || source == avatarSource) return;
        avatarSource = source;
        Avatar = await Avatars.Load(client, source);
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Avatar)));
    }

    void Changed() => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
}
