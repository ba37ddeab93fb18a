/*
 * Converts four records to and from a big-endian byte stream so they can cross the
 * foreign-function boundary. Each record has a converter class with three methods: Read rebuilds
 * the record field by field, AllocationSize adds up the byte counts the field converters report,
 * and Write emits the fields. In all three methods, fields are handled in the order the record's
 * constructor declares them. The converters never keep state between calls; the only shared value
 * is each one's static INSTANCE, which composite converters reuse, as these reuse the string,
 * boolean and sequence converters.
 */
using System.Runtime.CompilerServices;

namespace uniffi.zenlerio_ffi;

/// <summary>
/// Positional record, so the constructor parameter order is also the order Read and Write use on
/// the stream.
/// </summary>
internal record NewsSettings(
    string[] DisabledSources, 
    string[] Languages, 
    string[] MutedWords, 
    bool DataSaver, 
    bool FullArticles, 
    string[] CustomFeeds
);

/// <summary>
/// Its Read, AllocationSize and Write must stay aligned with the record's fields, since the stream
/// holds bare values with no field names or tags.
/// </summary>
class FfiConverterTypeNewsSettings: FfiConverterRustBuffer<NewsSettings> {
    /// <summary>
    /// Single instance used wherever a NewsSettings is nested in another value or passed on its
    /// own.
    /// </summary>
    public static FfiConverterTypeNewsSettings INSTANCE = new FfiConverterTypeNewsSettings();

    /// <summary>
    /// C# evaluates arguments left to right, so each Read call takes the next value from the
    /// stream. For example, the first three string sequences fill DisabledSources, Languages and
    /// MutedWords in that order. Two booleans then fill DataSaver and FullArticles, and the last
    /// sequence fills CustomFeeds.
    /// </summary>
    public override NewsSettings Read(BigEndianStream stream) {
        return new NewsSettings(
            FfiConverterSequenceString.INSTANCE.Read(stream),
            FfiConverterSequenceString.INSTANCE.Read(stream),
            FfiConverterSequenceString.INSTANCE.Read(stream),
            FfiConverterBoolean.INSTANCE.Read(stream),
            FfiConverterBoolean.INSTANCE.Read(stream),
            FfiConverterSequenceString.INSTANCE.Read(stream)
        );
    }

    /// <summary>
    /// Adds up the field sizes and does no writing, so this total must describe exactly the fields
    /// Write emits below.
    /// </summary>
    public override int AllocationSize(NewsSettings value) {
        return 
            FfiConverterSequenceString.INSTANCE.AllocationSize(value.DisabledSources) +
            FfiConverterSequenceString.INSTANCE.AllocationSize(value.Languages) +
            FfiConverterSequenceString.INSTANCE.AllocationSize(value.MutedWords) +
            FfiConverterBoolean.INSTANCE.AllocationSize(value.DataSaver) +
            FfiConverterBoolean.INSTANCE.AllocationSize(value.FullArticles) +
            FfiConverterSequenceString.INSTANCE.AllocationSize(value.CustomFeeds);
    }

    /// <summary>
    /// Reordering these calls without changing Read the same way would shift every later field. The
    /// three string sequences at the start would then silently land in the wrong properties,
    /// because they share one type.
    /// </summary>
    public override void Write(NewsSettings value, BigEndianStream stream) {
            FfiConverterSequenceString.INSTANCE.Write(value.DisabledSources, stream);
            FfiConverterSequenceString.INSTANCE.Write(value.Languages, stream);
            FfiConverterSequenceString.INSTANCE.Write(value.MutedWords, stream);
            FfiConverterBoolean.INSTANCE.Write(value.DataSaver, stream);
            FfiConverterBoolean.INSTANCE.Write(value.FullArticles, stream);
            FfiConverterSequenceString.INSTANCE.Write(value.CustomFeeds, stream);
    }
}




/// <summary>
/// Four plain strings with no optional field, so every value is present on the stream.
/// </summary>
internal record NewsSourceInfo(
    string Id, 
    string Name, 
    string Language, 
    string Region
);

class FfiConverterTypeNewsSourceInfo: FfiConverterRustBuffer<NewsSourceInfo> {
    public static FfiConverterTypeNewsSourceInfo INSTANCE = new FfiConverterTypeNewsSourceInfo();

    /// <summary>
    /// All four values are strings, so the stream cannot catch a reordering. For example, swapping
    /// Name and Id here would still read without error but give each property the other's text.
    /// </summary>
    public override NewsSourceInfo Read(BigEndianStream stream) {
        return new NewsSourceInfo(
            FfiConverterString.INSTANCE.Read(stream),
            FfiConverterString.INSTANCE.Read(stream),
            FfiConverterString.INSTANCE.Read(stream),
            FfiConverterString.INSTANCE.Read(stream)
        );
    }

    public override int AllocationSize(NewsSourceInfo value) {
        return 
            FfiConverterString.INSTANCE.AllocationSize(value.Id) +
            FfiConverterString.INSTANCE.AllocationSize(value.Name) +
            FfiConverterString.INSTANCE.AllocationSize(value.Language) +
            FfiConverterString.INSTANCE.AllocationSize(value.Region);
    }

    public override void Write(NewsSourceInfo value, BigEndianStream stream) {
            FfiConverterString.INSTANCE.Write(value.Id, stream);
            FfiConverterString.INSTANCE.Write(value.Name, stream);
            FfiConverterString.INSTANCE.Write(value.Language, stream);
            FfiConverterString.INSTANCE.Write(value.Region, stream);
    }
}




/// <summary>
/// RoomAvatar, SenderName and SenderAvatar are nullable and go through the optional-string
/// converter, while the other text fields are required strings.
/// </summary>
internal record NotificationInfo(
    string RoomId, 
    string EventId, 
    string RoomName, 
    string? RoomAvatar, 
    string SenderId, 
    string? SenderName, 
    string? SenderAvatar, 
    bool IsDirect, 
    bool IsInvite, 
    MessageContent Content
);

class FfiConverterTypeNotificationInfo: FfiConverterRustBuffer<NotificationInfo> {
    public static FfiConverterTypeNotificationInfo INSTANCE = new FfiConverterTypeNotificationInfo();

    /// <summary>
    /// The nested MessageContent is read last with its own converter, so it takes whatever bytes
    /// follow IsInvite.
    /// </summary>
    public override NotificationInfo Read(BigEndianStream stream) {
        return new NotificationInfo(
            FfiConverterString.INSTANCE.Read(stream),
            FfiConverterString.INSTANCE.Read(stream),
            FfiConverterString.INSTANCE.Read(stream),
            FfiConverterOptionalString.INSTANCE.Read(stream),
            FfiConverterString.INSTANCE.Read(stream),
            FfiConverterOptionalString.INSTANCE.Read(stream),
            FfiConverterOptionalString.INSTANCE.Read(stream),
            FfiConverterBoolean.INSTANCE.Read(stream),
            FfiConverterBoolean.INSTANCE.Read(stream),
            FfiConverterTypeMessageContent.INSTANCE.Read(stream)
        );
    }

    /// <summary>
    /// Each nullable field uses the optional-string converter's size, which may differ from a plain
    /// string's size for the same text.
    /// </summary>
    public override int AllocationSize(NotificationInfo value) {
        return 
            FfiConverterString.INSTANCE.AllocationSize(value.RoomId) +
            FfiConverterString.INSTANCE.AllocationSize(value.EventId) +
            FfiConverterString.INSTANCE.AllocationSize(value.RoomName) +
            FfiConverterOptionalString.INSTANCE.AllocationSize(value.RoomAvatar) +
            FfiConverterString.INSTANCE.AllocationSize(value.SenderId) +
            FfiConverterOptionalString.INSTANCE.AllocationSize(value.SenderName) +
            FfiConverterOptionalString.INSTANCE.AllocationSize(value.SenderAvatar) +
            FfiConverterBoolean.INSTANCE.AllocationSize(value.IsDirect) +
            FfiConverterBoolean.INSTANCE.AllocationSize(value.IsInvite) +
            FfiConverterTypeMessageContent.INSTANCE.AllocationSize(value.Content);
    }

    /// <summary>
    /// Required and optional strings use different converters. Replacing the optional converter
    /// with the plain one for a nullable field would change the bytes Read expects at that
    /// position.
    /// </summary>
    public override void Write(NotificationInfo value, BigEndianStream stream) {
            FfiConverterString.INSTANCE.Write(value.RoomId, stream);
            FfiConverterString.INSTANCE.Write(value.EventId, stream);
            FfiConverterString.INSTANCE.Write(value.RoomName, stream);
            FfiConverterOptionalString.INSTANCE.Write(value.RoomAvatar, stream);
            FfiConverterString.INSTANCE.Write(value.SenderId, stream);
            FfiConverterOptionalString.INSTANCE.Write(value.SenderName, stream);
            FfiConverterOptionalString.INSTANCE.Write(value.SenderAvatar, stream);
            FfiConverterBoolean.INSTANCE.Write(value.IsDirect, stream);
            FfiConverterBoolean.INSTANCE.Write(value.IsInvite, stream);
            FfiConverterTypeMessageContent.INSTANCE.Write(value.Content, stream);
    }
}




/// <summary>
/// EndsMs is an unsigned 64-bit count taken as-is from the stream, with no range check here.
/// </summary>
internal record OwnLiveLocation(
    string RoomId, 
    ulong EndsMs
);

class FfiConverterTypeOwnLiveLocation: FfiConverterRustBuffer<OwnLiveLocation> {
    public static FfiConverterTypeOwnLiveLocation INSTANCE = new FfiConverterTypeOwnLiveLocation();

    /// <summary>
    /// RoomId comes first and EndsMs second, matching the record's parameter order.
    /// </summary>
    public override OwnLiveLocation Read(BigEndianStream stream) {
        return new OwnLiveLocation(
            FfiConverterString.INSTANCE.Read(stream),
            FfiConverterUInt64.INSTANCE.Read(stream)
        );
    }

    public override int AllocationSize(OwnLiveLocation value) {
        return 
            FfiConverterString.INSTANCE.AllocationSize(value.RoomId) +
            FfiConverterUInt64.INSTANCE.AllocationSize(value.EndsMs);
    }

    /// <summary>
    /// The string is written before the 64-bit value, so Read can consume them in the same order.
    /// </summary>
    public override void Write(OwnLiveLocation value, BigEndianStream stream) {
            FfiConverterString.INSTANCE.Write(value.RoomId, stream);
            FfiConverterUInt64.INSTANCE.Write(value.EndsMs, stream);
    }
}
