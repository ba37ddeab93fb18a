/*
 * Converts optional values and arrays of the program's types to and from a byte layout read from
 * and written to a BigEndianStream. Each class hands the actual payload to another converter's
 * shared INSTANCE and adds only the framing. For optionals that framing is a single presence byte
 * before the payload; for arrays it is a count before the elements, which follow in index order.
 * Within every class, Read, AllocationSize and Write must describe the same bytes, so
 * AllocationSize counts exactly what Write emits. The only shared state is the static INSTANCE
 * fields.
 */
using System.Linq;

namespace uniffi.zenlerio_ffi {

    /// <summary>
    /// Maps an optional AppUpdate to a one-byte presence tag that is followed, only when a value is
    /// present, by the bytes FfiConverterTypeAppUpdate produces for it.
    /// </summary>
    internal class FfiConverterOptionalTypeAppUpdate: FfiConverterRustBuffer<AppUpdate?> {
        /// <summary>
        /// Only a tag of 0 means absent; any other tag byte counts as present. In that case the
        /// payload is decoded from the position right after the tag, while a 0 tag consumes that
        /// one byte and nothing more.
        /// </summary>
        public override AppUpdate? Read(BigEndianStream stream) {
            if (stream.ReadByte() == 0) {
                return null;
            }
            return FfiConverterTypeAppUpdate.INSTANCE.Read(stream);
        }

        /// <summary>
        /// Counts the tag byte plus the inner size, which matches Write byte for byte. Null gives
        /// 1, and a value whose inner converter reports 20 bytes gives 21.
        /// </summary>
        public override int AllocationSize(AppUpdate? value) {
            if (value == null) {
                return 1;
            } else {
                return 1 + FfiConverterTypeAppUpdate.INSTANCE.AllocationSize(value);
            }
        }

        /// <summary>
        /// Writes 0 for null, or 1 followed by the payload. The payload must come straight after
        /// the tag because Read decodes it from the next position.
        /// </summary>
        public override void Write(AppUpdate? value, BigEndianStream stream) {
            if (value == null) {
                stream.WriteByte(0);
            } else {
                stream.WriteByte(1);
                FfiConverterTypeAppUpdate.INSTANCE.Write(value, stream);
            }
        }

        /// <summary>
        /// Shared instance that other converters use through INSTANCE; the class keeps no per-call
        /// state, so one instance serves every call.
        /// </summary>
        public static FfiConverterOptionalTypeAppUpdate INSTANCE = new FfiConverterOptionalTypeAppUpdate();
    }

    /// <summary>
    /// Applies the same tag-then-payload layout to FeedReply and delegates the payload to
    /// FfiConverterTypeFeedReply.
    /// </summary>
    internal class FfiConverterOptionalTypeFeedReply: FfiConverterRustBuffer<FeedReply?> {
        /// <summary>
        /// The tag is read before anything else. A stream holding only a 0 byte here yields null
        /// and leaves the inner converter untouched.
        /// </summary>
        public override FeedReply? Read(BigEndianStream stream) {
            if (stream.ReadByte() == 0) {
                return null;
            }
            return FfiConverterTypeFeedReply.INSTANCE.Read(stream);
        }

        /// <summary>
        /// The leading 1 is the tag byte that Write emits in both of its branches, so a null costs
        /// exactly that byte.
        /// </summary>
        public override int AllocationSize(FeedReply? value) {
            if (value == null) {
                return 1;
            } else {
                return 1 + FfiConverterTypeFeedReply.INSTANCE.AllocationSize(value);
            }
        }

        /// <summary>
        /// The 1 written here is the value Read tests against 0, and any nonzero byte would decode
        /// the same way.
        /// </summary>
        public override void Write(FeedReply? value, BigEndianStream stream) {
            if (value == null) {
                stream.WriteByte(0);
            } else {
                stream.WriteByte(1);
                FfiConverterTypeFeedReply.INSTANCE.Write(value, stream);
            }
        }

        public static FfiConverterOptionalTypeFeedReply INSTANCE = new FfiConverterOptionalTypeFeedReply();
    }

    /// <summary>
    /// Wraps GeoLocation in the presence-tag framing and leaves the payload encoding to
    /// FfiConverterTypeGeoLocation.
    /// </summary>
    internal class FfiConverterOptionalTypeGeoLocation: FfiConverterRustBuffer<GeoLocation?> {
        /// <summary>
        /// Returns null without reading further when the tag is 0. Otherwise it returns whatever
        /// the GeoLocation converter reads.
        /// </summary>
        public override GeoLocation? Read(BigEndianStream stream) {
            if (stream.ReadByte() == 0) {
                return null;
            }
            return FfiConverterTypeGeoLocation.INSTANCE.Read(stream);
        }

        /// <summary>
        /// Returns 1 for null, or 1 plus the GeoLocation payload size. The extra byte keeps the
        /// total in step with the tag that Write emits.
        /// </summary>
        public override int AllocationSize(GeoLocation? value) {
            if (value == null) {
                return 1;
            } else {
                return 1 + FfiConverterTypeGeoLocation.INSTANCE.AllocationSize(value);
            }
        }

        /// <summary>
        /// The tag precedes the payload so that Read can decide whether to call the inner converter
        /// at all.
        /// </summary>
        public override void Write(GeoLocation? value, BigEndianStream stream) {
            if (value == null) {
                stream.WriteByte(0);
            } else {
                stream.WriteByte(1);
                FfiConverterTypeGeoLocation.INSTANCE.Write(value, stream);
            }
        }

        public static FfiConverterOptionalTypeGeoLocation INSTANCE = new FfiConverterOptionalTypeGeoLocation();
    }

    /// <summary>
    /// Optional wrapper for LastMessage that uses one presence byte and then the
    /// FfiConverterTypeLastMessage payload when a value exists.
    /// </summary>
    internal class FfiConverterOptionalTypeLastMessage: FfiConverterRustBuffer<LastMessage?> {
        /// <summary>
        /// Decodes the payload only after a nonzero tag, so the stream position ends directly after
        /// the tag when the tag is 0.
        /// </summary>
        public override LastMessage? Read(BigEndianStream stream) {
            if (stream.ReadByte() == 0) {
                return null;
            }
            return FfiConverterTypeLastMessage.INSTANCE.Read(stream);
        }

        /// <summary>
        /// Adds the one tag byte to the inner size. For example, an inner size of 12 gives 13, and
        /// null gives 1.
        /// </summary>
        public override int AllocationSize(LastMessage? value) {
            if (value == null) {
                return 1;
            } else {
                return 1 + FfiConverterTypeLastMessage.INSTANCE.AllocationSize(value);
            }
        }

        /// <summary>
        /// Emits exactly the bytes that AllocationSize counted: 0 alone, or 1 followed by the
        /// payload.
        /// </summary>
        public override void Write(LastMessage? value, BigEndianStream stream) {
            if (value == null) {
                stream.WriteByte(0);
            } else {
                stream.WriteByte(1);
                FfiConverterTypeLastMessage.INSTANCE.Write(value, stream);
            }
        }

        public static FfiConverterOptionalTypeLastMessage INSTANCE = new FfiConverterOptionalTypeLastMessage();
    }

    /// <summary>
    /// Optional wrapper for LinkCheck with the same single presence byte and the payload delegated
    /// to FfiConverterTypeLinkCheck.
    /// </summary>
    internal class FfiConverterOptionalTypeLinkCheck: FfiConverterRustBuffer<LinkCheck?> {
        /// <summary>
        /// A 0 tag yields null. Any other value leads into reading the LinkCheck payload
        /// immediately after it.
        /// </summary>
        public override LinkCheck? Read(BigEndianStream stream) {
            if (stream.ReadByte() == 0) {
                return null;
            }
            return FfiConverterTypeLinkCheck.INSTANCE.Read(stream);
        }

        /// <summary>
        /// The size is always the tag plus the inner size, and the inner converter is never asked
        /// to size a null.
        /// </summary>
        public override int AllocationSize(LinkCheck? value) {
            if (value == null) {
                return 1;
            } else {
                return 1 + FfiConverterTypeLinkCheck.INSTANCE.AllocationSize(value);
            }
        }

        /// <summary>
        /// Null becomes the lone byte 0; a present value becomes 1 followed by the payload.
        /// </summary>
        public override void Write(LinkCheck? value, BigEndianStream stream) {
            if (value == null) {
                stream.WriteByte(0);
            } else {
                stream.WriteByte(1);
                FfiConverterTypeLinkCheck.INSTANCE.Write(value, stream);
            }
        }

        public static FfiConverterOptionalTypeLinkCheck INSTANCE = new FfiConverterOptionalTypeLinkCheck();
    }

    /// <summary>
    /// Optional wrapper for LocationFix: one presence byte, then the FfiConverterTypeLocationFix
    /// payload when a value is present.
    /// </summary>
    internal class FfiConverterOptionalTypeLocationFix: FfiConverterRustBuffer<LocationFix?> {
        /// <summary>
        /// Reads and checks the tag, then delegates the rest of the decoding to the LocationFix
        /// converter.
        /// </summary>
        public override LocationFix? Read(BigEndianStream stream) {
            if (stream.ReadByte() == 0) {
                return null;
            }
            return FfiConverterTypeLocationFix.INSTANCE.Read(stream);
        }

        /// <summary>
        /// The result is 1 for null and 1 plus the payload size otherwise, which mirrors the two
        /// branches of Write.
        /// </summary>
        public override int AllocationSize(LocationFix? value) {
            if (value == null) {
                return 1;
            } else {
                return 1 + FfiConverterTypeLocationFix.INSTANCE.AllocationSize(value);
            }
        }

        /// <summary>
        /// The tag and the payload are written back to back with nothing in between, because Read
        /// expects exactly that.
        /// </summary>
        public override void Write(LocationFix? value, BigEndianStream stream) {
            if (value == null) {
                stream.WriteByte(0);
            } else {
                stream.WriteByte(1);
                FfiConverterTypeLocationFix.INSTANCE.Write(value, stream);
            }
        }

        public static FfiConverterOptionalTypeLocationFix INSTANCE = new FfiConverterOptionalTypeLocationFix();
    }

    /// <summary>
    /// Optional wrapper for NewsArticleItem, with the payload handed to
    /// FfiConverterTypeNewsArticleItem after the presence byte.
    /// </summary>
    internal class FfiConverterOptionalTypeNewsArticleItem: FfiConverterRustBuffer<NewsArticleItem?> {
        /// <summary>
        /// A tag of 0 yields null. Any other tag is followed by a NewsArticleItem payload.
        /// </summary>
        public override NewsArticleItem? Read(BigEndianStream stream) {
            if (stream.ReadByte() == 0) {
                return null;
            }
            return FfiConverterTypeNewsArticleItem.INSTANCE.Read(stream);
        }

        /// <summary>
        /// Counts one byte for the tag and adds the payload size only when the value is not null.
        /// </summary>
        public override int AllocationSize(NewsArticleItem? value) {
            if (value == null) {
                return 1;
            } else {
                return 1 + FfiConverterTypeNewsArticleItem.INSTANCE.AllocationSize(value);
            }
        }

        /// <summary>
        /// Writes the tag first so that Read can tell a null apart from a present value before
        /// decoding.
        /// </summary>
        public override void Write(NewsArticleItem? value, BigEndianStream stream) {
            if (value == null) {
                stream.WriteByte(0);
            } else {
                stream.WriteByte(1);
                FfiConverterTypeNewsArticleItem.INSTANCE.Write(value, stream);
            }
        }

        public static FfiConverterOptionalTypeNewsArticleItem INSTANCE = new FfiConverterOptionalTypeNewsArticleItem();
    }

    /// <summary>
    /// Optional wrapper for NotificationInfo that uses the presence byte and
    /// FfiConverterTypeNotificationInfo for the payload.
    /// </summary>
    internal class FfiConverterOptionalTypeNotificationInfo: FfiConverterRustBuffer<NotificationInfo?> {
        /// <summary>
        /// Consumes the tag and returns null on 0. Otherwise it reads the NotificationInfo payload
        /// that follows.
        /// </summary>
        public override NotificationInfo? Read(BigEndianStream stream) {
            if (stream.ReadByte() == 0) {
                return null;
            }
            return FfiConverterTypeNotificationInfo.INSTANCE.Read(stream);
        }

        /// <summary>
        /// A value whose inner size is 8 costs 9 bytes here, and a null costs 1.
        /// </summary>
        public override int AllocationSize(NotificationInfo? value) {
            if (value == null) {
                return 1;
            } else {
                return 1 + FfiConverterTypeNotificationInfo.INSTANCE.AllocationSize(value);
            }
        }

        /// <summary>
        /// Writes 0, or 1 followed by the payload, in the same order that Read consumes them.
        /// </summary>
        public override void Write(NotificationInfo? value, BigEndianStream stream) {
            if (value == null) {
                stream.WriteByte(0);
            } else {
                stream.WriteByte(1);
                FfiConverterTypeNotificationInfo.INSTANCE.Write(value, stream);
            }
        }

        public static FfiConverterOptionalTypeNotificationInfo INSTANCE = new FfiConverterOptionalTypeNotificationInfo();
    }

    /// <summary>
    /// Optional wrapper for ShieldInfo: a presence byte, then the FfiConverterTypeShieldInfo
    /// payload if a value is present.
    /// </summary>
    internal class FfiConverterOptionalTypeShieldInfo: FfiConverterRustBuffer<ShieldInfo?> {
        /// <summary>
        /// The inner converter runs only after a nonzero tag, so a null never reaches it.
        /// </summary>
        public override ShieldInfo? Read(BigEndianStream stream) {
            if (stream.ReadByte() == 0) {
                return null;
            }
            return FfiConverterTypeShieldInfo.INSTANCE.Read(stream);
        }

        /// <summary>
        /// The tag byte plus the ShieldInfo size, matching what Write emits in each of its
        /// branches.
        /// </summary>
        public override int AllocationSize(ShieldInfo? value) {
            if (value == null) {
                return 1;
            } else {
                return 1 + FfiConverterTypeShieldInfo.INSTANCE.AllocationSize(value);
            }
        }

        /// <summary>
        /// Writes 0 for null; otherwise it writes 1 and then the ShieldInfo bytes.
        /// </summary>
        public override void Write(ShieldInfo? value, BigEndianStream stream) {
            if (value == null) {
                stream.WriteByte(0);
            } else {
                stream.WriteByte(1);
                FfiConverterTypeShieldInfo.INSTANCE.Write(value, stream);
            }
        }

        public static FfiConverterOptionalTypeShieldInfo INSTANCE = new FfiConverterOptionalTypeShieldInfo();
    }

    /// <summary>
    /// Optional wrapper for StatusMessage with the standard presence byte and the payload delegated
    /// to FfiConverterTypeStatusMessage.
    /// </summary>
    internal class FfiConverterOptionalTypeStatusMessage: FfiConverterRustBuffer<StatusMessage?> {
        /// <summary>
        /// Returns null on a 0 tag. Otherwise it decodes the StatusMessage that directly follows
        /// the tag.
        /// </summary>
        public override StatusMessage? Read(BigEndianStream stream) {
            if (stream.ReadByte() == 0) {
                return null;
            }
            return FfiConverterTypeStatusMessage.INSTANCE.Read(stream);
        }

        /// <summary>
        /// Adds the tag byte to the inner size, and null costs only the tag.
        /// </summary>
        public override int AllocationSize(StatusMessage? value) {
            if (value == null) {
                return 1;
            } else {
                return 1 + FfiConverterTypeStatusMessage.INSTANCE.AllocationSize(value);
            }
        }

        /// <summary>
        /// The order is tag, then payload. Reversing it would make Read take the first payload byte
        /// as the tag.
        /// </summary>
        public override void Write(StatusMessage? value, BigEndianStream stream) {
            if (value == null) {
                stream.WriteByte(0);
            } else {
                stream.WriteByte(1);
                FfiConverterTypeStatusMessage.INSTANCE.Write(value, stream);
            }
        }

        public static FfiConverterOptionalTypeStatusMessage INSTANCE = new FfiConverterOptionalTypeStatusMessage();
    }

    /// <summary>
    /// Optional wrapper for TimelineReply, with the payload handled by
    /// FfiConverterTypeTimelineReply after the presence byte.
    /// </summary>
    internal class FfiConverterOptionalTypeTimelineReply: FfiConverterRustBuffer<TimelineReply?> {
        /// <summary>
        /// Reads one tag byte. Only a nonzero tag leads on to the TimelineReply payload.
        /// </summary>
        public override TimelineReply? Read(BigEndianStream stream) {
            if (stream.ReadByte() == 0) {
                return null;
            }
            return FfiConverterTypeTimelineReply.INSTANCE.Read(stream);
        }

        /// <summary>
        /// The total is 1 for null or 1 plus the payload size, the same as what Write produces.
        /// </summary>
        public override int AllocationSize(TimelineReply? value) {
            if (value == null) {
                return 1;
            } else {
                return 1 + FfiConverterTypeTimelineReply.INSTANCE.AllocationSize(value);
            }
        }

        /// <summary>
        /// Writes the presence byte and then, for a present value, the TimelineReply bytes.
        /// </summary>
        public override void Write(TimelineReply? value, BigEndianStream stream) {
            if (value == null) {
                stream.WriteByte(0);
            } else {
                stream.WriteByte(1);
                FfiConverterTypeTimelineReply.INSTANCE.Write(value, stream);
            }
        }

        public static FfiConverterOptionalTypeTimelineReply INSTANCE = new FfiConverterOptionalTypeTimelineReply();
    }

    /// <summary>
    /// Optional wrapper for MessageContent that uses the presence byte and
    /// FfiConverterTypeMessageContent for the payload.
    /// </summary>
    internal class FfiConverterOptionalTypeMessageContent: FfiConverterRustBuffer<MessageContent?> {
        /// <summary>
        /// A 0 tag yields null. Otherwise the MessageContent converter reads from the byte after
        /// the tag.
        /// </summary>
        public override MessageContent? Read(BigEndianStream stream) {
            if (stream.ReadByte() == 0) {
                return null;
            }
            return FfiConverterTypeMessageContent.INSTANCE.Read(stream);
        }

        /// <summary>
        /// Counts the tag byte and, for a present value only, the size the MessageContent converter
        /// reports.
        /// </summary>
        public override int AllocationSize(MessageContent? value) {
            if (value == null) {
                return 1;
            } else {
                return 1 + FfiConverterTypeMessageContent.INSTANCE.AllocationSize(value);
            }
        }

        /// <summary>
        /// Emits 0 alone for null, or 1 followed by the payload, in the order that Read expects.
        /// </summary>
        public override void Write(MessageContent? value, BigEndianStream stream) {
            if (value == null) {
                stream.WriteByte(0);
            } else {
                stream.WriteByte(1);
                FfiConverterTypeMessageContent.INSTANCE.Write(value, stream);
            }
        }

        public static FfiConverterOptionalTypeMessageContent INSTANCE = new FfiConverterOptionalTypeMessageContent();
    }

    /// <summary>
    /// MessageDelivery is a value type, so this optional is a Nullable&lt;MessageDelivery&gt;.
    /// Presence is tested with HasValue, and the payload is unwrapped with Value before it is
    /// passed to the inner converter.
    /// </summary>
    internal class FfiConverterOptionalTypeMessageDelivery: FfiConverterRustBuffer<MessageDelivery?> {
        /// <summary>
        /// Keeps the same tag rule as the other optionals: 0 is null, and any other byte is
        /// followed by a MessageDelivery payload.
        /// </summary>
        public override MessageDelivery? Read(BigEndianStream stream) {
            if (stream.ReadByte() == 0) {
                return null;
            }
            return FfiConverterTypeMessageDelivery.INSTANCE.Read(stream);
        }

        public override int AllocationSize(MessageDelivery? value) {
            // Uses HasValue instead of a reference null check. Value unwraps the struct, because
            // the inner converter takes the plain MessageDelivery.
            if (!value.HasValue) {
                return 1;
            } else {
                return 1 + FfiConverterTypeMessageDelivery.INSTANCE.AllocationSize(value.Value);
            }
        }

        public override void Write(MessageDelivery? value, BigEndianStream stream) {
            // Reaches Value only after HasValue is confirmed, since Value throws on an empty
            // Nullable.
            if (!value.HasValue) {
                stream.WriteByte(0);
            } else {
                stream.WriteByte(1);
                FfiConverterTypeMessageDelivery.INSTANCE.Write(value.Value, stream);
            }
        }

        public static FfiConverterOptionalTypeMessageDelivery INSTANCE = new FfiConverterOptionalTypeMessageDelivery();
    }

    /// <summary>
    /// Encodes a ushort array as a count followed by each element, encoded through
    /// FfiConverterUInt16 in index order.
    /// </summary>
    internal class FfiConverterSequenceUInt16: FfiConverterRustBuffer<ushort[]> {
        /// <summary>
        /// Reads the count first and then exactly that many elements. A count of 0 returns the
        /// shared empty array without allocating, and a negative count makes the array allocation
        /// throw OverflowException.
        /// </summary>
        public override ushort[] Read(BigEndianStream stream) {
            var count = stream.ReadInt();
            if (count == 0) {
                return System.Array.Empty<ushort>();
            }
            var array = new ushort[count];
            // Binds the method group to a delegate once, outside the loop, rather than once per
            // element.
            var readerFn = FfiConverterUInt16.INSTANCE.Read;
            for (int i = 0; i < count; i++) {
                array[i] = readerFn(stream);
            }
            return array;
        }

        /// <summary>
        /// Reserves 4 bytes for the count and adds the size of each element. If each element
        /// reports 2 bytes, [7, 8, 9] costs 4 + 6 = 10, and a null array costs only the 4 bytes for
        /// the count.
        /// </summary>
        public override int AllocationSize(ushort[] value) {
            var sizeForLength = 4;
            if (value == null) {
                return sizeForLength;
            }
            var allocationSizeFn = FfiConverterUInt16.INSTANCE.AllocationSize;
            // Enumerable.Sum over int values is checked, so a total above int.MaxValue throws
            // OverflowException instead of wrapping around.
            var sizeForItems = value.Sum(item => allocationSizeFn(item));
            return sizeForLength + sizeForItems;
        }

        /// <summary>
        /// A null array is written as an empty sequence, so Read returns an empty array rather than
        /// null. After a round trip, null and empty are indistinguishable.
        /// </summary>
        public override void Write(ushort[] value, BigEndianStream stream) {
            if (value == null) {
                stream.WriteInt(0);
                return;
            }
            // The count goes first because Read sizes its array from it before decoding any
            // element.
            stream.WriteInt(value.Length);
            var writerFn = FfiConverterUInt16.INSTANCE.Write;
            value.ForEach(item => writerFn(item, stream));
        }

        public static FfiConverterSequenceUInt16 INSTANCE = new FfiConverterSequenceUInt16();
    }

    /// <summary>
    /// Encodes a float array as a count followed by each element, encoded through FfiConverterFloat
    /// in index order.
    /// </summary>
    internal class FfiConverterSequenceFloat: FfiConverterRustBuffer<float[]> {
        /// <summary>
        /// The count sets both the array length and the number of FfiConverterFloat reads. A 0
        /// count returns the shared empty array and reads nothing more.
        /// </summary>
        public override float[] Read(BigEndianStream stream) {
            var count = stream.ReadInt();
            if (count == 0) {
                return System.Array.Empty<float>();
            }
            var array = new float[count];
            var readerFn = FfiConverterFloat.INSTANCE.Read;
            for (int i = 0; i < count; i++) {
                array[i] = readerFn(stream);
            }
            return array;
        }

        /// <summary>
        /// The size is 4 for the count plus the sum of the per-element sizes; a null array counts
        /// as empty.
        /// </summary>
        public override int AllocationSize(float[] value) {
            var sizeForLength = 4;
            if (value == null) {
                return sizeForLength;
            }
            var allocationSizeFn = FfiConverterFloat.INSTANCE.AllocationSize;
            var sizeForItems = value.Sum(item => allocationSizeFn(item));
            return sizeForLength + sizeForItems;
        }

        /// <summary>
        /// Writes the length and then each float in order, so that element i lands where Read fills
        /// index i.
        /// </summary>
        public override void Write(float[] value, BigEndianStream stream) {
            if (value == null) {
                stream.WriteInt(0);
                return;
            }
            stream.WriteInt(value.Length);
            var writerFn = FfiConverterFloat.INSTANCE.Write;
            value.ForEach(item => writerFn(item, stream));
        }

        public static FfiConverterSequenceFloat INSTANCE = new FfiConverterSequenceFloat();
    }

    /// <summary>
    /// Encodes a string array as a count followed by each string, encoded through
    /// FfiConverterString. The count is a number of elements, not a number of bytes.
    /// </summary>
    internal class FfiConverterSequenceString: FfiConverterRustBuffer<string[]> {
        /// <summary>
        /// Each string is decoded by the string converter in sequence, so the stream position moves
        /// past each one before the next is read.
        /// </summary>
        public override string[] Read(BigEndianStream stream) {
            var count = stream.ReadInt();
            if (count == 0) {
                return System.Array.Empty<string>();
            }
            var array = new string[count];
            var readerFn = FfiConverterString.INSTANCE.Read;
            for (int i = 0; i < count; i++) {
                array[i] = readerFn(stream);
            }
            return array;
        }

        /// <summary>
        /// Strings can differ in encoded size, so the total sums each element's own reported size
        /// after the 4 bytes for the count.
        /// </summary>
        public override int AllocationSize(string[] value) {
            var sizeForLength = 4;
            if (value == null) {
                return sizeForLength;
            }
            var allocationSizeFn = FfiConverterString.INSTANCE.AllocationSize;
            var sizeForItems = value.Sum(item => allocationSizeFn(item));
            return sizeForLength + sizeForItems;
        }

        /// <summary>
        /// Writes the element count, then the strings in index order. A null array becomes a zero
        /// count.
        /// </summary>
        public override void Write(string[] value, BigEndianStream stream) {
            if (value == null) {
                stream.WriteInt(0);
                return;
            }
            stream.WriteInt(value.Length);
            var writerFn = FfiConverterString.INSTANCE.Write;
            value.ForEach(item => writerFn(item, stream));
        }

        public static FfiConverterSequenceString INSTANCE = new FfiConverterSequenceString();
    }

    /// <summary>
    /// Encodes an AccountDevice array as a count followed by the elements, each encoded through
    /// FfiConverterTypeAccountDevice.
    /// </summary>
    internal class FfiConverterSequenceTypeAccountDevice: FfiConverterRustBuffer<AccountDevice[]> {
        /// <summary>
        /// Allocates an array of exactly the read count and fills it in order. A 0 count returns
        /// Array.Empty.
        /// </summary>
        public override AccountDevice[] Read(BigEndianStream stream) {
             var count = stream.ReadInt();
            if (count == 0) {
                return System.Array.Empty<AccountDevice>();
            }
            var array = new AccountDevice[count];
            var readerFn = FfiConverterTypeAccountDevice.INSTANCE.Read;
            for (int i = 0; i < count; i++) {
                array[i] = readerFn(stream);
            }
            return array;
        }

        /// <summary>
        /// Adds the sizes of all the AccountDevice elements to the 4 bytes for the count.
        /// </summary>
        public override int AllocationSize(AccountDevice[] value) {
            var sizeForLength = 4;
            if (value == null) {
                return sizeForLength;
            }
            var allocationSizeFn = FfiConverterTypeAccountDevice.INSTANCE.AllocationSize;
            var sizeForItems = value.Sum(item => allocationSizeFn(item));
            return sizeForLength + sizeForItems;
        }

        /// <summary>
        /// A null array writes only a zero count; otherwise the length is followed by every
        /// element.
        /// </summary>
        public override void Write(AccountDevice[] value, BigEndianStream stream) {
            if (value == null) {
                stream.WriteInt(0);
                return;
            }
            stream.WriteInt(value.Length);
            var writerFn = FfiConverterTypeAccountDevice.INSTANCE.Write;
            value.ForEach(item => writerFn(item, stream));
        }

        public static FfiConverterSequenceTypeAccountDevice INSTANCE = new FfiConverterSequenceTypeAccountDevice();
    }

    /// <summary>
    /// Encodes a Channel array as a count followed by each element, encoded through
    /// FfiConverterTypeChannel.
    /// </summary>
    internal class FfiConverterSequenceTypeChannel: FfiConverterRustBuffer<Channel[]> {
        /// <summary>
        /// Decodes exactly the number of Channel elements given by the leading count, with no
        /// terminator.
        /// </summary>
        public override Channel[] Read(BigEndianStream stream) {
            var count = stream.ReadInt();
            if (count == 0) {
                return System.Array.Empty<Channel>();
            }
            var array = new Channel[count];
            var readerFn = FfiConverterTypeChannel.INSTANCE.Read;
            for (int i = 0; i < count; i++) {
                array[i] = readerFn(stream);
            }
            return array;
        }

        /// <summary>
        /// Returns 4 for the count, plus each Channel element's reported size when the array is not
        /// null.
        /// </summary>
        public override int AllocationSize(Channel[] value) {
            var sizeForLength = 4;
            if (value == null) {
                return sizeForLength;
            }
            var allocationSizeFn = FfiConverterTypeChannel.INSTANCE.AllocationSize;
            var sizeForItems = value.Sum(item => allocationSizeFn(item));
            return sizeForLength + sizeForItems;
        }

        /// <summary>
        /// Writes the count and then the elements in order, matching the order in which Read fills
        /// the array.
        /// </summary>
        public override void Write(Channel[] value, BigEndianStream stream) {
            if (value == null) {
                stream.WriteInt(0);
                return;
            }
            stream.WriteInt(value.Length);
            var writerFn = FfiConverterTypeChannel.INSTANCE.Write;
            value.ForEach(item => writerFn(item, stream));
        }

        public static FfiConverterSequenceTypeChannel INSTANCE = new FfiConverterSequenceTypeChannel();
    }

    /// <summary>
    /// Encodes a Contact array as a count followed by each element, encoded through
    /// FfiConverterTypeContact.
    /// </summary>
    internal class FfiConverterSequenceTypeContact: FfiConverterRustBuffer<Contact[]> {
        /// <summary>
        /// A 0 count gives the shared empty Contact array. Otherwise the array holds one decoded
        /// element per count.
        /// </summary>
        public override Contact[] Read(BigEndianStream stream) {
            var count = stream.ReadInt();
            if (count == 0) {
                return System.Array.Empty<Contact>();
            }
            var array = new Contact[count];
            var readerFn = FfiConverterTypeContact.INSTANCE.Read;
            for (int i = 0; i < count; i++) {
                array[i] = readerFn(stream);
            }
            return array;
        }

        /// <summary>
        /// Sums each Contact element's size onto the 4 bytes for the count; null is sized like an
        /// empty array.
        /// </summary>
        public override int AllocationSize(Contact[] value) {
            var sizeForLength = 4;
            if (value == null) {
                return sizeForLength;
            }
            var allocationSizeFn = FfiConverterTypeContact.INSTANCE.AllocationSize;
            var sizeForItems = value.Sum(item => allocationSizeFn(item));
            return sizeForLength + sizeForItems;
        }

        /// <summary>
        /// Writes value.Length first, then every Contact element in index order.
        /// </summary>
        public override void Write(Contact[] value, BigEndianStream stream) {
            if (value == null) {
                stream.WriteInt(0);
                return;
            }
            stream.WriteInt(value.Length);
            var writerFn = FfiConverterTypeContact.INSTANCE.Write;
            value.ForEach(item => writerFn(item, stream));
        }

        public static FfiConverterSequenceTypeContact INSTANCE = new FfiConverterSequenceTypeContact();
    }

    /// <summary>
    /// Encodes a FeedItem array as a count followed by each element, encoded through
    /// FfiConverterTypeFeedItem.
    /// </summary>
    internal class FfiConverterSequenceTypeFeedItem: FfiConverterRustBuffer<FeedItem[]> {
        /// <summary>
        /// Fills the array index by index from the stream after reading the count that sets its
        /// length.
        /// </summary>
        public override FeedItem[] Read(BigEndianStream stream) {
            var count = stream.ReadInt();
            if (count == 0) {
                return System.Array.Empty<FeedItem>();
            }
            var array = new FeedItem[count];
            var readerFn = FfiConverterTypeFeedItem.INSTANCE.Read;
            for (int i = 0; i < count; i++) {
                array[i] = readerFn(stream);
            }
            return array;
        }

        /// <summary>
        /// The size of a FeedItem array is 4 bytes for the count plus every element's reported
        /// size.
        /// </summary>
        public override int AllocationSize(FeedItem[] value) {
            var sizeForLength = 4;
            if (value == null) {
                return sizeForLength;
            }
            var allocationSizeFn = FfiConverterTypeFeedItem.INSTANCE.AllocationSize;
            var sizeForItems = value.Sum(item => allocationSizeFn(item));
            return sizeForLength + sizeForItems;
        }

        /// <summary>
        /// Writes the count first, because Read needs it before it decodes any FeedItem.
        /// </summary>
        public override void Write(FeedItem[] value, BigEndianStream stream) {
            if (value == null) {
                stream.WriteInt(0);
                return;
            }
            stream.WriteInt(value.Length);
            var writerFn = FfiConverterTypeFeedItem.INSTANCE.Write;
            value.ForEach(item => writerFn(item, stream));
        }

        public static FfiConverterSequenceTypeFeedItem INSTANCE = new FfiConverterSequenceTypeFeedItem();
    }

    /// <summary>
    /// Encodes an IdentityChange array as a count followed by each element, encoded through
    /// FfiConverterTypeIdentityChange.
    /// </summary>
    internal class FfiConverterSequenceTypeIdentityChange: FfiConverterRustBuffer<IdentityChange[]> {
        /// <summary>
        /// Reads the count, returns Array.Empty when it is 0, and otherwise decodes that many
        /// IdentityChange elements.
        /// </summary>
        public override IdentityChange[] Read(BigEndianStream stream) {
            var count = stream.ReadInt();
            if (count == 0) {
                return System.Array.Empty<IdentityChange>();
            }
            var array = new IdentityChange[count];
            var readerFn = FfiConverterTypeIdentityChange.INSTANCE.Read;
            for (int i = 0; i < count; i++) {
                array[i] = readerFn(stream);
            }
            return array;
        }

        /// <summary>
        /// A null array costs 4 bytes here, the same as an empty one, because Write treats both as
        /// a zero count.
        /// </summary>
        public override int AllocationSize(IdentityChange[] value) {
            var sizeForLength = 4;
            if (value == null) {
                return sizeForLength;
            }
            var allocationSizeFn = FfiConverterTypeIdentityChange.INSTANCE.AllocationSize;
            var sizeForItems = value.Sum(item => allocationSizeFn(item));
            return sizeForLength + sizeForItems;
        }

        /// <summary>
        /// Writes the length, then the elements in the order that Read expects them.
        /// </summary>
        public override void Write(IdentityChange[] value, BigEndianStream stream) {
            if (value == null) {
                stream.WriteInt(0);
                return;
            }
            stream.WriteInt(value.Length);
            var writerFn = FfiConverterTypeIdentityChange.INSTANCE.Write;
            value.ForEach(item => writerFn(item, stream));
        }

        public static FfiConverterSequenceTypeIdentityChange INSTANCE = new FfiConverterSequenceTypeIdentityChange();
    }

    /// <summary>
    /// Encodes a LivePerson array as a count followed by each element, encoded through
    /// FfiConverterTypeLivePerson.
    /// </summary>
    internal class FfiConverterSequenceTypeLivePerson: FfiConverterRustBuffer<LivePerson[]> {
        /// <summary>
        /// Decodes one LivePerson for each unit of the leading count, filling the array in order.
        /// </summary>
        public override LivePerson[] Read(BigEndianStream stream) {
            var count = stream.ReadInt();
            if (count == 0) {
                return System.Array.Empty<LivePerson>();
            }
            var array = new LivePerson[count];
            var readerFn = FfiConverterTypeLivePerson.INSTANCE.Read;
            for (int i = 0; i < count; i++) {
                array[i] = readerFn(stream);
            }
            return array;
        }

        /// <summary>
        /// Adds each LivePerson element's size to the 4 bytes reserved for the count.
        /// </summary>
        public override int AllocationSize(LivePerson[] value) {
            var sizeForLength = 4;
            if (value == null) {
                return sizeForLength;
            }
            var allocationSizeFn = FfiConverterTypeLivePerson.INSTANCE.AllocationSize;
            var sizeForItems = value.Sum(item => allocationSizeFn(item));
            return sizeForLength + sizeForItems;
        }

        /// <summary>
        /// A zero count stands in for null; otherwise the length is followed by every element.
        /// </summary>
        public override void Write(LivePerson[] value, BigEndianStream stream) {
            if (value == null) {
                stream.WriteInt(0);
                return;
            }
            stream.WriteInt(value.Length);
            var writerFn = FfiConverterTypeLivePerson.INSTANCE.Write;
            value.ForEach(item => writerFn(item, stream));
        }

        public static FfiConverterSequenceTypeLivePerson INSTANCE = new FfiConverterSequenceTypeLivePerson();
    }

    /// <summary>
    /// Encodes a Member array as a count followed by each element, encoded through
    /// FfiConverterTypeMember.
    /// </summary>
    internal class FfiConverterSequenceTypeMember: FfiConverterRustBuffer<Member[]> {
        /// <summary>
        /// Reads the count, then exactly that many Member values. A 0 count returns the shared
        /// empty array.
        /// </summary>
        public override Member[] Read(BigEndianStream stream) {
            var count = stream.ReadInt();
            if (count == 0) {
                return System.Array.Empty<Member>();
            }
            var array = new Member[count];
            var readerFn = FfiConverterTypeMember.INSTANCE.Read;
            for (int i = 0; i < count; i++) {
                array[i] = readerFn(stream);
            }
            return array;
        }

        /// <summary>
        /// Totals 4 bytes for the count plus each Member element's size. Like the other sums here,
        /// it throws OverflowException if the total exceeds int.MaxValue.
        /// </summary>
        public override int AllocationSize(Member[] value) {
            var sizeForLength = 4;
            if (value == null) {
                return sizeForLength;
            }
            var allocationSizeFn = FfiConverterTypeMember.INSTANCE.AllocationSize;
            var sizeForItems = value.Sum(item => allocationSizeFn(item));
            return sizeForLength + sizeForItems;
        }

        /// <summary>
        /// Writes the count and then every Member in index order; a null array is written as a zero
        /// count.
        /// </summary>
        public override void Write(Member[] value, BigEndianStream stream) {
            if (value == null) {
                stream.WriteInt(0);
                return;
            }
            stream.WriteInt(value.Length);
            var writerFn = FfiConverterTypeMember.INSTANCE.Write;
            value.ForEach(item => writerFn(item, stream));
        }

        public static FfiConverterSequenceTypeMember INSTANCE = new FfiConverterSequenceTypeMember();
    }
}
