/*
 * Defines three records passed to native code and, for each one, a converter that turns the record
 * into a flat sequence of bytes on a BigEndianStream and back again. Read builds the record by
 * taking fields off the stream in a fixed order. AllocationSize adds up the size of each field,
 * and Write pushes the fields in that same order. Nested values, such as enums, the recovery
 * state, the timeline event and the optional strings or replies, go to the shared instances of
 * their own converters. The three methods of each converter must match field for field, because
 * nothing in the stream marks where a field starts.
 */
namespace uniffi.zenlerio_ffi;

/// <summary>
/// The order of parameters in this positional record is the order that
/// FfiConverterTypeDevicePreferences reads and writes. Adding or reordering a parameter means
/// changing all three of its methods together.
/// </summary>
internal record DevicePreferences(
    bool OnboardingDone,
    ChatLook ChatStyle,
    NotificationText NotificationPreview,
    LocationArea LocationPrecision,
    bool SharePresence,
    bool ShareTyping,
    bool SendReadReceipts,
    bool BlockScreenshots
)
{
}

class FfiConverterTypeDevicePreferences : FfiConverterRustBuffer<DevicePreferences>
{
    /// <summary>
    /// A single shared instance, which other code uses through INSTANCE instead of creating new
    /// converters.
    /// </summary>
    public static FfiConverterTypeDevicePreferences INSTANCE = new FfiConverterTypeDevicePreferences();

    public override DevicePreferences Read(BigEndianStream stream)
    {
        // C# evaluates arguments left to right, so each Read call takes the next field from the
        // stream. The first Boolean becomes OnboardingDone, and the last four become
        // SharePresence, ShareTyping, SendReadReceipts and BlockScreenshots, in that order.
        return new DevicePreferences(
            FfiConverterBoolean.INSTANCE.Read(stream),
            FfiConverterTypeChatLook.INSTANCE.Read(stream),
            FfiConverterTypeNotificationText.INSTANCE.Read(stream),
            FfiConverterTypeLocationArea.INSTANCE.Read(stream),
            FfiConverterBoolean.INSTANCE.Read(stream),
            FfiConverterBoolean.INSTANCE.Read(stream),
            FfiConverterBoolean.INSTANCE.Read(stream),
            FfiConverterBoolean.INSTANCE.Read(stream));
    }

    public override int AllocationSize(DevicePreferences value)
    {
        // The total must match what Write emits for the same value, so it lists the same
        // converters in the same order as Write.
        return FfiConverterBoolean.INSTANCE.AllocationSize(value.OnboardingDone)
            + FfiConverterTypeChatLook.INSTANCE.AllocationSize(value.ChatStyle)
            + FfiConverterTypeNotificationText.INSTANCE.AllocationSize(value.NotificationPreview)
            + FfiConverterTypeLocationArea.INSTANCE.AllocationSize(value.LocationPrecision)
            + FfiConverterBoolean.INSTANCE.AllocationSize(value.SharePresence)
            + FfiConverterBoolean.INSTANCE.AllocationSize(value.ShareTyping)
            + FfiConverterBoolean.INSTANCE.AllocationSize(value.SendReadReceipts)
            + FfiConverterBoolean.INSTANCE.AllocationSize(value.BlockScreenshots);
    }

    public override void Write(DevicePreferences value, BigEndianStream stream)
    {
        FfiConverterBoolean.INSTANCE.Write(value.OnboardingDone, stream);
        FfiConverterTypeChatLook.INSTANCE.Write(value.ChatStyle, stream);
        FfiConverterTypeNotificationText.INSTANCE.Write(value.NotificationPreview, stream);
        FfiConverterTypeLocationArea.INSTANCE.Write(value.LocationPrecision, stream);
        // Four Booleans of the same type follow one another here. Swapping two of these lines
        // would raise no error, but the flags would come back exchanged when read.
        FfiConverterBoolean.INSTANCE.Write(value.SharePresence, stream);
        FfiConverterBoolean.INSTANCE.Write(value.ShareTyping, stream);
        FfiConverterBoolean.INSTANCE.Write(value.SendReadReceipts, stream);
        FfiConverterBoolean.INSTANCE.Write(value.BlockScreenshots, stream);
    }
}

/// <summary>
/// This positional order, with Recovery first and the two device counts seventh and eighth, sets
/// the stream layout that FfiConverterTypeEncryptionInfo uses.
/// </summary>
internal record EncryptionInfo(
    Recovery Recovery,
    bool BackupOnServer,
    bool BackupEnabled,
    bool SecretStorage,
    bool HasIdentity,
    bool DeviceVerified,
    uint OtherDevices,
    uint VerifiedOtherDevices,
    bool CanRecover,
    bool CanVerifyWithDevice,
    bool CanEnableRecovery
)
{
}

class FfiConverterTypeEncryptionInfo : FfiConverterRustBuffer<EncryptionInfo>
{
    public static FfiConverterTypeEncryptionInfo INSTANCE = new FfiConverterTypeEncryptionInfo();

    public override EncryptionInfo Read(BigEndianStream stream)
    {
        // The two UInt32 reads fill OtherDevices and VerifiedOtherDevices. Reading one Boolean too
        // few before them would shift every later field by one.
        return new EncryptionInfo(
            FfiConverterTypeRecovery.INSTANCE.Read(stream),
            FfiConverterBoolean.INSTANCE.Read(stream),
            FfiConverterBoolean.INSTANCE.Read(stream),
            FfiConverterBoolean.INSTANCE.Read(stream),
            FfiConverterBoolean.INSTANCE.Read(stream),
            FfiConverterBoolean.INSTANCE.Read(stream),
            FfiConverterUInt32.INSTANCE.Read(stream),
            FfiConverterUInt32.INSTANCE.Read(stream),
            FfiConverterBoolean.INSTANCE.Read(stream),
            FfiConverterBoolean.INSTANCE.Read(stream),
            FfiConverterBoolean.INSTANCE.Read(stream));
    }

    public override int AllocationSize(EncryptionInfo value)
    {
        // Adds up the same eleven fields, using the same converter for each field as Read and
        // Write.
        return 
            FfiConverterTypeRecovery.INSTANCE.AllocationSize(value.Recovery)
            + FfiConverterBoolean.INSTANCE.AllocationSize(value.BackupOnServer)
            + FfiConverterBoolean.INSTANCE.AllocationSize(value.BackupEnabled)
            + FfiConverterBoolean.INSTANCE.AllocationSize(value.SecretStorage)
            + FfiConverterBoolean.INSTANCE.AllocationSize(value.HasIdentity)
            + FfiConverterBoolean.INSTANCE.AllocationSize(value.DeviceVerified)
            + FfiConverterUInt32.INSTANCE.AllocationSize(value.OtherDevices)
            + FfiConverterUInt32.INSTANCE.AllocationSize(value.VerifiedOtherDevices)
            + FfiConverterBoolean.INSTANCE.AllocationSize(value.CanRecover)
            + FfiConverterBoolean.INSTANCE.AllocationSize(value.CanVerifyWithDevice)
            + FfiConverterBoolean.INSTANCE.AllocationSize(value.CanEnableRecovery);
    }

    public override void Write(EncryptionInfo value, BigEndianStream stream)
    {
        FfiConverterTypeRecovery.INSTANCE.Write(value.Recovery, stream);
        FfiConverterBoolean.INSTANCE.Write(value.BackupOnServer, stream);
        FfiConverterBoolean.INSTANCE.Write(value.BackupEnabled, stream);
        FfiConverterBoolean.INSTANCE.Write(value.SecretStorage, stream);
        FfiConverterBoolean.INSTANCE.Write(value.HasIdentity, stream);
        FfiConverterBoolean.INSTANCE.Write(value.DeviceVerified, stream);
        // The counts are unsigned 32-bit values, so they can never be negative.
        FfiConverterUInt32.INSTANCE.Write(value.OtherDevices, stream);
        FfiConverterUInt32.INSTANCE.Write(value.VerifiedOtherDevices, stream);
        FfiConverterBoolean.INSTANCE.Write(value.CanRecover, stream);
        FfiConverterBoolean.INSTANCE.Write(value.CanVerifyWithDevice, stream);
        FfiConverterBoolean.INSTANCE.Write(value.CanEnableRecovery, stream);
    }
}

/// <summary>
/// RoomAvatar and LatestComment are nullable, so they go through the Optional converters. RoomId
/// and RoomName use the plain string converter instead.
/// </summary>
internal record FeedItem(
    string RoomId,
    string RoomName,
    string? RoomAvatar,
    TimelineEvent Event,
    uint CommentCount,
    FeedReply? LatestComment
)
{
}

class FfiConverterTypeFeedItem : FfiConverterRustBuffer<FeedItem>
{
    /// <summary>
    /// The shared instance that other converters use when a FeedItem is nested inside them.
    /// </summary>
    public static FfiConverterTypeFeedItem INSTANCE = new FfiConverterTypeFeedItem();

    public override FeedItem Read(BigEndianStream stream)
    {
        // The same left-to-right order applies: two strings, an optional string, the event, the
        // comment count, and then an optional reply.
        return new FeedItem(
            FfiConverterString.INSTANCE.Read(stream),
            FfiConverterString.INSTANCE.Read(stream),
            FfiConverterOptionalString.INSTANCE.Read(stream),
            FfiConverterTypeTimelineEvent.INSTANCE.Read(stream),
            FfiConverterUInt32.INSTANCE.Read(stream),
            FfiConverterOptionalTypeFeedReply.INSTANCE.Read(stream));
    }

    public override int AllocationSize(FeedItem value)
    {
        // The optional fields add whatever their converters report for a null or present value.
        // The total therefore changes with RoomAvatar and LatestComment as well as with the length
        // of each string.
        return 
            FfiConverterString.INSTANCE.AllocationSize(value.RoomId)
            + FfiConverterString.INSTANCE.AllocationSize(value.RoomName)
            + FfiConverterOptionalString.INSTANCE.AllocationSize(value.RoomAvatar)
            + FfiConverterTypeTimelineEvent.INSTANCE.AllocationSize(value.Event)
            + FfiConverterUInt32.INSTANCE.AllocationSize(value.CommentCount)
            + FfiConverterOptionalTypeFeedReply.INSTANCE.AllocationSize(value.LatestComment);
    }

    public override void Write(FeedItem value, BigEndianStream stream)
    {
        FfiConverterString.INSTANCE.Write(value.RoomId, stream);
        FfiConverterString.INSTANCE.Write(value.RoomName, stream);
        FfiConverterOptionalString.INSTANCE.Write(value.RoomAvatar, stream);
        // The nested event is written by its own converter between the avatar and the count, so
        // its bytes sit in the middle of this record's bytes.
        FfiConverterTypeTimelineEvent.INSTANCE.Write(value.Event, stream);
        FfiConverterUInt32.INSTANCE.Write(value.CommentCount, stream);
        FfiConverterOptionalTypeFeedReply.INSTANCE.Write(value.LatestComment, stream);
    }
}
