/*
 * Models the kinds of room-state change a timeline item can carry as a set of nested records, and
 * converts them to and from a big-endian byte stream. Each variant is encoded as a 4-byte integer
 * tag followed by its fields in declaration order. Read, AllocationSize and Write must agree on
 * tag numbers and field order, so a change to one has to be mirrored in the other two. All access
 * goes through the converter's shared INSTANCE.
 */
namespace uniffi.zenlerio_ffi;

using System;
using System.Runtime.CompilerServices;

/// <summary>
/// Base of the variants; only the nested records have a tag, so a plain instance of this base type
/// reaches the default branch of AllocationSize and Write and throws.
/// </summary>
internal record TimelineStateChange
{
    /// <summary>
    /// Name is read and written through the optional-string converter, unlike UserId, so it may
    /// arrive without a value.
    /// </summary>
    public record Membership(string UserId, string Name, uniffi.zenlerio_ffi.Membership Change) : TimelineStateChange;
    /// <summary>
    /// Old and New each go through the optional-string converter and are read in that order after
    /// UserId.
    /// </summary>
    public record DisplayName(string UserId, string Old, string New) : TimelineStateChange;
    public record Avatar(string UserId, string Name) : TimelineStateChange;
    public record RoomName(string Name) : TimelineStateChange;
    public record RoomTopic(string Topic) : TimelineStateChange;
    /// <summary>
    /// This and the following variants carry no fields and take only the 4-byte tag on the wire,
    /// using tags 6 through 9.
    /// </summary>
    public record RoomAvatar : TimelineStateChange { }
    public record RoomCreated : TimelineStateChange { }
    public record EncryptionEnabled : TimelineStateChange { }
    public record Other : TimelineStateChange { }
}

class FfiConverterTypeTimelineStateChange: FfiConverterRustBuffer<TimelineStateChange> {
    /// <summary>
    /// The converter keeps no instance state, so this single instance can serve every read and
    /// write.
    /// </summary>
    public static FfiConverterRustBuffer<TimelineStateChange> INSTANCE = new FfiConverterTypeTimelineStateChange();

    public override TimelineStateChange Read(BigEndianStream stream) {
        // The tag is read first; values 1 to 9 map to the variants in declaration order, so 4
        // yields RoomName after consuming one optional string.
        var value = stream.ReadInt();
        switch (value) {
            case 1:
            // Constructor arguments are evaluated left to right, so fields are consumed from the
            // stream in the same order Write emits them.
            return new TimelineStateChange.Membership(
                FfiConverterString.INSTANCE.Read(stream),
                FfiConverterOptionalString.INSTANCE.Read(stream),
                FfiConverterTypeMembership.INSTANCE.Read(stream)
            );
            case 2:
            return new TimelineStateChange.DisplayName(
                FfiConverterString.INSTANCE.Read(stream),
                FfiConverterOptionalString.INSTANCE.Read(stream),
                FfiConverterOptionalString.INSTANCE.Read(stream)
            );
            case 3:
            return new TimelineStateChange.Avatar(
                FfiConverterString.INSTANCE.Read(stream),
                FfiConverterOptionalString.INSTANCE.Read(stream)
            );
            case 4:
            return new TimelineStateChange.RoomName(
                FfiConverterOptionalString.INSTANCE.Read(stream)
            );
            case 5:
            return new TimelineStateChange.RoomTopic(
                FfiConverterOptionalString.INSTANCE.Read(stream)
            );
            case 6:
            return new TimelineStateChange.RoomAvatar();
            case 7:
            return new TimelineStateChange.RoomCreated();
            case 8:
            return new TimelineStateChange.EncryptionEnabled();
            case 9:
            return new TimelineStateChange.Other();
            default:
            // Any other tag means the bytes do not match this layout; throwing stops reading at a
            // misaligned position.
            throw new InternalException(String.Format("invalid enum value '{0}' in FfiConverterTypeTimelineStateChange.Read()", value));
        }
    }

    /// <summary>
    /// Returns the exact byte count Write will produce: 4 for the tag plus each field's own size.
    /// For Avatar, that is 4 plus the sizes that the string and optional-string converters report
    /// for UserId and Name.
    /// </summary>
    public override int AllocationSize(TimelineStateChange value) {
        switch (value) {
            case TimelineStateChange.Membership(
                var UserId,
                var Name,
                var Change
            ):
            return 4
                + FfiConverterString.INSTANCE.AllocationSize(UserId)
                + FfiConverterOptionalString.INSTANCE.AllocationSize(Name)
                + FfiConverterTypeMembership.INSTANCE.AllocationSize(Change);
            case TimelineStateChange.DisplayName(
                var UserId,
                var Old,
                var New
            ):
            return 4
                + FfiConverterString.INSTANCE.AllocationSize(UserId)
                + FfiConverterOptionalString.INSTANCE.AllocationSize(Old)
                + FfiConverterOptionalString.INSTANCE.AllocationSize(New);
            case TimelineStateChange.Avatar(
                var UserId,
                var Name
            ):
            return 4
                + FfiConverterString.INSTANCE.AllocationSize(UserId)
                + FfiConverterOptionalString.INSTANCE.AllocationSize(Name);
            case TimelineStateChange.RoomName(
                var Name
            ):
            return 4
                + FfiConverterOptionalString.INSTANCE.AllocationSize(Name);
            case TimelineStateChange.RoomTopic(
                var Topic
            ):
            return 4
                + FfiConverterOptionalString.INSTANCE.AllocationSize(Topic);
            // Variants without fields need only the tag.
            case TimelineStateChange.RoomAvatar:
            return 4;
            case TimelineStateChange.RoomCreated:
            return 4;
            case TimelineStateChange.EncryptionEnabled:
            return 4;
            case TimelineStateChange.Other:
            return 4;
            // A null value or a bare base record matches no case and lands here.
            default:
            throw new InternalException(String.Format("invalid enum value '{0}' in FfiConverterTypeTimelineStateChange.AllocationSize()", value));
        }
    }

    /// <summary>
    /// Emits the same tag numbers that Read expects, then each field in the order Read consumes
    /// them.
    /// </summary>
    public override void Write(TimelineStateChange value, BigEndianStream stream) {
        switch (value) {
            case TimelineStateChange.Membership(
                var UserId,
                var Name,
                var Change
            ):
            stream.WriteInt(1);
            FfiConverterString.INSTANCE.Write(UserId, stream);
            FfiConverterOptionalString.INSTANCE.Write(Name, stream);
            FfiConverterTypeMembership.INSTANCE.Write(Change, stream);
            break;
            case TimelineStateChange.DisplayName(
                var UserId,
                var Old,
                var New
            ):
            stream.WriteInt(2);
            FfiConverterString.INSTANCE.Write(UserId, stream);
            FfiConverterOptionalString.INSTANCE.Write(Old, stream);
            FfiConverterOptionalString.INSTANCE.Write(New, stream);
            break;
            case TimelineStateChange.Avatar(
                var UserId,
                var Name
            ):
            stream.WriteInt(3);
            FfiConverterString.INSTANCE.Write(UserId, stream);
            FfiConverterOptionalString.INSTANCE.Write(Name, stream);
            break;
            case TimelineStateChange.RoomName(
                var Name
            ):
            stream.WriteInt(4);
            FfiConverterOptionalString.INSTANCE.Write(Name, stream);
            break;
            case TimelineStateChange.RoomTopic(
                var Topic
            ):
            stream.WriteInt(5);
            FfiConverterOptionalString.INSTANCE.Write(Topic, stream);
            break;
            case TimelineStateChange.RoomAvatar:
            stream.WriteInt(6);
            break;
            case TimelineStateChange.RoomCreated:
            stream.WriteInt(7);
            break;
            case TimelineStateChange.EncryptionEnabled:
            stream.WriteInt(8);
            break;
            case TimelineStateChange.Other:
            stream.WriteInt(9);
            break;
            // As in AllocationSize, an unmatched value throws before anything is written to the
            // stream.
            default:
            throw new InternalException(String.Format("invalid enum value '{0}' in FfiConverterTypeTimelineStateChange.Write()", value));
        }
    }
}
