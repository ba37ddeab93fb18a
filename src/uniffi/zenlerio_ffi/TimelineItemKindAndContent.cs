/*
 * Converts two timeline tagged unions and one timeline enum to and from a byte stream. Each record
 * hierarchy or enum is paired with a stateless converter that has three methods. Read,
 * AllocationSize and Write must agree on one layout: a four-byte integer tag numbered from 1 in
 * declaration order, then each variant's fields in declaration order, each through its own
 * converter. Nested types such as TimelineEvent and TimelineStateChange go to their own
 * converters' INSTANCE, so a change to any layout must be made in all three methods at once.
 */
namespace uniffi.zenlerio_ffi;

using System;
using System.Runtime.CompilerServices;

#nullable enable


/// <summary>
/// Base of a closed set of four item shapes. The converter below tells them apart only by runtime
/// type, so a new subrecord needs a new tag and a matching case in Read, AllocationSize and Write.
/// </summary>
record TimelineItemKind
{
    
    /// <summary>
    /// Tag 1 on the wire. The timestamp follows the tag as an unsigned 64-bit value through
    /// FfiConverterUInt64.
    /// </summary>
    public record DateDivider(
        ulong TimestampMs
    ) : TimelineItemKind
    {}

    
    /// <summary>
    /// Tag 2 with no payload, so its encoded form is the four-byte tag alone.
    /// </summary>
    public record ReadMarker
(    ) : TimelineItemKind
    {}

    
    /// <summary>
    /// Tag 3 with no payload. Like ReadMarker, it takes exactly four bytes.
    /// </summary>
    public record TimelineStart
(    ) : TimelineItemKind
    {}

    
    /// <summary>
    /// Tag 4. The wrapped event's bytes follow the tag, and FfiConverterTypeTimelineEvent handles
    /// them.
    /// </summary>
    public record Event(
        uniffi.zenlerio_ffi.TimelineEvent EventValue
    ) : TimelineItemKind
    {}
}

/// <summary>
/// Holds no fields apart from the shared instance, so one object can serve every read and write of
/// TimelineItemKind.
/// </summary>
class FfiConverterTypeTimelineItemKind: FfiConverterRustBuffer<TimelineItemKind> {
    /// <summary>
    /// Declared as the base converter type, so callers reach Read, AllocationSize and Write only
    /// through the overrides below.
    /// </summary>
    public static FfiConverterRustBuffer<TimelineItemKind> INSTANCE = new FfiConverterTypeTimelineItemKind();

    /// <summary>
    /// Consumes the tag first, then exactly the payload for that tag, which leaves the stream at
    /// the first byte after this value. For example, tag 1 consumes a further 64-bit timestamp,
    /// while tag 2 consumes nothing more.
    /// </summary>
    public override TimelineItemKind Read(BigEndianStream stream) {
        var value = stream.ReadInt();
        switch(value) {
            case 1: return new TimelineItemKind.DateDivider(FfiConverterUInt64.INSTANCE.Read(stream));
            case 2: return new TimelineItemKind.ReadMarker();
            case 3: return new TimelineItemKind.TimelineStart();
            case 4: return new TimelineItemKind.Event(FfiConverterTypeTimelineEvent.INSTANCE.Read(stream));
            // Any tag outside 1 to 4, such as 0 or 5, throws here after the four tag bytes are
            // consumed but before any payload is read.
            default: throw new InternalException(String.Format("invalid enum value '{0}' in FfiConverterTypeTimelineItemKind.Read()", value));
        }
    }

    /// <summary>
    /// Returns the exact byte count Write produces: 4 for the tag plus the payload size reported by
    /// each field's converter. Unit variants return 4.
    /// </summary>
    public override int AllocationSize(TimelineItemKind value) {
        switch(value) {
            case TimelineItemKind.DateDivider variant_value: {
                return 4
                + FfiConverterUInt64.INSTANCE.AllocationSize(variant_value.TimestampMs);
            }
            // Matched by type alone with no binding, because ReadMarker has no fields to measure.
            case TimelineItemKind.ReadMarker: {
                return 4;
            }
            case TimelineItemKind.TimelineStart: {
                return 4;
            }
            case TimelineItemKind.Event variant_value: {
                return 4
                + FfiConverterTypeTimelineEvent.INSTANCE.AllocationSize(variant_value.EventValue);
            }
            // Type patterns never match null, so a null value throws here, as does any subclass
            // not listed above.
            default: throw new InternalException(String.Format("invalid enum value '{0}' in FfiConverterTypeTimelineItemKind.AllocationSize()", value));
        }
    }

    /// <summary>
    /// Writes the tag before the payload, because Read switches on the tag to decide which fields
    /// to consume next. Swapping the two would desynchronise every value after this one in the
    /// stream.
    /// </summary>
    public override void Write(TimelineItemKind value, BigEndianStream stream) {
        switch(value) {
            case TimelineItemKind.DateDivider variant_value: {
                // Must stay equal to the `case 1` tag in Read, or a round trip would decode a
                // different variant.
                stream.WriteInt(1);
                FfiConverterUInt64.INSTANCE.Write(variant_value.TimestampMs, stream);
                break;
            }
            case TimelineItemKind.ReadMarker: {
                stream.WriteInt(2);
                break;
            }
            case TimelineItemKind.TimelineStart: {
                stream.WriteInt(3);
                break;
            }
            case TimelineItemKind.Event variant_value: {
                // Tag 4 is followed by the whole nested event encoding, which the TimelineEvent
                // converter sizes and writes itself.
                stream.WriteInt(4);
                FfiConverterTypeTimelineEvent.INSTANCE.Write(variant_value.EventValue, stream);
                break;
            }
            default: throw new InternalException(String.Format("invalid enum value '{0}' in FfiConverterTypeTimelineItemKind.Write()", value));
        }
    }
}


/// <summary>
/// In C# the underlying values are 0, 1 and 2 in declaration order. The wire tags are 1, 2 and 3,
/// so the converter maps each member explicitly instead of casting.
/// </summary>
enum TimelineSendState {
    
    Sending,
    
    Sent,
    
    Failed
}

/// <summary>
/// Encodes each member as a bare four-byte tag with no payload.
/// </summary>
class FfiConverterTypeTimelineSendState: FfiConverterRustBuffer<TimelineSendState> {
    public static FfiConverterTypeTimelineSendState INSTANCE = new FfiConverterTypeTimelineSendState();

    /// <summary>
    /// Maps tag 1 to Sending, 2 to Sent and 3 to Failed. Any other tag, including 0, throws.
    /// </summary>
    public override TimelineSendState Read(BigEndianStream stream) {
        var value = stream.ReadInt();
        switch(value) {
            case 1: return TimelineSendState.Sending;
            case 2: return TimelineSendState.Sent;
            case 3: return TimelineSendState.Failed;
            default: throw new InternalException(String.Format("invalid enum value '{0}' in FfiConverterTypeTimelineSendState.Read()", value));
        }
    }

    /// <summary>
    /// The answer is always 4, whatever the value, because only the tag is written.
    /// </summary>
    public override int AllocationSize(TimelineSendState value) {
        return 4;
    }

    /// <summary>
    /// For example, Sent has underlying value 1 but is written as tag 2, which Read maps back to
    /// Sent.
    /// </summary>
    public override void Write(TimelineSendState value, BigEndianStream stream) {
        switch(value) {
            case TimelineSendState.Sending: { 
                stream.WriteInt(1);
                break;
            }
            case TimelineSendState.Sent: { 
                stream.WriteInt(2);
                break;
            }
            case TimelineSendState.Failed: { 
                stream.WriteInt(3);
                break;
            }
            // Reached by any integer cast to TimelineSendState that is not one of the three
            // members, for example (TimelineSendState)7.
            default: throw new InternalException(String.Format("invalid enum value '{0}' in FfiConverterTypeTimelineSendState.Write()", value));
        }
    }
}


/**
 * Typed content shape of a timeline event.
 */

record TimelineContent
{
    /// <summary>
    /// Text, Notice and Emote share one layout: a required body string, then an optional HTML
    /// string. Only their tags differ (1, 2 and 3).
    /// </summary>
    public record Text
(
    string Body, 
    string? Html
) : TimelineContent
{}
    public record Notice
(
    string Body, 
    string? Html
) : TimelineContent
{}
    public record Emote
(
    string Body, 
    string? Html
) : TimelineContent
{}
    /// <summary>
    /// Tag 4. Nullable fields use the Optional converters and non-null fields use the plain ones,
    /// so a field's nullability decides which converter encodes it.
    /// </summary>
    public record Image
(
    string? Caption, 
    string Source, 
    string Original, 
    uint? Width, 
    uint? Height, 
    string Name, 
    ulong? Size, 
    string? Mime
) : TimelineContent
{}
    /// <summary>
    /// Tag 5. It has nine fields, and Name comes after the two optional 64-bit values, not before
    /// them as it does in Image.
    /// </summary>
    public record Video
(
    string? Caption, 
    string Source, 
    string? Thumbnail, 
    uint? Width, 
    uint? Height, 
    ulong? DurationMs, 
    ulong? Size, 
    string Name, 
    string? Mime
) : TimelineContent
{}
    /// <summary>
    /// Tag 6. Caption is a non-null string here, unlike in Image and Video. The waveform goes
    /// through the UInt16 sequence converter, and Voice comes last as a boolean.
    /// </summary>
    public record Audio
(
    string Caption, 
    string Source, 
    ulong? DurationMs, 
    ushort[] Waveform, 
    bool Voice
) : TimelineContent
{}
    /// <summary>
    /// Tag 7, with the layout name, source, optional size, optional MIME.
    /// </summary>
    public record File
(
    string Name, 
    string Source, 
    ulong? Size, 
    string? Mime
) : TimelineContent
{}
    /// <summary>
    /// Tag 8. GeoUri is required here, while in LiveLocation (tag 9) it is optional and follows the
    /// IsLive boolean.
    /// </summary>
    public record Location
(
    string GeoUri, 
    string? Description
) : TimelineContent
{}
    public record LiveLocation
(
    bool IsLive, 
    string? GeoUri
) : TimelineContent
{}
    /// <summary>
    /// Tag 10, with the layout body, source, optional width, optional height.
    /// </summary>
    public record Sticker
(
    string Body, 
    string Source, 
    uint? Width, 
    uint? Height
) : TimelineContent
{}
    
    /// <summary>
    /// Tag 11. Only the question string follows the tag.
    /// </summary>
    public record Poll(
        string Question
    ) : TimelineContent
    {}
    
    /// <summary>
    /// Tag 12 with no payload. It is encoded as the four-byte tag alone.
    /// </summary>
    public record Redacted
(    ) : TimelineContent
    {}
    
    /// <summary>
    /// Tag 13 with no payload.
    /// </summary>
    public record UnableToDecrypt
(    ) : TimelineContent
    {}
    
    /// <summary>
    /// Tag 14. The nested change follows the tag and is encoded by
    /// FfiConverterTypeTimelineStateChange.
    /// </summary>
    public record State(
        TimelineStateChange Change
    ) : TimelineContent
    {}
    
    /// <summary>
    /// Tag 15 with no payload. It is the last tag, so any value read above 15 is rejected.
    /// </summary>
    public record Other
(    ) : TimelineContent
    {}
}

/// <summary>
/// Stateless converter for the fifteen TimelineContent shapes. It uses the same tag-then-fields
/// layout as the item-kind converter.
/// </summary>
class FfiConverterTypeTimelineContent: FfiConverterRustBuffer<TimelineContent> {
    public static FfiConverterRustBuffer<TimelineContent> INSTANCE = new FfiConverterTypeTimelineContent();

    /// <summary>
    /// Reads the tag, then builds the variant by calling its field converters directly as
    /// constructor arguments. C# evaluates arguments left to right, so the fields are consumed in
    /// the same order Write emitted them.
    /// </summary>
    public override TimelineContent Read(BigEndianStream stream) {
        var value = stream.ReadInt();
        switch(value) {
            case 1: return new TimelineContent.Text(
                FfiConverterString.INSTANCE.Read(stream),
                FfiConverterOptionalString.INSTANCE.Read(stream)
                );
            case 2: return new TimelineContent.Notice(
                FfiConverterString.INSTANCE.Read(stream),
                FfiConverterOptionalString.INSTANCE.Read(stream)
                );
            case 3: return new TimelineContent.Emote(
                FfiConverterString.INSTANCE.Read(stream),
                FfiConverterOptionalString.INSTANCE.Read(stream)
                );
            // The eight reads must stay in this order, because each one advances the stream.
            // Swapping two arguments of different types, such as the optional 32-bit width and the
            // string name, would misread every byte after them.
            case 4: return new TimelineContent.Image(
                FfiConverterOptionalString.INSTANCE.Read(stream),
                FfiConverterString.INSTANCE.Read(stream),
                FfiConverterString.INSTANCE.Read(stream),
                FfiConverterOptionalUInt32.INSTANCE.Read(stream),
                FfiConverterOptionalUInt32.INSTANCE.Read(stream),
                FfiConverterString.INSTANCE.Read(stream),
                FfiConverterOptionalUInt64.INSTANCE.Read(stream),
                FfiConverterOptionalString.INSTANCE.Read(stream)
                );
            case 5: return new TimelineContent.Video(
                FfiConverterOptionalString.INSTANCE.Read(stream),
                FfiConverterString.INSTANCE.Read(stream),
                FfiConverterOptionalString.INSTANCE.Read(stream),
                FfiConverterOptionalUInt32.INSTANCE.Read(stream),
                FfiConverterOptionalUInt32.INSTANCE.Read(stream),
                FfiConverterOptionalUInt64.INSTANCE.Read(stream),
                FfiConverterOptionalUInt64.INSTANCE.Read(stream),
                FfiConverterString.INSTANCE.Read(stream),
                FfiConverterOptionalString.INSTANCE.Read(stream)
                );
            // The sequence converter consumes the whole waveform before the final boolean is read,
            // so Voice is always the last thing read for tag 6.
            case 6: return new TimelineContent.Audio(
                FfiConverterString.INSTANCE.Read(stream),
                FfiConverterString.INSTANCE.Read(stream),
                FfiConverterOptionalUInt64.INSTANCE.Read(stream),
                FfiConverterSequenceUInt16.INSTANCE.Read(stream),
                FfiConverterBoolean.INSTANCE.Read(stream)
                );
            case 7: return new TimelineContent.File(
                FfiConverterString.INSTANCE.Read(stream),
                FfiConverterString.INSTANCE.Read(stream),
                FfiConverterOptionalUInt64.INSTANCE.Read(stream),
                FfiConverterOptionalString.INSTANCE.Read(stream)
                );
            case 8: return new TimelineContent.Location(
                FfiConverterString.INSTANCE.Read(stream),
                FfiConverterOptionalString.INSTANCE.Read(stream)
                );
            case 9: return new TimelineContent.LiveLocation(
                FfiConverterBoolean.INSTANCE.Read(stream),
                FfiConverterOptionalString.INSTANCE.Read(stream)
                );
            case 10: return new TimelineContent.Sticker(
                FfiConverterString.INSTANCE.Read(stream),
                FfiConverterString.INSTANCE.Read(stream),
                FfiConverterOptionalUInt32.INSTANCE.Read(stream),
                FfiConverterOptionalUInt32.INSTANCE.Read(stream)
                );
            // Tag 11 reads exactly one string, matching the single Question field Write emits.
            case 11: return new TimelineContent.Poll(FfiConverterString.INSTANCE.Read(stream));
            case 12: return new TimelineContent.Redacted();
            case 13: return new TimelineContent.UnableToDecrypt();
            case 14: return new TimelineContent.State(FfiConverterTypeTimelineStateChange.INSTANCE.Read(stream));
            case 15: return new TimelineContent.Other();
            // Any tag that is 0, negative or above 15 throws. The payload that should follow is
            // not consumed.
            default: throw new InternalException(String.Format("invalid enum value '{0}' in FfiConverterTypeTimelineContent.Read()", value));
        }
    }

    /// <summary>
    /// Sums 4 for the tag with each field's converter size, in the same field order Write uses. For
    /// example, Other returns 4 and Poll returns 4 plus the string size of Question.
    /// </summary>
    public override int AllocationSize(TimelineContent value) {
        switch(value) {
            case TimelineContent.Text variant_value: {
                return 4
                + FfiConverterString.INSTANCE.AllocationSize(variant_value.Body)
                + FfiConverterOptionalString.INSTANCE.AllocationSize(variant_value.Html);
            }
            case TimelineContent.Notice variant_value: {
                return 4
                + FfiConverterString.INSTANCE.AllocationSize(variant_value.Body)
                + FfiConverterOptionalString.INSTANCE.AllocationSize(variant_value.Html);
            }
            case TimelineContent.Emote variant_value: {
                return 4
                + FfiConverterString.INSTANCE.AllocationSize(variant_value.Body)
                + FfiConverterOptionalString.INSTANCE.AllocationSize(variant_value.Html);
            }
            // Lists the same eight converters as Read and Write for Image. If a field is added to
            // Image without a matching term here, the reported size no longer equals the bytes
            // actually written.
            case TimelineContent.Image variant_value: {
                return 4
                + FfiConverterOptionalString.INSTANCE.AllocationSize(variant_value.Caption)
                + FfiConverterString.INSTANCE.AllocationSize(variant_value.Source)
                + FfiConverterString.INSTANCE.AllocationSize(variant_value.Original)
                + FfiConverterOptionalUInt32.INSTANCE.AllocationSize(variant_value.Width)
                + FfiConverterOptionalUInt32.INSTANCE.AllocationSize(variant_value.Height)
                + FfiConverterString.INSTANCE.AllocationSize(variant_value.Name)
                + FfiConverterOptionalUInt64.INSTANCE.AllocationSize(variant_value.Size)
                + FfiConverterOptionalString.INSTANCE.AllocationSize(variant_value.Mime);
            }
            case TimelineContent.Video variant_value: {
                return 4
                + FfiConverterOptionalString.INSTANCE.AllocationSize(variant_value.Caption)
                + FfiConverterString.INSTANCE.AllocationSize(variant_value.Source)
                + FfiConverterOptionalString.INSTANCE.AllocationSize(variant_value.Thumbnail)
                + FfiConverterOptionalUInt32.INSTANCE.AllocationSize(variant_value.Width)
                + FfiConverterOptionalUInt32.INSTANCE.AllocationSize(variant_value.Height)
                + FfiConverterOptionalUInt64.INSTANCE.AllocationSize(variant_value.DurationMs)
                + FfiConverterOptionalUInt64.INSTANCE.AllocationSize(variant_value.Size)
                + FfiConverterString.INSTANCE.AllocationSize(variant_value.Name)
                + FfiConverterOptionalString.INSTANCE.AllocationSize(variant_value.Mime);
            }
            case TimelineContent.Audio variant_value: {
                return 4
                + FfiConverterString.INSTANCE.AllocationSize(variant_value.Caption)
                + FfiConverterString.INSTANCE.AllocationSize(variant_value.Source)
                + FfiConverterOptionalUInt64.INSTANCE.AllocationSize(variant_value.DurationMs)
                + FfiConverterSequenceUInt16.INSTANCE.AllocationSize(variant_value.Waveform)
                + FfiConverterBoolean.INSTANCE.AllocationSize(variant_value.Voice);
            }
            case TimelineContent.File variant_value: {
                return 4
                + FfiConverterString.INSTANCE.AllocationSize(variant_value.Name)
                + FfiConverterString.INSTANCE.AllocationSize(variant_value.Source)
                + FfiConverterOptionalUInt64.INSTANCE.AllocationSize(variant_value.Size)
                + FfiConverterOptionalString.INSTANCE.AllocationSize(variant_value.Mime);
            }
            case TimelineContent.Location variant_value: {
                return 4
                + FfiConverterString.INSTANCE.AllocationSize(variant_value.GeoUri)
                + FfiConverterOptionalString.INSTANCE.AllocationSize(variant_value.Description);
            }
            case TimelineContent.LiveLocation variant_value: {
                return 4
                + FfiConverterBoolean.INSTANCE.AllocationSize(variant_value.IsLive)
                + FfiConverterOptionalString.INSTANCE.AllocationSize(variant_value.GeoUri);
            }
            case TimelineContent.Sticker variant_value: {
                return 4
                + FfiConverterString.INSTANCE.AllocationSize(variant_value.Body)
                + FfiConverterString.INSTANCE.AllocationSize(variant_value.Source)
                + FfiConverterOptionalUInt32.INSTANCE.AllocationSize(variant_value.Width)
                + FfiConverterOptionalUInt32.INSTANCE.AllocationSize(variant_value.Height);
            }
            case TimelineContent.Poll variant_value: {
                return 4
                + FfiConverterString.INSTANCE.AllocationSize(variant_value.Question);
            }
            // Redacted, UnableToDecrypt and Other all carry no fields, so each is exactly the
            // four-byte tag.
            case TimelineContent.Redacted: {
                return 4;
            }
            case TimelineContent.UnableToDecrypt: {
                return 4;
            }
            case TimelineContent.State variant_value: {
                return 4
                + FfiConverterTypeTimelineStateChange.INSTANCE.AllocationSize(variant_value.Change);
            }
            case TimelineContent.Other: {
                return 4;
            }
            // A null content value, or a subclass not listed, matches no type pattern and throws
            // here.
            default: throw new InternalException(String.Format("invalid enum value '{0}' in FfiConverterTypeTimelineContent.AllocationSize()", value));
        }
    }

    /// <summary>
    /// Writes the variant's tag, then each field through the same converter Read uses at that
    /// position. This keeps a round trip through Read returning an equal record.
    /// </summary>
    public override void Write(TimelineContent value, BigEndianStream stream) {
        switch(value) {
            case TimelineContent.Text variant_value: {
                stream.WriteInt(1);
                FfiConverterString.INSTANCE.Write(variant_value.Body, stream);
                FfiConverterOptionalString.INSTANCE.Write(variant_value.Html, stream);
                break;
            }
            case TimelineContent.Notice variant_value: {
                stream.WriteInt(2);
                FfiConverterString.INSTANCE.Write(variant_value.Body, stream);
                FfiConverterOptionalString.INSTANCE.Write(variant_value.Html, stream);
                break;
            }
            case TimelineContent.Emote variant_value: {
                stream.WriteInt(3);
                FfiConverterString.INSTANCE.Write(variant_value.Body, stream);
                FfiConverterOptionalString.INSTANCE.Write(variant_value.Html, stream);
                break;
            }
            // This field order must mirror the tag 4 branch of Read: optional caption, source,
            // original, two optional widths/heights, name, optional size, optional MIME.
            case TimelineContent.Image variant_value: {
                stream.WriteInt(4);
                FfiConverterOptionalString.INSTANCE.Write(variant_value.Caption, stream);
                FfiConverterString.INSTANCE.Write(variant_value.Source, stream);
                FfiConverterString.INSTANCE.Write(variant_value.Original, stream);
                FfiConverterOptionalUInt32.INSTANCE.Write(variant_value.Width, stream);
                FfiConverterOptionalUInt32.INSTANCE.Write(variant_value.Height, stream);
                FfiConverterString.INSTANCE.Write(variant_value.Name, stream);
                FfiConverterOptionalUInt64.INSTANCE.Write(variant_value.Size, stream);
                FfiConverterOptionalString.INSTANCE.Write(variant_value.Mime, stream);
                break;
            }
            case TimelineContent.Video variant_value: {
                stream.WriteInt(5);
                FfiConverterOptionalString.INSTANCE.Write(variant_value.Caption, stream);
                FfiConverterString.INSTANCE.Write(variant_value.Source, stream);
                FfiConverterOptionalString.INSTANCE.Write(variant_value.Thumbnail, stream);
                FfiConverterOptionalUInt32.INSTANCE.Write(variant_value.Width, stream);
                FfiConverterOptionalUInt32.INSTANCE.Write(variant_value.Height, stream);
                FfiConverterOptionalUInt64.INSTANCE.Write(variant_value.DurationMs, stream);
                FfiConverterOptionalUInt64.INSTANCE.Write(variant_value.Size, stream);
                FfiConverterString.INSTANCE.Write(variant_value.Name, stream);
                FfiConverterOptionalString.INSTANCE.Write(variant_value.Mime, stream);
                break;
            }
            case TimelineContent.Audio variant_value: {
                stream.WriteInt(6);
                FfiConverterString.INSTANCE.Write(variant_value.Caption, stream);
                FfiConverterString.INSTANCE.Write(variant_value.Source, stream);
                FfiConverterOptionalUInt64.INSTANCE.Write(variant_value.DurationMs, stream);
                // The waveform array is handed to the UInt16 sequence converter as a whole. Voice
                // follows it, as Read expects.
                FfiConverterSequenceUInt16.INSTANCE.Write(variant_value.Waveform, stream);
                FfiConverterBoolean.INSTANCE.Write(variant_value.Voice, stream);
                break;
            }
            case TimelineContent.File variant_value: {
                stream.WriteInt(7);
                FfiConverterString.INSTANCE.Write(variant_value.Name, stream);
                FfiConverterString.INSTANCE.Write(variant_value.Source, stream);
                FfiConverterOptionalUInt64.INSTANCE.Write(variant_value.Size, stream);
                FfiConverterOptionalString.INSTANCE.Write(variant_value.Mime, stream);
                break;
            }
            case TimelineContent.Location variant_value: {
                stream.WriteInt(8);
                FfiConverterString.INSTANCE.Write(variant_value.GeoUri, stream);
                FfiConverterOptionalString.INSTANCE.Write(variant_value.Description, stream);
                break;
            }
            case TimelineContent.LiveLocation variant_value: {
                stream.WriteInt(9);
                FfiConverterBoolean.INSTANCE.Write(variant_value.IsLive, stream);
                FfiConverterOptionalString.INSTANCE.Write(variant_value.GeoUri, stream);
                break;
            }
            case TimelineContent.Sticker variant_value: {
                stream.WriteInt(10);
                FfiConverterString.INSTANCE.Write(variant_value.Body, stream);
                FfiConverterString.INSTANCE.Write(variant_value.Source, stream);
                FfiConverterOptionalUInt32.INSTANCE.Write(variant_value.Width, stream);
                FfiConverterOptionalUInt32.INSTANCE.Write(variant_value.Height, stream);
                break;
            }
            case TimelineContent.Poll variant_value: {
                stream.WriteInt(11);
                FfiConverterString.INSTANCE.Write(variant_value.Question, stream);
                break;
            }
            // Only the tag is written for variants with no fields. The next value in the stream
            // starts right after these four bytes.
            case TimelineContent.Redacted: {
                stream.WriteInt(12);
                break;
            }
            case TimelineContent.UnableToDecrypt: {
                stream.WriteInt(13);
                break;
            }
            case TimelineContent.State variant_value: {
                stream.WriteInt(14);
                // The nested converter writes the whole state change after tag 14. Its size is
                // counted by the matching term in AllocationSize.
                FfiConverterTypeTimelineStateChange.INSTANCE.Write(variant_value.Change, stream);
                break;
            }
            case TimelineContent.Other: {
                stream.WriteInt(15);
                break;
            }
            // Throws for null or an unlisted subclass before anything is written, so no partial
            // value reaches the stream.
            default: throw new InternalException(String.Format("invalid enum value '{0}' in FfiConverterTypeTimelineContent.Write()", value));
        }
    }
}
