/*
 * Defines the records LivePerson, LocationFix, LogoutWarning and Member, and one converter per
 * record plus one for LinkCheck, to move these values across a native boundary as a flat byte
 * stream. Each converter's Write emits the fields one after another through per-type converters.
 * AllocationSize adds up the same fields' sizes so a buffer can be sized before writing. Read
 * rebuilds the record by consuming those fields in the same order. No field names or tags are
 * written, so field order alone ties bytes to fields and must match on both sides.
 */
namespace uniffi.zenlerio_ffi {
    internal class FfiConverterTypeLinkCheck : FfiConverterRustBuffer<LinkCheck> {
        /// <summary>
        /// Other code reaches this converter through this shared instance; the class keeps no other
        /// fields, so one object serves every call.
        /// </summary>
        public static FfiConverterTypeLinkCheck INSTANCE = new FfiConverterTypeLinkCheck();

        public override LinkCheck Read(BigEndianStream stream) {
            // C# evaluates constructor arguments left to right, so these reads consume Url, Host,
            // LabelHost and Warn in exactly that order, matching Write; reordering the arguments
            // or the record's parameters would hand bytes to the wrong fields.
            return new LinkCheck(FfiConverterString.INSTANCE.Read(stream), FfiConverterString.INSTANCE.Read(stream), FfiConverterOptionalString.INSTANCE.Read(stream), FfiConverterBoolean.INSTANCE.Read(stream));
        }

        public override int AllocationSize(LinkCheck value) {
            // The result must equal the byte count Write produces, so adding or removing a field
            // means changing Read, AllocationSize and Write together.
            return 
                FfiConverterString.INSTANCE.AllocationSize(value.@Url) +
                FfiConverterString.INSTANCE.AllocationSize(value.@Host) +
                FfiConverterOptionalString.INSTANCE.AllocationSize(value.@LabelHost) +
                FfiConverterBoolean.INSTANCE.AllocationSize(value.@Warn);
        }

        /// <summary>
        /// The order of these calls defines the wire layout for LinkCheck and has to mirror the
        /// argument order in Read.
        /// </summary>
        public override void Write(LinkCheck value, BigEndianStream stream) {
            FfiConverterString.INSTANCE.Write(value.@Url, stream);
            FfiConverterString.INSTANCE.Write(value.@Host, stream);
            FfiConverterOptionalString.INSTANCE.Write(value.@LabelHost, stream);
            FfiConverterBoolean.INSTANCE.Write(value.@Warn, stream);
        }
    }

    /// <summary>
    /// RoomId, UserId, EndsMs and IsOwn are always present, while Name, AvatarUrl, Location and
    /// UpdatedMs may be null.
    /// </summary>
    internal record LivePerson (
        string @RoomId, 
        string @UserId, 
        string? @Name, 
        string? @AvatarUrl, 
        GeoLocation? @Location, 
        ulong? @UpdatedMs, 
        ulong @EndsMs, 
        bool @IsOwn
    ){
    }

    internal class FfiConverterTypeLivePerson : FfiConverterRustBuffer<LivePerson> {
        public static FfiConverterTypeLivePerson INSTANCE = new FfiConverterTypeLivePerson();

        public override LivePerson Read(BigEndianStream stream) {
            // Nullable members go through the Optional converters, which is how a null survives
            // the round trip; EndsMs uses the plain UInt64 converter, so it is always read as a
            // value.
            return new LivePerson(FfiConverterString.INSTANCE.Read(stream), FfiConverterString.INSTANCE.Read(stream), FfiConverterOptionalString.INSTANCE.Read(stream), FfiConverterOptionalString.INSTANCE.Read(stream), FfiConverterOptionalTypeGeoLocation.INSTANCE.Read(stream), FfiConverterOptionalUInt64.INSTANCE.Read(stream), FfiConverterUInt64.INSTANCE.Read(stream), FfiConverterBoolean.INSTANCE.Read(stream));
        }

        public override int AllocationSize(LivePerson value) {
            // An optional field adds whatever its Optional converter reports for null or present
            // values, so two LivePerson values with different null fields can need different
            // buffer sizes.
            return 
                FfiConverterString.INSTANCE.AllocationSize(value.@RoomId) +
                FfiConverterString.INSTANCE.AllocationSize(value.@UserId) +
                FfiConverterOptionalString.INSTANCE.AllocationSize(value.@Name) +
                FfiConverterOptionalString.INSTANCE.AllocationSize(value.@AvatarUrl) +
                FfiConverterOptionalTypeGeoLocation.INSTANCE.AllocationSize(value.@Location) +
                FfiConverterOptionalUInt64.INSTANCE.AllocationSize(value.@UpdatedMs) +
                FfiConverterUInt64.INSTANCE.AllocationSize(value.@EndsMs) +
                FfiConverterBoolean.INSTANCE.AllocationSize(value.@IsOwn);
        }

        /// <summary>
        /// Location is handed to the optional GeoLocation converter, so the nested record's own
        /// layout is written here without this class knowing its fields.
        /// </summary>
        public override void Write(LivePerson value, BigEndianStream stream) {
            FfiConverterString.INSTANCE.Write(value.@RoomId, stream);
            FfiConverterString.INSTANCE.Write(value.@UserId, stream);
            FfiConverterOptionalString.INSTANCE.Write(value.@Name, stream);
            FfiConverterOptionalString.INSTANCE.Write(value.@AvatarUrl, stream);
            FfiConverterOptionalTypeGeoLocation.INSTANCE.Write(value.@Location, stream);
            FfiConverterOptionalUInt64.INSTANCE.Write(value.@UpdatedMs, stream);
            FfiConverterUInt64.INSTANCE.Write(value.@EndsMs, stream);
            FfiConverterBoolean.INSTANCE.Write(value.@IsOwn, stream);
        }
    }

    /// <summary>
    /// Unlike LivePerson, Location here is required, while SpeedMps may be null.
    /// </summary>
    internal record LocationFix (
        GeoLocation @Location, 
        double? @SpeedMps, 
        ulong @AtMs
    ){
    }

    internal class FfiConverterTypeLocationFix : FfiConverterRustBuffer<LocationFix> {
        public static FfiConverterTypeLocationFix INSTANCE = new FfiConverterTypeLocationFix();

        public override LocationFix Read(BigEndianStream stream) {
            // Location uses the non-optional GeoLocation converter, so the stream must hold a full
            // GeoLocation at this point; SpeedMps then goes through the optional double converter.
            return new LocationFix(FfiConverterTypeGeoLocation.INSTANCE.Read(stream), FfiConverterOptionalDouble.INSTANCE.Read(stream), FfiConverterUInt64.INSTANCE.Read(stream));
        }

        public override int AllocationSize(LocationFix value) {
            return 
                FfiConverterTypeGeoLocation.INSTANCE.AllocationSize(value.@Location) +
                FfiConverterOptionalDouble.INSTANCE.AllocationSize(value.@SpeedMps) +
                FfiConverterUInt64.INSTANCE.AllocationSize(value.@AtMs);
        }

        /// <summary>
        /// Written as Location, SpeedMps, AtMs, the same order Read consumes them.
        /// </summary>
        public override void Write(LocationFix value, BigEndianStream stream) {
            FfiConverterTypeGeoLocation.INSTANCE.Write(value.@Location, stream);
            FfiConverterOptionalDouble.INSTANCE.Write(value.@SpeedMps, stream);
            FfiConverterUInt64.INSTANCE.Write(value.@AtMs, stream);
        }
    }

    internal record LogoutWarning (
        bool @LastDevice, 
        bool @RecoveryEnabled, 
        bool @LosesHistory
    ){
    }

    internal class FfiConverterTypeLogoutWarning : FfiConverterRustBuffer<LogoutWarning> {
        public static FfiConverterTypeLogoutWarning INSTANCE = new FfiConverterTypeLogoutWarning();

        /// <summary>
        /// The three flags have no names on the wire, so swapping LastDevice and LosesHistory here
        /// or in Write would silently swap their meanings.
        /// </summary>
        public override LogoutWarning Read(BigEndianStream stream) {
            return new LogoutWarning(FfiConverterBoolean.INSTANCE.Read(stream), FfiConverterBoolean.INSTANCE.Read(stream), FfiConverterBoolean.INSTANCE.Read(stream));
        }

        public override int AllocationSize(LogoutWarning value) {
            // The total is three times the boolean converter's size, fixed for every value of this
            // record.
            return 
                FfiConverterBoolean.INSTANCE.AllocationSize(value.@LastDevice) +
                FfiConverterBoolean.INSTANCE.AllocationSize(value.@RecoveryEnabled) +
                FfiConverterBoolean.INSTANCE.AllocationSize(value.@LosesHistory);
        }

        public override void Write(LogoutWarning value, BigEndianStream stream) {
            FfiConverterBoolean.INSTANCE.Write(value.@LastDevice, stream);
            FfiConverterBoolean.INSTANCE.Write(value.@RecoveryEnabled, stream);
            FfiConverterBoolean.INSTANCE.Write(value.@LosesHistory, stream);
        }
    }

    internal record Member (
        string @UserId, 
        string? @Name, 
        string? @AvatarUrl, 
        Role @Role, 
        bool @Invited, 
        bool @IsOwn, 
        bool @CanRemove
    ){
    }

    internal class FfiConverterTypeMember : FfiConverterRustBuffer<Member> {
        public static FfiConverterTypeMember INSTANCE = new FfiConverterTypeMember();

        public override Member Read(BigEndianStream stream) {
            // Role is decoded by its own converter between the optional strings and the three
            // flags; Invited, IsOwn and CanRemove follow strictly in that order.
            return new Member(FfiConverterString.INSTANCE.Read(stream), FfiConverterOptionalString.INSTANCE.Read(stream), FfiConverterOptionalString.INSTANCE.Read(stream), FfiConverterTypeRole.INSTANCE.Read(stream), FfiConverterBoolean.INSTANCE.Read(stream), FfiConverterBoolean.INSTANCE.Read(stream), FfiConverterBoolean.INSTANCE.Read(stream));
        }

        public override int AllocationSize(Member value) {
            return 
                FfiConverterString.INSTANCE.AllocationSize(value.@UserId) +
                FfiConverterOptionalString.INSTANCE.AllocationSize(value.@Name) +
                FfiConverterOptionalString.INSTANCE.AllocationSize(value.@AvatarUrl) +
                FfiConverterTypeRole.INSTANCE.AllocationSize(value.@Role) +
                FfiConverterBoolean.INSTANCE.AllocationSize(value.@Invited) +
                FfiConverterBoolean.INSTANCE.AllocationSize(value.@IsOwn) +
                FfiConverterBoolean.INSTANCE.AllocationSize(value.@CanRemove);
        }

        /// <summary>
        /// Mirrors Read: UserId, Name, AvatarUrl, Role, then the three booleans, each through the
        /// same converter Read and AllocationSize use for that field.
        /// </summary>
        public override void Write(Member value, BigEndianStream stream) {
            FfiConverterString.INSTANCE.Write(value.@UserId, stream);
            FfiConverterOptionalString.INSTANCE.Write(value.@Name, stream);
            FfiConverterOptionalString.INSTANCE.Write(value.@AvatarUrl, stream);
            FfiConverterTypeRole.INSTANCE.Write(value.@Role, stream);
            FfiConverterBoolean.INSTANCE.Write(value.@Invited, stream);
            FfiConverterBoolean.INSTANCE.Write(value.@IsOwn, stream);
            FfiConverterBoolean.INSTANCE.Write(value.@CanRemove, stream);
        }
    }
}
