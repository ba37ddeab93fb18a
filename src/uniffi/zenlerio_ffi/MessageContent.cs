/*
 * Converts three message value types to and from a flat stream. Each converter's Read takes an int
 * tag and maps it to a case, reading a trailing string only for Text and Emote. Write emits the
 * same tag and payload, and AllocationSize reports how many bytes Write will produce so a buffer
 * can be sized first. Tags are explicit numbers starting at 1, so Read and Write must agree with
 * each other and with the far side. A tag or value outside the known set raises InternalException.
 */
using System;
    using uniffi.zenlerio_ffi;
namespace uniffi.zenlerio_ffi;

    /// <summary>
    /// Thrown by all three converters when a tag or value matches no case. The message names the
    /// converter and method that failed.
    /// </summary>
    internal class InternalException(string message) : Exception(message);
    
/// <summary>
/// A closed set of message kinds, built as a base record with nested record subtypes, where only
/// Text and Emote carry data. Records compare by type and fields, so two Text values with the same
/// Body are equal, and any two Image values are equal.
/// </summary>
internal record MessageContent : IEquatable<MessageContent>
{
    
    /// <summary>
    /// A bare MessageContent made with this constructor is none of the nested cases, so every
    /// switch in FfiConverterTypeMessageContent sends it to default and throws.
    /// </summary>
    public MessageContent() { }
    public record Text(
        string Body) : MessageContent()
    {
        
    }
    public record Emote(
        string Body) : MessageContent()
    {
        
    }
    public record Image() : MessageContent()
    {
        
    }
    public record Video() : MessageContent()
    {
        
    }
    public record Audio() : MessageContent()
    {
        
    }
    public record File() : MessageContent()
    {
        
    }
    public record Location() : MessageContent()
    {
        
    }
    public record Sticker() : MessageContent()
    {
        
    }
    public record Poll() : MessageContent()
    {
        
    }
    public record Encrypted() : MessageContent()
    {
        
    }
    public record Invite() : MessageContent()
    {
        
    }
    public record Other() : MessageContent()
    {
        
    }

}
/// <summary>
/// Maps the MessageContent subtypes to tags 1 to 12 in declaration order. A new subtype needs a
/// case with the same number in Read, AllocationSize and Write.
/// </summary>
class FfiConverterTypeMessageContent : FfiConverterRustBuffer<MessageContent> {
    public static FfiConverterRustBuffer<MessageContent> INSTANCE = new FfiConverterTypeMessageContent();

    /// <summary>
    /// The tag is consumed before the switch, so on an unknown tag the stream has already moved
    /// past it when the exception is thrown.
    /// </summary>
    public override MessageContent Read(BigEndianStream stream) {
        var value = stream.ReadInt();
        switch(value) {
            // The body follows the tag directly in the stream.
            case 1: return new MessageContent.Text(
                FfiConverterString.INSTANCE.Read(stream)
                );
            case 2: return new MessageContent.Emote(
                FfiConverterString.INSTANCE.Read(stream)
                );
            case 3: return new MessageContent.Image();
            case 4: return new MessageContent.Video();
            case 5: return new MessageContent.Audio();
            case 6: return new MessageContent.File();
            case 7: return new MessageContent.Location();
            case 8: return new MessageContent.Sticker();
            case 9: return new MessageContent.Poll();
            case 10: return new MessageContent.Encrypted();
            case 11: return new MessageContent.Invite();
            case 12: return new MessageContent.Other();
            default: throw new InternalException(String.Format("invalid enum value '{0}' in FfiConverterTypeMessageContent.Read()", value));
                
        }
    }

    /// <summary>
    /// Every case counts a 4-byte tag, and Text and Emote add the string converter's size for Body.
    /// For example, a Text whose Body encodes to n bytes reports 4 + n.
    /// </summary>
    public override int AllocationSize(MessageContent value) {
        switch (value) {
            case MessageContent.Text:
                return 4
                    + FfiConverterString.INSTANCE.AllocationSize(((MessageContent.Text)value).Body);
            case MessageContent.Emote:
                return 4
                    + FfiConverterString.INSTANCE.AllocationSize(((MessageContent.Emote)value).Body);
            case MessageContent.Image:
                return 4;
            case MessageContent.Video:
                return 4;
            case MessageContent.Audio:
                return 4;
            case MessageContent.File:
                return 4;
            case MessageContent.Location:
                return 4;
            case MessageContent.Sticker:
                return 4;
            case MessageContent.Poll:
                return 4;
            case MessageContent.Encrypted:
                return 4;
            case MessageContent.Invite:
                return 4;
            case MessageContent.Other:
                return 4;
            // A null value matches no type pattern and also lands here, shown as empty in the
            // message.
            default:
                throw new InternalException(String.Format("invalid enum value '{0}' in FfiConverterTypeMessageContent.AllocationSize()", value));
        }
    }

    /// <summary>
    /// Writes the body after the tag, mirroring Read, so a reader on the far side finds the payload
    /// where it expects it.
    /// </summary>
    public override void Write(MessageContent value, BigEndianStream stream) {
        switch (value) {
            case MessageContent.Text:
                stream.WriteInt(1);
                FfiConverterString.INSTANCE.Write(((MessageContent.Text)value).Body, stream);
                break;
            case MessageContent.Emote:
                stream.WriteInt(2);
                FfiConverterString.INSTANCE.Write(((MessageContent.Emote)value).Body, stream);
                break;
            case MessageContent.Image:
                stream.WriteInt(3);
                break;
            case MessageContent.Video:
                stream.WriteInt(4);
                break;
            case MessageContent.Audio:
                stream.WriteInt(5);
                break;
            case MessageContent.File:
                stream.WriteInt(6);
                break;
            case MessageContent.Location:
                stream.WriteInt(7);
                break;
            case MessageContent.Sticker:
                stream.WriteInt(8);
                break;
            case MessageContent.Poll:
                stream.WriteInt(9);
                break;
            case MessageContent.Encrypted:
                stream.WriteInt(10);
                break;
            case MessageContent.Invite:
                stream.WriteInt(11);
                break;
            case MessageContent.Other:
                stream.WriteInt(12);
                break;
            default:
                throw new InternalException(String.Format("invalid enum value '{0}' in FfiConverterTypeMessageContent.Write()", value));
        }
    }

}
/// <summary>
/// The C# values of these members start at 0, but the converter writes its own tags starting at 1,
/// so casting to int does not give the wire value.
/// </summary>
public enum MessageDelivery
{
    
    Sending,
    Failed,
    Sent,
    Read
}
/// <summary>
/// For example, Sent has the C# value 2, but Write emits 3, and Read maps 3 back to Sent.
/// </summary>
class FfiConverterTypeMessageDelivery : FfiConverterRustBuffer<MessageDelivery> {
    public static FfiConverterTypeMessageDelivery INSTANCE = new FfiConverterTypeMessageDelivery();

    public override MessageDelivery Read(BigEndianStream stream) {
        var value = stream.ReadInt();
        switch(value) {
            case 1: return MessageDelivery.Sending;
            case 2: return MessageDelivery.Failed;
            case 3: return MessageDelivery.Sent;
            case 4: return MessageDelivery.Read;
            default: throw new InternalException(String.Format("invalid enum value '{0}' in FfiConverterTypeMessageDelivery.Read()", value));
        }
    }

    /// <summary>
    /// Every member is written as a single int tag with no payload, so the size is always 4.
    /// </summary>
    public override int AllocationSize(MessageDelivery value) {
        return 4;
    }

    public override void Write(MessageDelivery value, BigEndianStream stream) {
        switch (value) {
            case MessageDelivery.Sending:
                stream.WriteInt(1);
                break;
            case MessageDelivery.Failed:
                stream.WriteInt(2);
                break;
            case MessageDelivery.Sent:
                stream.WriteInt(3);
                break;
            case MessageDelivery.Read:
                stream.WriteInt(4);
                break;
            // Reached by a value cast from an int outside the declared members, such as
            // (MessageDelivery)9.
            default:
                throw new InternalException(String.Format("invalid enum value '{0}' in FfiConverterTypeMessageDelivery.Write()", value));
        }
    }
}
/// <summary>
/// As with MessageDelivery, the wire tags run from 1 to 7 in declaration order rather than the C#
/// values 0 to 6.
/// </summary>
public enum MessageShield
{
    
    AuthenticityNotGuaranteed,
    UnknownDevice,
    UnverifiedDevice,
    UnverifiedSender,
    IdentityChanged,
    MismatchedSender,
    SentInClear
}
/// <summary>
/// A fixed two-way table between the seven members and tags 1 to 7. Reordering the enum members
/// leaves the wire format unchanged, but renumbering a case changes it.
/// </summary>
class FfiConverterTypeMessageShield : FfiConverterRustBuffer<MessageShield> {
    public static FfiConverterTypeMessageShield INSTANCE = new FfiConverterTypeMessageShield();

    public override MessageShield Read(BigEndianStream stream) {
        var value = stream.ReadInt();
        switch(value) {
            case 1: return MessageShield.AuthenticityNotGuaranteed;
            case 2: return MessageShield.UnknownDevice;
            case 3: return MessageShield.UnverifiedDevice;
            case 4: return MessageShield.UnverifiedSender;
            case 5: return MessageShield.IdentityChanged;
            case 6: return MessageShield.MismatchedSender;
            case 7: return MessageShield.SentInClear;
            default: throw new InternalException(String.Format("invalid enum value '{0}' in FfiConverterTypeMessageShield.Read()", value));
        }
    }

    public override int AllocationSize(MessageShield value) {
        return 4;
    }

    public override void Write(MessageShield value, BigEndianStream stream) {
        switch (value) {
            case MessageShield.AuthenticityNotGuaranteed:
                stream.WriteInt(1);
                break;
            case MessageShield.UnknownDevice:
                stream.WriteInt(2);
                break;
            case MessageShield.UnverifiedDevice:
                stream.WriteInt(3);
                break;
            case MessageShield.UnverifiedSender:
                stream.WriteInt(4);
                break;
            case MessageShield.IdentityChanged:
                stream.WriteInt(5);
                break;
            case MessageShield.MismatchedSender:
                stream.WriteInt(6);
                break;
            case MessageShield.SentInClear:
                stream.WriteInt(7);
                break;
            // Catches undeclared numeric values cast to MessageShield before anything is written.
            default:
                throw new InternalException(String.Format("invalid enum value '{0}' in FfiConverterTypeMessageShield.Write()", value));
        }
    }
}
