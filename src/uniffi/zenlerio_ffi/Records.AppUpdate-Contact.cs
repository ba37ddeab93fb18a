/*
 * Defines four immutable data records (an app update description, a chat channel, a page of
 * channels and a contact), each paired with a converter that moves it to and from a
 * BigEndianStream. Each record keeps readonly fields behind init-only properties and supplies its
 * own value equality, hashing, text form, copy constructor and positional deconstruction. Each
 * converter's Read, AllocationSize and Write walk the same fields in the same order, delegating
 * each field to a shared per-type converter singleton. That shared order is the wire layout, so
 * changing it on one side alone makes the other side misread every later field. ChannelResults
 * nests Channel values through a sequence converter.
 */
using System;
using System.Collections.Generic;

namespace uniffi.zenlerio_ffi;

/// <summary>
/// Auto-update metadata
/// </summary>
internal record AppUpdate
{
    /// <summary>
    /// Readonly backing fields. The init accessors below can still assign them, but only during
    /// construction, an object initializer or a `with` expression.
    /// </summary>
    private readonly uint versionCode;
    private readonly string versionName;
    private readonly string? published;
    private readonly string url;
    private readonly string sha256;
    private readonly ulong? size;
    /// <summary>
    /// The arrays are stored by reference and are never copied, so a caller that mutates the array
    /// it passed in also changes this record's contents.
    /// </summary>
    private readonly string[] added;
    private readonly string[] fixed_;

    /// <summary>
    /// Parameter order matches the order FfiConverterTypeAppUpdate.Read decodes fields, because
    /// Read passes its results positionally into this constructor.
    /// </summary>
    public AppUpdate(
        uint versionCode,
        string versionName,
        string? published,
        string url,
        string sha256,
        ulong? size,
        string[] added,
        string[] fixed_)
    {
        this.versionCode = versionCode;
        this.versionName = versionName;
        this.published = published;
        this.url = url;
        this.sha256 = sha256;
        this.size = size;
        this.added = added;
        this.fixed_ = fixed_;
    }

            public uint VersionCode { get => versionCode; init => versionCode = value; }

            public string VersionName { get => versionName; init => versionName = value; }

            public string? Published { get => published; init => published = value; }

            public string Url { get => url; init => url = value; }

            public string Sha256 { get => sha256; init => sha256 = value; }

            public ulong? Size { get => size; init => size = value; }

            public string[] Added { get => added; init => added = value; }

            public string[] Fixed { get => fixed_; init => fixed_ = value; }

    /// <summary>
    /// Produces text such as "AppUpdate { VersionCode = 3, VersionName = 1.2, ... }". PrintMembers
    /// returns true here, so one space is added before the closing brace.
    /// </summary>
    public override string ToString()
    {
        var sb = new System.Text.StringBuilder();
        sb.Append("AppUpdate");
        sb.Append(" { ");
        if (PrintMembers(sb))
        {
            sb.Append(' ');
        }
        sb.Append('}');
        return sb.ToString();
    }

    /// <summary>
    /// EnsureSufficientExecutionStack throws InsufficientExecutionStackException when the stack is
    /// nearly exhausted, guarding deeply nested printing. A null Published appends nothing after
    /// its label. The arrays go through Append(object), so they print as their type name,
    /// "System.String[]", rather than their elements.
    /// </summary>
    protected virtual bool PrintMembers(System.Text.StringBuilder builder)
    {
        System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
        builder.Append("VersionCode = ");
        builder.Append(VersionCode);
        builder.Append(", VersionName = ");
        builder.Append(versionName);
        builder.Append(", Published = ");
        builder.Append(published);
        builder.Append(", Url = ");
        builder.Append(url);
        builder.Append(", Sha256 = ");
        builder.Append(sha256);
        builder.Append(", Size = ");
        builder.Append(Size);
        builder.Append(", Added = ");
        builder.Append(added);
        builder.Append(", Fixed = ");
        builder.Append(fixed_);
        return true;
    }

    /// <summary>
    /// Starts from the EqualityContract hash, then for each field multiplies by -1521134295 and
    /// adds that field's hash, in Equals' field order. Overflow wraps in the default unchecked
    /// context. The arrays hash by reference, so equal contents in different arrays give different
    /// hashes.
    /// </summary>
    public override int GetHashCode() => (((((((EqualityContract.GetHashCode() * -1521134295 + EqualityComparer<uint>.Default.GetHashCode(versionCode)) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(versionName)) * -1521134295 + EqualityComparer<string?>.Default.GetHashCode(published)) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(url)) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(sha256)) * -1521134295 + EqualityComparer<ulong?>.Default.GetHashCode(size)) * -1521134295 + EqualityComparer<string[]>.Default.GetHashCode(added)) * -1521134295 + EqualityComparer<string[]>.Default.GetHashCode(fixed_);

    /// <summary>
    /// A reference-equal object returns true at once. The EqualityContract check keeps an instance
    /// of a derived record from equalling a plain AppUpdate. The two string arrays compare by
    /// reference, not element by element.
    /// </summary>
    public virtual bool Equals(AppUpdate? other) => (object)this == other || (other is not null && EqualityContract == other.EqualityContract && EqualityComparer<uint>.Default.Equals(versionCode, other.versionCode) && EqualityComparer<string>.Default.Equals(versionName, other.versionName) && EqualityComparer<string?>.Default.Equals(published, other.published) && EqualityComparer<string>.Default.Equals(url, other.url) && EqualityComparer<string>.Default.Equals(sha256, other.sha256) && EqualityComparer<ulong?>.Default.Equals(size, other.size) && EqualityComparer<string[]>.Default.Equals(added, other.added) && EqualityComparer<string[]>.Default.Equals(fixed_, other.fixed_));

    /// <summary>
    /// Used by `with` expressions. This is a shallow copy, so the copy shares the added and fixed_
    /// arrays with the original.
    /// </summary>
    protected AppUpdate(AppUpdate original)
    {
        versionCode = original.versionCode;
        versionName = original.versionName;
        published = original.published;
        url = original.url;
        sha256 = original.sha256;
        size = original.size;
        added = original.added;
        fixed_ = original.fixed_;
    }

    /// <summary>
    /// Enables `var (code, name, published, url, hash, size, added, fixed) = update;`, with the
    /// outputs in constructor order.
    /// </summary>
    public void Deconstruct(out uint VersionCode, out string VersionName, out string? Published, out string Url, out string Sha256, out ulong? Size, out string[] Added, out string[] Fixed)
    {
        VersionCode = this.VersionCode;
        VersionName = this.VersionName;
        Published = this.Published;
        Url = this.Url;
        Sha256 = this.Sha256;
        Size = this.Size;
        Added = this.Added;
        Fixed = this.Fixed;
    }
}

/// <summary>
/// INSTANCE is a public, writable static field shared by every caller. Other converters refer to it
/// rather than creating their own instances.
/// </summary>
class FfiConverterTypeAppUpdate: FfiConverterRustBuffer<AppUpdate> {
    public static FfiConverterTypeAppUpdate INSTANCE = new FfiConverterTypeAppUpdate();

    /// <summary>
    /// C# evaluates arguments left to right, so the stream is consumed in the order written: a
    /// UInt32, a string, an optional string, two strings, an optional UInt64, then two string
    /// sequences. This sequence must stay identical to Write.
    /// </summary>
    public override AppUpdate Read(BigEndianStream stream) {
        return new AppUpdate(
            FfiConverterUInt32.INSTANCE.Read(stream),
            FfiConverterString.INSTANCE.Read(stream),
            FfiConverterOptionalString.INSTANCE.Read(stream),
            FfiConverterString.INSTANCE.Read(stream),
            FfiConverterString.INSTANCE.Read(stream),
            FfiConverterOptionalUInt64.INSTANCE.Read(stream),
            FfiConverterSequenceString.INSTANCE.Read(stream),
            FfiConverterSequenceString.INSTANCE.Read(stream)
        );
    }

    /// <summary>
    /// Adds up the size each field converter reports for the same eight fields, in the same order,
    /// that Write emits.
    /// </summary>
    public override int AllocationSize(AppUpdate value) {
        return (
            FfiConverterUInt32.INSTANCE.AllocationSize(value.VersionCode) +
            FfiConverterString.INSTANCE.AllocationSize(value.VersionName) +
            FfiConverterOptionalString.INSTANCE.AllocationSize(value.Published) +
            FfiConverterString.INSTANCE.AllocationSize(value.Url) +
            FfiConverterString.INSTANCE.AllocationSize(value.Sha256) +
            FfiConverterOptionalUInt64.INSTANCE.AllocationSize(value.Size) +
            FfiConverterSequenceString.INSTANCE.AllocationSize(value.Added) +
            FfiConverterSequenceString.INSTANCE.AllocationSize(value.Fixed)
        );
    }

    /// <summary>
    /// Emits fields in exactly the order Read consumes them. Inserting, removing or reordering a
    /// line here without the same change in Read and AllocationSize breaks decoding.
    /// </summary>
    public override void Write(AppUpdate value, BigEndianStream stream) {
            FfiConverterUInt32.INSTANCE.Write(value.VersionCode, stream);
            FfiConverterString.INSTANCE.Write(value.VersionName, stream);
            FfiConverterOptionalString.INSTANCE.Write(value.Published, stream);
            FfiConverterString.INSTANCE.Write(value.Url, stream);
            FfiConverterString.INSTANCE.Write(value.Sha256, stream);
            FfiConverterOptionalUInt64.INSTANCE.Write(value.Size, stream);
            FfiConverterSequenceString.INSTANCE.Write(value.Added, stream);
            FfiConverterSequenceString.INSTANCE.Write(value.Fixed, stream);
    }
}



/// <summary>
/// A chat channel (room)
/// </summary>
internal record Channel
{
    /// <summary>
    /// Members and Children are unsigned 64-bit counts. Topic and AvatarUrl are the only fields
    /// that may be null.
    /// </summary>
    private readonly string roomId;
    private readonly string name;
    private readonly string? topic;
    private readonly string? avatarUrl;
    private readonly ulong members;
    private readonly bool joined;
    private readonly bool isSpace;
    private readonly ulong children;

    /// <summary>
    /// Argument order mirrors FfiConverterTypeChannel.Read, which builds a Channel positionally.
    /// </summary>
    public Channel(
        string roomId,
        string name,
        string? topic,
        string? avatarUrl,
        ulong members,
        bool joined,
        bool isSpace,
        ulong children)
    {
        this.roomId = roomId;
        this.name = name;
        this.topic = topic;
        this.avatarUrl = avatarUrl;
        this.members = members;
        this.joined = joined;
        this.isSpace = isSpace;
        this.children = children;
    }

            public string RoomId { get => roomId; init => roomId = value; }

            public string Name { get => name; init => name = value; }

            public string? Topic { get => topic; init => topic = value; }

            public string? AvatarUrl { get => avatarUrl; init => avatarUrl = value; }

            public ulong Members { get => members; init => members = value; }

            public bool Joined { get => joined; init => joined = value; }

            public bool IsSpace { get => isSpace; init => isSpace = value; }

            public ulong Children { get => children; init => children = value; }

    /// <summary>
    /// Yields text such as "Channel { RoomId = ..., Joined = True, IsSpace = False, Children = 0
    /// }". Boolean fields print as True or False.
    /// </summary>
    public override string ToString()
    {
        var sb = new System.Text.StringBuilder();
        sb.Append("Channel");
        sb.Append(" { ");
        if (PrintMembers(sb))
        {
            sb.Append(' ');
        }
        sb.Append('}');
        return sb.ToString();
    }

    /// <summary>
    /// Every field here is a string, integer or boolean, so the output shows actual values. The
    /// stack check still guards deep nesting when a Channel is printed inside another record.
    /// </summary>
    protected virtual bool PrintMembers(System.Text.StringBuilder builder)
    {
        System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
        builder.Append("RoomId = ");
        builder.Append(roomId);
        builder.Append(", Name = ");
        builder.Append(name);
        builder.Append(", Topic = ");
        builder.Append(topic);
        builder.Append(", AvatarUrl = ");
        builder.Append(avatarUrl);
        builder.Append(", Members = ");
        builder.Append(members);
        builder.Append(", Joined = ");
        builder.Append(joined);
        builder.Append(", IsSpace = ");
        builder.Append(isSpace);
        builder.Append(", Children = ");
        builder.Append(children);
        return true;
    }

    /// <summary>
    /// Combines all eight fields with the same multiply-by-minus-1521134295-and-add pattern as
    /// Equals' field list. Records that are equal under Equals therefore always hash equal.
    /// </summary>
    public override int GetHashCode() => (((((((EqualityContract.GetHashCode() * -1521134295 + EqualityComparer<string>.Default.GetHashCode(roomId)) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(name)) * -1521134295 + EqualityComparer<string?>.Default.GetHashCode(topic)) * -1521134295 + EqualityComparer<string?>.Default.GetHashCode(avatarUrl)) * -1521134295 + EqualityComparer<ulong>.Default.GetHashCode(members)) * -1521134295 + EqualityComparer<bool>.Default.GetHashCode(joined)) * -1521134295 + EqualityComparer<bool>.Default.GetHashCode(isSpace)) * -1521134295 + EqualityComparer<ulong>.Default.GetHashCode(children);

    /// <summary>
    /// Compares all eight fields by value. Strings use ordinal equality through the default
    /// comparer, and a null Topic only equals another null Topic.
    /// </summary>
    public virtual bool Equals(Channel? other) => (object)this == other || (other is not null && EqualityContract == other.EqualityContract && EqualityComparer<string>.Default.Equals(roomId, other.roomId) && EqualityComparer<string>.Default.Equals(name, other.name) && EqualityComparer<string?>.Default.Equals(topic, other.topic) && EqualityComparer<string?>.Default.Equals(avatarUrl, other.avatarUrl) && EqualityComparer<ulong>.Default.Equals(members, other.members) && EqualityComparer<bool>.Default.Equals(joined, other.joined) && EqualityComparer<bool>.Default.Equals(isSpace, other.isSpace) && EqualityComparer<ulong>.Default.Equals(children, other.children));

    /// <summary>
    /// Shallow copy constructor used by `with`. Channel holds no arrays, so nothing is shared
    /// beyond immutable strings.
    /// </summary>
    protected Channel(Channel original)
    {
        roomId = original.roomId;
        name = original.name;
        topic = original.topic;
        avatarUrl = original.avatarUrl;
        members = original.members;
        joined = original.joined;
        isSpace = original.isSpace;
        children = original.children;
    }

    /// <summary>
    /// Outputs follow constructor order, so `var (id, name, topic, avatar, members, joined, space,
    /// children) = channel;` lines up with the fields.
    /// </summary>
    public void Deconstruct(out string RoomId, out string Name, out string? Topic, out string? AvatarUrl, out ulong Members, out bool Joined, out bool IsSpace, out ulong Children)
    {
        RoomId = this.RoomId;
        Name = this.Name;
        Topic = this.Topic;
        AvatarUrl = this.AvatarUrl;
        Members = this.Members;
        Joined = this.Joined;
        IsSpace = this.IsSpace;
        Children = this.Children;
    }
}

/// <summary>
/// Shared singleton used directly and by FfiConverterSequenceTypeChannel when ChannelResults is
/// encoded.
/// </summary>
class FfiConverterTypeChannel: FfiConverterRustBuffer<Channel> {
    public static FfiConverterTypeChannel INSTANCE = new FfiConverterTypeChannel();

    /// <summary>
    /// Decodes two strings, two optional strings, a UInt64, two booleans and a final UInt64. Write
    /// must produce exactly this layout.
    /// </summary>
    public override Channel Read(BigEndianStream stream) {
        return new Channel(
            FfiConverterString.INSTANCE.Read(stream),
            FfiConverterString.INSTANCE.Read(stream),
            FfiConverterOptionalString.INSTANCE.Read(stream),
            FfiConverterOptionalString.INSTANCE.Read(stream),
            FfiConverterUInt64.INSTANCE.Read(stream),
            FfiConverterBoolean.INSTANCE.Read(stream),
            FfiConverterBoolean.INSTANCE.Read(stream),
            FfiConverterUInt64.INSTANCE.Read(stream)
        );
    }

    /// <summary>
    /// Adds up each field converter's reported size for the eight fields Write emits. The booleans
    /// and integers contribute whatever their converters report.
    /// </summary>
    public override int AllocationSize(Channel value) {
        return (
            FfiConverterString.INSTANCE.AllocationSize(value.RoomId) +
            FfiConverterString.INSTANCE.AllocationSize(value.Name) +
            FfiConverterOptionalString.INSTANCE.AllocationSize(value.Topic) +
            FfiConverterOptionalString.INSTANCE.AllocationSize(value.AvatarUrl) +
            FfiConverterUInt64.INSTANCE.AllocationSize(value.Members) +
            FfiConverterBoolean.INSTANCE.AllocationSize(value.Joined) +
            FfiConverterBoolean.INSTANCE.AllocationSize(value.IsSpace) +
            FfiConverterUInt64.INSTANCE.AllocationSize(value.Children)
        );
    }

    /// <summary>
    /// Same field order as Read. Swapping Joined and IsSpace here alone would silently swap their
    /// meanings on decode, because both are booleans.
    /// </summary>
    public override void Write(Channel value, BigEndianStream stream) {
            FfiConverterString.INSTANCE.Write(value.RoomId, stream);
            FfiConverterString.INSTANCE.Write(value.Name, stream);
            FfiConverterOptionalString.INSTANCE.Write(value.Topic, stream);
            FfiConverterOptionalString.INSTANCE.Write(value.AvatarUrl, stream);
            FfiConverterUInt64.INSTANCE.Write(value.Members, stream);
            FfiConverterBoolean.INSTANCE.Write(value.Joined, stream);
            FfiConverterBoolean.INSTANCE.Write(value.IsSpace, stream);
            FfiConverterUInt64.INSTANCE.Write(value.Children, stream);
    }
}



/// <summary>
/// Paginated channel results
/// </summary>
internal record ChannelResults
{
    /// <summary>
    /// The channel array is held by reference and shared with callers and with copies made through
    /// `with`.
    /// </summary>
    private readonly Channel[] channels;
    private readonly string? next;

    /// <summary>
    /// Positional order (list, then optional string) matches FfiConverterTypeChannelResults.Read.
    /// </summary>
    public ChannelResults(
        Channel[] channels,
        string? next)
    {
        this.channels = channels;
        this.next = next;
    }

            public Channel[] Channels { get => channels; init => channels = value; }

            public string? Next { get => next; init => next = value; }

    public override string ToString()
    {
        var sb = new System.Text.StringBuilder();
        sb.Append("ChannelResults");
        sb.Append(" { ");
        if (PrintMembers(sb))
        {
            sb.Append(' ');
        }
        sb.Append('}');
        return sb.ToString();
    }

    /// <summary>
    /// Channels is appended as an object, so it prints as the array's type name rather than each
    /// Channel. A null Next prints nothing after its label.
    /// </summary>
    protected virtual bool PrintMembers(System.Text.StringBuilder builder)
    {
        System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
        builder.Append("Channels = ");
        builder.Append(channels);
        builder.Append(", Next = ");
        builder.Append(next);
        return true;
    }

    /// <summary>
    /// Hashes the array reference, not the channels inside it, so two pages with identical channels
    /// in different arrays usually hash differently.
    /// </summary>
    public override int GetHashCode() => (EqualityContract.GetHashCode() * -1521134295 + EqualityComparer<Channel[]>.Default.GetHashCode(channels)) * -1521134295 + EqualityComparer<string?>.Default.GetHashCode(next);

    /// <summary>
    /// The channels array compares by reference. Two ChannelResults built from separately decoded
    /// streams are unequal even when every Channel in them is equal.
    /// </summary>
    public virtual bool Equals(ChannelResults? other) => (object)this == other || (other is not null && EqualityContract == other.EqualityContract && EqualityComparer<Channel[]>.Default.Equals(channels, other.channels) && EqualityComparer<string?>.Default.Equals(next, other.next));

    protected ChannelResults(ChannelResults original)
    {
        channels = original.channels;
        next = original.next;
    }

    /// <summary>
    /// Yields the channel list and the optional string in constructor order.
    /// </summary>
    public void Deconstruct(out Channel[] Channels, out string? Next)
    {
        Channels = this.Channels;
        Next = this.Next;
    }
}

class FfiConverterTypeChannelResults: FfiConverterRustBuffer<ChannelResults> {
    public static FfiConverterTypeChannelResults INSTANCE = new FfiConverterTypeChannelResults();

    /// <summary>
    /// The sequence converter decodes the channel list first, then the optional string follows.
    /// Write keeps the same two-step order.
    /// </summary>
    public override ChannelResults Read(BigEndianStream stream) {
        return new ChannelResults(
            FfiConverterSequenceTypeChannel.INSTANCE.Read(stream),
            FfiConverterOptionalString.INSTANCE.Read(stream)
        );
    }

    /// <summary>
    /// Combines the sequence converter's size for the whole channel array with the optional
    /// string's size.
    /// </summary>
    public override int AllocationSize(ChannelResults value) {
        return (
            FfiConverterSequenceTypeChannel.INSTANCE.AllocationSize(value.Channels) +
            FfiConverterOptionalString.INSTANCE.AllocationSize(value.Next)
        );
    }

    /// <summary>
    /// Writes the channel list before the optional string, matching Read.
    /// </summary>
    public override void Write(ChannelResults value, BigEndianStream stream) {
            FfiConverterSequenceTypeChannel.INSTANCE.Write(value.Channels, stream);
            FfiConverterOptionalString.INSTANCE.Write(value.Next, stream);
    }
}



/// <summary>
/// A user contact
/// </summary>
internal record Contact
{
    /// <summary>
    /// Only userId is required; displayName and avatarUrl may be null.
    /// </summary>
    private readonly string userId;
    private readonly string? displayName;
    private readonly string? avatarUrl;

    /// <summary>
    /// Order matches FfiConverterTypeContact.Read, which decodes one string followed by two
    /// optional strings.
    /// </summary>
    public Contact(
        string userId,
        string? displayName,
        string? avatarUrl)
    {
        this.userId = userId;
        this.displayName = displayName;
        this.avatarUrl = avatarUrl;
    }

            public string UserId { get => userId; init => userId = value; }

            public string? DisplayName { get => displayName; init => displayName = value; }

            public string? AvatarUrl { get => avatarUrl; init => avatarUrl = value; }

    /// <summary>
    /// Gives text such as "Contact { UserId = ..., DisplayName = , AvatarUrl = }" when both
    /// optional fields are null.
    /// </summary>
    public override string ToString()
    {
        var sb = new System.Text.StringBuilder();
        sb.Append("Contact");
        sb.Append(" { ");
        if (PrintMembers(sb))
        {
            sb.Append(' ');
        }
        sb.Append('}');
        return sb.ToString();
    }

    /// <summary>
    /// Null optional strings append nothing, so their labels are followed directly by a comma or
    /// the end of the list.
    /// </summary>
    protected virtual bool PrintMembers(System.Text.StringBuilder builder)
    {
        System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
        builder.Append("UserId = ");
        builder.Append(userId);
        builder.Append(", DisplayName = ");
        builder.Append(displayName);
        builder.Append(", AvatarUrl = ");
        builder.Append(avatarUrl);
        return true;
    }

    /// <summary>
    /// Folds userId, displayName and avatarUrl into the EqualityContract hash with the same
    /// multiplier as the other records.
    /// </summary>
    public override int GetHashCode() => ((EqualityContract.GetHashCode() * -1521134295 + EqualityComparer<string>.Default.GetHashCode(userId)) * -1521134295 + EqualityComparer<string?>.Default.GetHashCode(displayName)) * -1521134295 + EqualityComparer<string?>.Default.GetHashCode(avatarUrl);

    /// <summary>
    /// Value equality over all three strings. A null DisplayName matches only another null, never
    /// an empty string.
    /// </summary>
    public virtual bool Equals(Contact? other) => (object)this == other || (other is not null && EqualityContract == other.EqualityContract && EqualityComparer<string>.Default.Equals(userId, other.userId) && EqualityComparer<string?>.Default.Equals(displayName, other.displayName) && EqualityComparer<string?>.Default.Equals(avatarUrl, other.avatarUrl));

    /// <summary>
    /// Copy constructor for `with`. Every field is an immutable string, so the copy and the
    /// original share nothing mutable.
    /// </summary>
    protected Contact(Contact original)
    {
        userId = original.userId;
        displayName = original.displayName;
        avatarUrl = original.avatarUrl;
    }

    /// <summary>
    /// Outputs follow constructor order: user id, display name, avatar url.
    /// </summary>
    public void Deconstruct(out string UserId, out string? DisplayName, out string? AvatarUrl)
    {
        UserId = this.UserId;
        DisplayName = this.DisplayName;
        AvatarUrl = this.AvatarUrl;
    }
}

/// <summary>
/// Shared singleton instance. Callers use INSTANCE rather than constructing the converter.
/// </summary>
class FfiConverterTypeContact: FfiConverterRustBuffer<Contact> {
    public static FfiConverterTypeContact INSTANCE = new FfiConverterTypeContact();

    /// <summary>
    /// Reads a required string, then two optional strings. Each optional string reports null when
    /// absent, which becomes a null property.
    /// </summary>
    public override Contact Read(BigEndianStream stream) {
        return new Contact(
            FfiConverterString.INSTANCE.Read(stream),
            FfiConverterOptionalString.INSTANCE.Read(stream),
            FfiConverterOptionalString.INSTANCE.Read(stream)
        );
    }

    /// <summary>
    /// Total size is the required string's size plus the two optional strings' sizes, each as
    /// reported by its converter.
    /// </summary>
    public override int AllocationSize(Contact value) {
        return (
            FfiConverterString.INSTANCE.AllocationSize(value.UserId) +
            FfiConverterOptionalString.INSTANCE.AllocationSize(value.DisplayName) +
            FfiConverterOptionalString.INSTANCE.AllocationSize(value.AvatarUrl)
        );
    }

    /// <summary>
    /// Writes the three fields in the exact order Read consumes them. Any change here must be
    /// matched in Read and AllocationSize.
    /// </summary>
    public override void Write(Contact value, BigEndianStream stream) {
            FfiConverterString.INSTANCE.Write(value.UserId, stream);
            FfiConverterOptionalString.INSTANCE.Write(value.DisplayName, stream);
            FfiConverterOptionalString.INSTANCE.Write(value.AvatarUrl, stream);
    }
}
