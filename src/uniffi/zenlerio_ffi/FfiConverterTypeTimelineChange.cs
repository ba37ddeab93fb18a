/*
 * Converts TimelineChange values to and from a big-endian byte stream. Each variant is written as
 * an integer tag from 1 to 11, followed by its payload. Read turns a tag back into a variant and
 * reads its fields through the item, item-sequence and UInt32 converters. Write emits the same tag
 * and fields in the same order. AllocationSize adds the tag's 4 bytes to the payload sizes so a
 * buffer can be sized before Write fills it. The three switches must agree on tag numbers and
 * field order, or bytes produced by one side are misread by the other.
 */
namespace uniffi.zenlerio_ffi;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;

#pragma warning disable 8625

#pragma warning disable CS8602
#pragma warning disable CS8603
#pragma warning disable 660, 661


/// <summary>
/// Handles the TimelineChange variants by tag rather than through a generic enum mapping, because
/// most variants carry payloads that differ in kind: a list of items, a single item, an index, an
/// index plus an item, or nothing.
/// </summary>
internal class FfiConverterTypeTimelineChange : FfiConverterRustBuffer<TimelineChange>
{
    public override TimelineChange Read(BigEndianStream stream)
    {
        // The tag is read first and decides how many further fields follow. If the tag does not
        // match the payload that was written, every later read from this stream is shifted.
        var value = stream.ReadInt();
        switch (value)
        {
            // Reset and Append share the same payload shape, a sequence of items, and are
            // distinguished only by tag 1 versus 2.
            case 1:
                return new TimelineChange.Reset(FfiConverterSequenceTypeTimelineItem.INSTANCE.Read(stream));
            case 2:
                return new TimelineChange.Append(FfiConverterSequenceTypeTimelineItem.INSTANCE.Read(stream));
            case 3:
                // Clear, PopFront and PopBack carry no payload, so reading stops right after the
                // tag.
                return new TimelineChange.Clear();
            case 4:
                return new TimelineChange.PushFront(FfiConverterTypeTimelineItem.INSTANCE.Read(stream));
            case 5:
                return new TimelineChange.PushBack(FfiConverterTypeTimelineItem.INSTANCE.Read(stream));
            case 6:
                return new TimelineChange.PopFront();
            case 7:
                return new TimelineChange.PopBack();
            case 8:
                // C# evaluates arguments left to right, so the index is read before the item. This
                // matches the order Write uses for tag 8, and the same holds for Set with tag 9.
                return new TimelineChange.Insert(
                    FfiConverterUInt32.INSTANCE.Read(stream),
                    FfiConverterTypeTimelineItem.INSTANCE.Read(stream)
                    );
            case 9:
                return new TimelineChange.Set(
                    FfiConverterUInt32.INSTANCE.Read(stream),
                    FfiConverterTypeTimelineItem.INSTANCE.Read(stream)
                    );
            case 10:
                return new TimelineChange.Remove(FfiConverterUInt32.INSTANCE.Read(stream)
                    );
            case 11:
                return new TimelineChange.Truncate(FfiConverterUInt32.INSTANCE.Read(stream)
                    );
            default:
                // An unknown tag cannot be skipped, because its payload length is unknown. It is
                // reported as an InternalException instead of being guessed at.
                throw new InternalException($"invalid enum value '{value}' in FfiConverterTypeTimelineChange.Read()");
        }
    }

    /// <summary>
    /// Reports how many bytes Write will emit for this value. It must add exactly the fields Write
    /// writes for each variant so the buffer is neither too small nor oversized.
    /// </summary>
    public override int AllocationSize(TimelineChange value)
    {
        switch (value)
        {
            case TimelineChange.Reset:
                {
                    // The leading 4 covers the integer tag. The rest is whatever the sequence
                    // converter reports for the item list, so an empty list costs only the tag
                    // plus that converter's own minimum.
                    return 4 + FfiConverterSequenceTypeTimelineItem.INSTANCE.AllocationSize(((TimelineChange.Reset)value).Items);
                }
            case TimelineChange.Append:
                {
                    return 4 + FfiConverterSequenceTypeTimelineItem.INSTANCE.AllocationSize(((TimelineChange.Append)value).Items);
                }
            case TimelineChange.Clear:
                {
                    // Tag-only variants need just the 4 tag bytes, matching the single WriteInt in
                    // Write.
                    return 4;
                }
            case TimelineChange.PushFront:
                {
                    return 4 + FfiConverterTypeTimelineItem.INSTANCE.AllocationSize(((TimelineChange.PushFront)value).Item);
                }
            case TimelineChange.PushBack:
                {
                    return 4 + FfiConverterTypeTimelineItem.INSTANCE.AllocationSize(((TimelineChange.PushBack)value).Item);
                }
            case TimelineChange.PopFront:
                {
                    return 4;
                }
            case TimelineChange.PopBack:
                {
                    return 4;
                }
            case TimelineChange.Insert:
                {
                    // Insert sums three parts, for example tag 8 with index 3 and some item: 4 +
                    // the UInt32 size of 3 + the item's reported size.
                    return 4
                        + FfiConverterUInt32.INSTANCE.AllocationSize(((TimelineChange.Insert)value).Index) + FfiConverterTypeTimelineItem.INSTANCE.AllocationSize(((TimelineChange.Insert)value).Item);
                }
            case TimelineChange.Set:
                {
                    return 4
                        + FfiConverterUInt32.INSTANCE.AllocationSize(((TimelineChange.Set)value).Index) + FfiConverterTypeTimelineItem.INSTANCE.AllocationSize(((TimelineChange.Set)value).Item);
                }
            case TimelineChange.Remove:
                {
                    return 4
                        + FfiConverterUInt32.INSTANCE.AllocationSize(((TimelineChange.Remove)value).Index);
                }
            case TimelineChange.Truncate:
                {
                    return 4
                        + FfiConverterUInt32.INSTANCE.AllocationSize(((TimelineChange.Truncate)value).Length);
                }
            default:
                // Reached only for a null or unrecognised subtype, since every declared variant
                // has a case above.
                throw new InternalException($"invalid enum value '{value}' in FfiConverterTypeTimelineChange.AllocationSize()");
        }
    }

    /// <summary>
    /// Writes the tag and then the payload fields. The tag numbers and field order here are the
    /// contract that Read depends on.
    /// </summary>
    public override void Write(TimelineChange value, BigEndianStream stream)
    {
        switch (value)
        {
            case TimelineChange.Reset:
                {
                    // The tag must be written before any payload, because Read dispatches on it
                    // before touching the fields.
                    stream.WriteInt(1);
                    FfiConverterSequenceTypeTimelineItem.INSTANCE.Write(((TimelineChange.Reset)value).Items, stream);
                    break;
                }
            case TimelineChange.Append:
                {
                    stream.WriteInt(2);
                    FfiConverterSequenceTypeTimelineItem.INSTANCE.Write(((TimelineChange.Append)value).Items, stream);
                    break;
                }
            case TimelineChange.Clear:
                {
                    stream.WriteInt(3);
                    break;
                }
            case TimelineChange.PushFront:
                {
                    stream.WriteInt(4);
                    FfiConverterTypeTimelineItem.INSTANCE.Write(((TimelineChange.PushFront)value).Item, stream);
                    break;
                }
            case TimelineChange.PushBack:
                {
                    stream.WriteInt(5);
                    FfiConverterTypeTimelineItem.INSTANCE.Write(((TimelineChange.PushBack)value).Item, stream);
                    break;
                }
            case TimelineChange.PopFront:
                {
                    stream.WriteInt(6);
                    break;
                }
            case TimelineChange.PopBack:
                {
                    stream.WriteInt(7);
                    break;
                }
            case TimelineChange.Insert:
                {
                    stream.WriteInt(8);
                    // The index is written before the item to match the argument order in Read for
                    // tag 8.
                    FfiConverterUInt32.INSTANCE.Write(((TimelineChange.Insert)value).Index, stream);
                    FfiConverterTypeTimelineItem.INSTANCE.Write(((TimelineChange.Insert)value).Item, stream);
                    break;
                }
            case TimelineChange.Set:
                {
                    stream.WriteInt(9);
                    FfiConverterUInt32.INSTANCE.Write(((TimelineChange.Set)value).Index, stream);
                    FfiConverterTypeTimelineItem.INSTANCE.Write(((TimelineChange.Set)value).Item, stream);
                    break;
                }
            case TimelineChange.Remove:
                {
                    stream.WriteInt(10);
                    FfiConverterUInt32.INSTANCE.Write(((TimelineChange.Remove)value).Index, stream);
                    break;
                }
            case TimelineChange.Truncate:
                {
                    stream.WriteInt(11);
                    // Truncate writes its Length field under tag 11, while Remove writes an Index
                    // under tag 10. Both are single UInt32 payloads and are told apart only by the
                    // tag.
                    FfiConverterUInt32.INSTANCE.Write(((TimelineChange.Truncate)value).Length, stream);
                    break;
                }
            default:
                throw new InternalException($"invalid enum value '{value}' in FfiConverterTypeTimelineChange.Write()");
        }
    }

    /// <summary>
    /// A shared converter that other converters and callers use instead of creating new instances,
    /// since the class holds no per-call state.
    /// </summary>
    public static FfiConverterRustBuffer<TimelineChange> INSTANCE = new FfiConverterTypeTimelineChange();
}
