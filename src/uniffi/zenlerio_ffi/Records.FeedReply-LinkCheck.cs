/*
 * Defines chat-related records and, for most of them, a converter that turns the record into bytes
 * on a BigEndianStream and back. Each converter handles the fields one by one, in declaration
 * order, by delegating to the converter for that field's type. Read, AllocationSize and Write must
 * visit fields in the same order, because the stream has no field tags and position alone decides
 * which bytes belong to which field. Every converter exposes one shared static INSTANCE, and other
 * converters reach it through that field.
 */
using System.Runtime.CompilerServices;

#pragma warning disable 8625

namespace uniffi.zenlerio_ffi {
    /// <summary>
    /// SenderId and Content are read and written by the non-optional string and message-content
    /// converters, while SenderName goes through the optional-string converter.
    /// </summary>
    internal record FeedReply (
        string SenderId,
string SenderName,
MessageContent Content
    );
    /// <summary>
    /// Nests the MessageContent converter, so the size and layout of a reply depend on how that
    /// converter encodes the content.
    /// </summary>
    internal class FfiConverterTypeFeedReply: FfiConverterRustBuffer<FeedReply> {
        /// <summary>
        /// This field is public, static and not readonly, so any code in the assembly can replace
        /// the instance that all callers share.
        /// </summary>
        public static FfiConverterTypeFeedReply INSTANCE = new FfiConverterTypeFeedReply();

        /// <summary>
        /// The constructor arguments are evaluated left to right, which is what makes each Read
        /// call consume the next field's bytes in stream order.
        /// </summary>
        public override FeedReply Read(BigEndianStream stream) {
            return new FeedReply(
                FfiConverterString.INSTANCE.Read(stream),
                FfiConverterOptionalString.INSTANCE.Read(stream),
                FfiConverterTypeMessageContent.INSTANCE.Read(stream)
                );
        }

        /// <summary>
        /// Adds up the byte counts each field converter reports, giving the total that Write will
        /// emit for this value.
        /// </summary>
        public override int AllocationSize(FeedReply value) {
            return (
                FfiConverterString.INSTANCE.AllocationSize(value.SenderId) +
                FfiConverterOptionalString.INSTANCE.AllocationSize(value.SenderName) +
                FfiConverterTypeMessageContent.INSTANCE.AllocationSize(value.Content)
            );
        }

        /// <summary>
        /// The write order here must match the argument order in Read, or a round trip would hand
        /// bytes to the wrong converter.
        /// </summary>
        public override void Write(FeedReply value, BigEndianStream stream) {
            FfiConverterString.INSTANCE.Write(value.SenderId, stream);
            FfiConverterOptionalString.INSTANCE.Write(value.SenderName, stream);
            FfiConverterTypeMessageContent.INSTANCE.Write(value.Content, stream);
        }
    }

    /// <summary>
    /// AccuracyM is the only nullable field, so it uses the optional-double converter while both
    /// coordinates use the plain one.
    /// </summary>
    internal record GeoLocation (
        double Latitude,
double Longitude,
double? AccuracyM
    );
    internal class FfiConverterTypeGeoLocation: FfiConverterRustBuffer<GeoLocation> {
        public static FfiConverterTypeGeoLocation INSTANCE = new FfiConverterTypeGeoLocation();

        /// <summary>
        /// Both coordinates use the same converter, so the stream cannot tell them apart. Swapping
        /// the two Read calls would still parse, but it would silently exchange latitude and
        /// longitude.
        /// </summary>
        public override GeoLocation Read(BigEndianStream stream) {
            return new GeoLocation(
                FfiConverterDouble.INSTANCE.Read(stream),
                FfiConverterDouble.INSTANCE.Read(stream),
                FfiConverterOptionalDouble.INSTANCE.Read(stream)
                );
        }

        /// <summary>
        /// The two coordinates always cost the same fixed amount. Only the optional accuracy field
        /// can change the total from one value to another.
        /// </summary>
        public override int AllocationSize(GeoLocation value) {
            return (
                FfiConverterDouble.INSTANCE.AllocationSize(value.Latitude) +
                FfiConverterDouble.INSTANCE.AllocationSize(value.Longitude) +
                FfiConverterOptionalDouble.INSTANCE.AllocationSize(value.AccuracyM)
            );
        }

        public override void Write(GeoLocation value, BigEndianStream stream) {
            FfiConverterDouble.INSTANCE.Write(value.Latitude, stream);
            FfiConverterDouble.INSTANCE.Write(value.Longitude, stream);
            FfiConverterOptionalDouble.INSTANCE.Write(value.AccuracyM, stream);
        }
    }

    /// <summary>
    /// WasVerified is encoded last, after the optional name, by the boolean converter.
    /// </summary>
    internal record IdentityChange (
        string UserId,
string Name,
bool WasVerified
    );
    internal class FfiConverterTypeIdentityChange: FfiConverterRustBuffer<IdentityChange> {
        public static FfiConverterTypeIdentityChange INSTANCE = new FfiConverterTypeIdentityChange();

        public override IdentityChange Read(BigEndianStream stream) {
            return new IdentityChange(
                FfiConverterString.INSTANCE.Read(stream),
                FfiConverterOptionalString.INSTANCE.Read(stream),
                FfiConverterBoolean.INSTANCE.Read(stream)
                );
        }

        public override int AllocationSize(IdentityChange value) {
            return (
                FfiConverterString.INSTANCE.AllocationSize(value.UserId) +
                FfiConverterOptionalString.INSTANCE.AllocationSize(value.Name) +
                FfiConverterBoolean.INSTANCE.AllocationSize(value.WasVerified)
            );
        }

        public override void Write(IdentityChange value, BigEndianStream stream) {
            FfiConverterString.INSTANCE.Write(value.UserId, stream);
            FfiConverterOptionalString.INSTANCE.Write(value.Name, stream);
            FfiConverterBoolean.INSTANCE.Write(value.WasVerified, stream);
        }
    }

    /// <summary>
    /// RoomId and InviterId are both required strings, while the two inviter details may be null
    /// and are encoded as optionals.
    /// </summary>
    internal record Invitation (
        string RoomId,
string InviterId,
string? InviterName,
string? InviterAvatar
    );
    internal class FfiConverterTypeInvitation: FfiConverterRustBuffer<Invitation> {
        public static FfiConverterTypeInvitation INSTANCE = new FfiConverterTypeInvitation();

        /// <summary>
        /// RoomId and InviterId share a converter. For example, if Write emitted InviterId first,
        /// Read would return the inviter's id as RoomId and raise no error.
        /// </summary>
        public override Invitation Read(BigEndianStream stream) {
            return new Invitation(
                FfiConverterString.INSTANCE.Read(stream),
                FfiConverterString.INSTANCE.Read(stream),
                FfiConverterOptionalString.INSTANCE.Read(stream),
                FfiConverterOptionalString.INSTANCE.Read(stream)
                );
        }

        public override int AllocationSize(Invitation value) {
            return (
                FfiConverterString.INSTANCE.AllocationSize(value.RoomId) +
                FfiConverterString.INSTANCE.AllocationSize(value.InviterId) +
                FfiConverterOptionalString.INSTANCE.AllocationSize(value.InviterName) +
                FfiConverterOptionalString.INSTANCE.AllocationSize(value.InviterAvatar)
            );
        }

        public override void Write(Invitation value, BigEndianStream stream) {
            FfiConverterString.INSTANCE.Write(value.RoomId, stream);
            FfiConverterString.INSTANCE.Write(value.InviterId, stream);
            FfiConverterOptionalString.INSTANCE.Write(value.InviterName, stream);
            FfiConverterOptionalString.INSTANCE.Write(value.InviterAvatar, stream);
        }
    }

    /// <summary>
    /// This is the widest record here, with five fields. Delivery may be null, and Content nests
    /// its own converter.
    /// </summary>
    internal record LastMessage (
        string SenderId,
string? SenderName,
bool IsOwn,
MessageContent Content,
MessageDelivery? Delivery
    );
    internal class FfiConverterTypeLastMessage: FfiConverterRustBuffer<LastMessage> {
        public static FfiConverterTypeLastMessage INSTANCE = new FfiConverterTypeLastMessage();

        /// <summary>
        /// Reads sender id, optional name, own flag, content, then optional delivery, in the same
        /// sequence that Write emits them.
        /// </summary>
        public override LastMessage Read(BigEndianStream stream) {
            return new LastMessage(
                FfiConverterString.INSTANCE.Read(stream),
                FfiConverterOptionalString.INSTANCE.Read(stream),
                FfiConverterBoolean.INSTANCE.Read(stream),
                FfiConverterTypeMessageContent.INSTANCE.Read(stream),
                FfiConverterOptionalTypeMessageDelivery.INSTANCE.Read(stream)
                );
        }

        public override int AllocationSize(LastMessage value) {
            return (
                FfiConverterString.INSTANCE.AllocationSize(value.SenderId) +
                FfiConverterOptionalString.INSTANCE.AllocationSize(value.SenderName) +
                FfiConverterBoolean.INSTANCE.AllocationSize(value.IsOwn) +
                FfiConverterTypeMessageContent.INSTANCE.AllocationSize(value.Content) +
                FfiConverterOptionalTypeMessageDelivery.INSTANCE.AllocationSize(value.Delivery)
            );
        }

        /// <summary>
        /// Each field is written straight after the previous one, with no separators, so this order
        /// is the whole wire contract for the record.
        /// </summary>
        public override void Write(LastMessage value, BigEndianStream stream) {
            FfiConverterString.INSTANCE.Write(value.SenderId, stream);
            FfiConverterOptionalString.INSTANCE.Write(value.SenderName, stream);
            FfiConverterBoolean.INSTANCE.Write(value.IsOwn, stream);
            FfiConverterTypeMessageContent.INSTANCE.Write(value.Content, stream);
            FfiConverterOptionalTypeMessageDelivery.INSTANCE.Write(value.Delivery, stream);
        }
    }

    /// <summary>
    /// Holds a URL together with two host strings and a warning flag.
    /// </summary>
    internal record LinkCheck (
        string Url,
string Host,
string LabelHost,
bool Warn
    );
}
