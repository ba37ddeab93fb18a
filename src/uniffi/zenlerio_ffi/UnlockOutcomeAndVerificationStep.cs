/*
 * Converts the unlock-result and verification-step variant records, and the UserTrust values, to
 * and from the tagged byte layout of a RustBuffer stream. Each value starts with an int tag
 * numbered from 1, which is followed by any payload fields in declaration order. Read,
 * AllocationSize and Write in each converter must use the same tag numbers and field order.
 * AllocationSize lets callers size a buffer before Write fills it. A tag or subtype that no case
 * matches throws InternalException rather than producing a default value.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace uniffi.zenlerio_ffi;

/// <summary>
/// Closed set of unlock results, where the subtype picks the tag. WrongPin and Blocked each carry
/// one unsigned payload, and the other two subtypes carry no payload.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal record UnlockOutcome
{
    public record Unlocked : UnlockOutcome;

    public record WrongPin(uint AttemptsLeft) : UnlockOutcome;

    public record Blocked(ulong UntilMs) : UnlockOutcome;

    public record Wipe : UnlockOutcome;
}

/// <summary>
/// Step variants for a verification flow. Only Emojis and Cancelled carry payload fields, and the
/// other six are bare tags.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal record VerificationStep
{
    public record Requested : VerificationStep;

    public record Incoming : VerificationStep;

    public record Ready : VerificationStep;

    public record Starting : VerificationStep;

    public record Emojis(VerificationEmoji[] EmojisValue) : VerificationStep;

    public record Confirmed : VerificationStep;

    public record Done : VerificationStep;

    public record Cancelled(bool ByUs, string Reason) : VerificationStep;
}

/// <summary>
/// Shared through INSTANCE, which is typed as the base converter so callers go through the generic
/// Read/AllocationSize/Write surface.
/// </summary>
class FfiConverterTypeUnlockOutcome : FfiConverterRustBuffer<UnlockOutcome>
{
    public static FfiConverterRustBuffer<UnlockOutcome> INSTANCE = new FfiConverterTypeUnlockOutcome();

    /// <summary>
    /// Reads the tag first and then only the payload that variant owns. For example, tag 2 reads
    /// one UInt32 and yields WrongPin, while tag 4 reads nothing more.
    /// </summary>
    public override UnlockOutcome Read(BigEndianStream stream)
    {
        // An unknown tag such as 0 or 5 falls to the discard arm and throws, leaving the stream
        // already past the tag.
        var value = stream.ReadInt();
        return value switch
        {
            1 => new UnlockOutcome.Unlocked(),
            2 => new UnlockOutcome.WrongPin(
                FfiConverterUInt32.INSTANCE.Read(stream)
            ),
            3 => new UnlockOutcome.Blocked(
                FfiConverterUInt64.INSTANCE.Read(stream)
            ),
            4 => new UnlockOutcome.Wipe(),
            _ => throw new InternalException(string.Format("invalid enum value '{0}' in FfiConverterTypeUnlockOutcome.Read()", value)),
        };
    }

    /// <summary>
    /// The size is the 4-byte tag plus the payload size each field's converter reports.
    /// Payload-free variants are exactly 4.
    /// </summary>
    public override int AllocationSize(UnlockOutcome value)
    {
        switch (value)
        {
            case UnlockOutcome.Unlocked _:
                return 4;
            // A WrongPin value costs the tag plus whatever FfiConverterUInt32 reports for its
            // single field.
            case UnlockOutcome.WrongPin(var attemptsleft):
                return 4
                + FfiConverterUInt32.INSTANCE.AllocationSize(attemptsleft);
            case UnlockOutcome.Blocked(var untilms):
                return 4
                + FfiConverterUInt64.INSTANCE.AllocationSize(untilms);
            case UnlockOutcome.Wipe _:
                return 4;
            default:
                throw new InternalException(string.Format("invalid enum value '{0}' in FfiConverterTypeUnlockOutcome.AllocationSize()", value));
        }
    }

    /// <summary>
    /// Writes the tag and then the payload in the same order Read consumes them. Changing a tag
    /// number here without changing Read would decode a different variant.
    /// </summary>
    public override void Write(UnlockOutcome value, BigEndianStream stream)
    {
        switch (value)
        {
            case UnlockOutcome.Unlocked _:
                stream.WriteInt(1);
                break;
            case UnlockOutcome.WrongPin(var attemptsleft):
                stream.WriteInt(2);
                FfiConverterUInt32.INSTANCE.Write(attemptsleft, stream);
                break;
            case UnlockOutcome.Blocked(var untilms):
                stream.WriteInt(3);
                FfiConverterUInt64.INSTANCE.Write(untilms, stream);
                break;
            case UnlockOutcome.Wipe _:
                stream.WriteInt(4);
                break;
            default:
                throw new InternalException(string.Format("invalid enum value '{0}' in FfiConverterTypeUnlockOutcome.Write()", value));
        }
    }
}

/// <summary>
/// Maps the four UserTrust members to tags 1 through 4 with no payload.
/// </summary>
class FfiConverterTypeUserTrust : FfiConverterRustBuffer<UserTrust>
{
    public static FfiConverterTypeUserTrust INSTANCE = new FfiConverterTypeUserTrust();

    /// <summary>
    /// UserTrust members are returned directly, with no new instance per read.
    /// </summary>
    public override UserTrust Read(BigEndianStream stream)
    {
        var value = stream.ReadInt();
        return value switch
        {
            1 => UserTrust.NoIdentity,
            2 => UserTrust.Unverified,
            3 => UserTrust.Verified,
            4 => UserTrust.VerificationBroken,
            _ => throw new InternalException(string.Format("invalid enum value '{0}' in FfiConverterTypeUserTrust.Read()", value)),
        };
    }

    /// <summary>
    /// Returns 4 for every input, including a value Write would reject, because no member carries a
    /// payload.
    /// </summary>
    public override int AllocationSize(UserTrust value)
    {
        return 4;
    }

    /// <summary>
    /// The tag numbers here must mirror the Read mapping exactly. For example, Verified is written
    /// as 3 and read back from 3.
    /// </summary>
    public override void Write(UserTrust value, BigEndianStream stream)
    {
        switch (value)
        {
            case UserTrust.NoIdentity:
                stream.WriteInt(1);
                break;
            case UserTrust.Unverified:
                stream.WriteInt(2);
                break;
            case UserTrust.Verified:
                stream.WriteInt(3);
                break;
            case UserTrust.VerificationBroken:
                stream.WriteInt(4);
                break;
            // Reached by any UserTrust value outside the four named members.
            default:
                throw new InternalException(string.Format("invalid enum value '{0}' in FfiConverterTypeUserTrust.Write()", value));
        }
    }
}

/// <summary>
/// Eight variants with tags 1 through 8, where only tags 5 and 8 are followed by payload bytes.
/// </summary>
class FfiConverterTypeVerificationStep : FfiConverterRustBuffer<VerificationStep>
{
    public static FfiConverterRustBuffer<VerificationStep> INSTANCE = new FfiConverterTypeVerificationStep();

    /// <summary>
    /// Decodes the tag and then the variant's fields. For Cancelled, the Boolean is read before the
    /// String because C# evaluates constructor arguments left to right, which matches the order
    /// Write emits them.
    /// </summary>
    public override VerificationStep Read(BigEndianStream stream)
    {
        var value = stream.ReadInt();
        return value switch
        {
            1 => new VerificationStep.Requested(),
            2 => new VerificationStep.Incoming(),
            3 => new VerificationStep.Ready(),
            4 => new VerificationStep.Starting(),
            5 => new VerificationStep.Emojis(
                FfiConverterSequenceRecordTypeVerificationEmoji.INSTANCE.Read(stream)
            ),
            6 => new VerificationStep.Confirmed(),
            7 => new VerificationStep.Done(),
            8 => new VerificationStep.Cancelled(
                FfiConverterBoolean.INSTANCE.Read(stream),
                FfiConverterString.INSTANCE.Read(stream)
            ),
            _ => throw new InternalException(string.Format("invalid enum value '{0}' in FfiConverterTypeVerificationStep.Read()", value)),
        };
    }

    /// <summary>
    /// Adds the payload sizes to the 4-byte tag. Six variants return 4 flat.
    /// </summary>
    public override int AllocationSize(VerificationStep value)
    {
        switch (value)
        {
            case VerificationStep.Requested _:
                return 4;
            case VerificationStep.Incoming _:
                return 4;
            case VerificationStep.Ready _:
                return 4;
            case VerificationStep.Starting _:
                return 4;
            // The emoji array's size comes from the sequence converter, which accounts for the
            // array's own contents.
            case VerificationStep.Emojis(var emojivalue):
                return 4
                + FfiConverterSequenceRecordTypeVerificationEmoji.INSTANCE.AllocationSize(emojivalue);
            case VerificationStep.Confirmed _:
                return 4;
            case VerificationStep.Done _:
                return 4;
            // Cancelled sums the tag, the Boolean's reported size and the String's reported size.
            // A longer reason therefore gives a larger total.
            case VerificationStep.Cancelled(var bbyus, var reason):
                return 4
                + FfiConverterBoolean.INSTANCE.AllocationSize(bbyus)
                + FfiConverterString.INSTANCE.AllocationSize(reason);
            default:
                throw new InternalException(string.Format("invalid enum value '{0}' in FfiConverterTypeVerificationStep.AllocationSize()", value));
        }
    }

    /// <summary>
    /// Emits the tag and then the payload. The payload order must stay in step with Read and
    /// AllocationSize.
    /// </summary>
    public override void Write(VerificationStep value, BigEndianStream stream)
    {
        switch (value)
        {
            case VerificationStep.Requested _:
                stream.WriteInt(1);
                break;
            case VerificationStep.Incoming _:
                stream.WriteInt(2);
                break;
            case VerificationStep.Ready _:
                stream.WriteInt(3);
                break;
            case VerificationStep.Starting _:
                stream.WriteInt(4);
                break;
            case VerificationStep.Emojis(var emojivalue):
                stream.WriteInt(5);
                FfiConverterSequenceRecordTypeVerificationEmoji.INSTANCE.Write(emojivalue, stream);
                break;
            case VerificationStep.Confirmed _:
                stream.WriteInt(6);
                break;
            case VerificationStep.Done _:
                stream.WriteInt(7);
                break;
            // The Boolean goes first and the reason string second. Swapping these would make Read
            // interpret string bytes as the flag.
            case VerificationStep.Cancelled(var bbyus, var reason):
                stream.WriteInt(8);
                FfiConverterBoolean.INSTANCE.Write(bbyus, stream);
                FfiConverterString.INSTANCE.Write(reason, stream);
                break;
            default:
                throw new InternalException(string.Format("invalid enum value '{0}' in FfiConverterTypeVerificationStep.Write()", value));
        }
    }
}
