/*
 * Defines the value types that pass through the converter layer and, for each one, a converter
 * that writes it to a BigEndianStream and reads it back. Every converter writes an int tag first;
 * AllocationSize counts 4 bytes for that tag. Simple enums carry only the tag. The NewsBlockItem
 * variants and the ZenlerioException variants also carry string payloads, which are written and
 * read through FfiConverterString or FfiConverterSequenceString. Read and Write in each converter
 * must use the same tag numbers and the same field order, or values will decode as the wrong
 * variant or with their fields swapped.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using Microsoft.Win32.SafeHandles;
using System.Buffers.Binary;

namespace uniffi.zenlerio_ffi;

/// <summary>
/// A closed set of content blocks: the nested records are the variants, and the base type holds no
/// data of its own. The record members are written out explicitly, and equality for every variant
/// rests on the EqualityContract comparison made here.
/// </summary>
internal record NewsBlockItem
{
    /// <summary>
    /// Builds "Name { members }". Because the base PrintMembers returns false, a bare NewsBlockItem
    /// prints as "NewsBlockItem { }" with no extra space.
    /// </summary>
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("NewsBlockItem");
        sb.Append(" { ");
        if (PrintMembers(sb)) {
            sb.Append(' ');
        }
        sb.Append('}');
        return sb.ToString();
    }

    /// <summary>
    /// Returns false because the base has no members. That result tells an overriding PrintMembers
    /// not to write a leading ", " before its own fields.
    /// </summary>
    protected virtual bool PrintMembers(StringBuilder builder) {
        return false;
    }

    /// <summary>
    /// The hash depends only on the runtime type, through EqualityContract. Each variant then folds
    /// its own fields onto this value.
    /// </summary>
    public override int GetHashCode()
    {
        return EqualityComparer<Type>.Default.GetHashCode(EqualityContract);
    }

    /// <summary>
    /// Two values are equal here only when they are the same reference, or when other is non-null
    /// and has the same EqualityContract. So Heading("a") and Paragraph("a") are never equal,
    /// because their contracts differ.
    /// </summary>
    public virtual bool Equals(NewsBlockItem? other)
    {
        return (object?) this == other ||
            other != null &&
            EqualityContract == other.EqualityContract;
    }

    /// <summary>
    /// Copy constructor used by with-expressions. The base has no state, so there is nothing to
    /// copy.
    /// </summary>
    protected NewsBlockItem(NewsBlockItem original) {
        
    }
    public NewsBlockItem() {
    }

    /// <summary>
    /// Variant holding one text string; the converter writes it with tag 1.
    /// </summary>
    public record Heading(
        string Text) : NewsBlockItem
    {
        /// <summary>
        /// Reports Heading as the equality type, so the base Equals rejects any other variant.
        /// </summary>
        protected override Type EqualityContract => typeof(Heading);

        /// <summary>
        /// For example, Heading("Intro") prints as "Heading { Text = Intro }".
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Heading");
            sb.Append(" { ");
            if (PrintMembers(sb)) {
                sb.Append(' ');
            }
            sb.Append('}');
            return sb.ToString();
        }

        /// <summary>
        /// Calls the base first; the base returns false, so no comma is written. Returning true
        /// makes ToString add the space before the closing brace.
        /// </summary>
        protected override bool PrintMembers(StringBuilder builder) {
            if (base.PrintMembers(builder)) { 
                builder.Append(", "); 
            }
            builder.Append("Text = ");
            builder.Append(this.Text);
            return true;
        }

        public override int GetHashCode()
        {
            // Combines the type hash with the Text hash. EqualityComparer<string>.Default returns
            // 0 for a null Text instead of throwing.
            return base.GetHashCode() * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Text);
        }

        public virtual bool Equals(Heading? other)
        {
            // base.Equals covers a null other and a mismatched type before other.Text is read.
            // Text is then compared with the default ordinal string equality.
            return (object?) this == other ||
                base.Equals(other) &&
                EqualityComparer<string>.Default.Equals(Text, other.Text);
        }

        /// <summary>
        /// Copies Text, so a with-expression yields a separate Heading with the same string.
        /// </summary>
        protected Heading(Heading original)
            : base(original)
        {
            Text = original.Text;
        }
    }

    /// <summary>
    /// Same shape as Heading, but written with tag 2; it never equals a Heading with the same text.
    /// </summary>
    public record Paragraph(
        string Text) : NewsBlockItem
    {
        protected override Type EqualityContract => typeof(Paragraph);

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Paragraph");
            sb.Append(" { ");
            if (PrintMembers(sb)) {
                sb.Append(' ');
            }
            sb.Append('}');
            return sb.ToString();
        }

        protected override bool PrintMembers(StringBuilder builder) {
            if (base.PrintMembers(builder)) { 
                builder.Append(", "); 
            }
            builder.Append("Text = ");
            builder.Append(this.Text);
            return true;
        }

        public override int GetHashCode()
        {
            // Same fold as Heading. Equal Text in a Heading and a Paragraph still hashes
            // differently when their type hashes differ.
            return base.GetHashCode() * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Text);
        }

        public virtual bool Equals(Paragraph? other)
        {
            return (object?) this == other ||
                base.Equals(other) &&
                EqualityComparer<string>.Default.Equals(Text, other.Text);
        }

        protected Paragraph(Paragraph original)
            : base(original)
        {
            Text = original.Text;
        }
    }

    /// <summary>
    /// Same shape as Heading and Paragraph, written with tag 3.
    /// </summary>
    public record Quote(
        string Text) : NewsBlockItem
    {
        protected override Type EqualityContract => typeof(Quote);

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Quote");
            sb.Append(" { ");
            if (PrintMembers(sb)) {
                sb.Append(' ');
            }
            sb.Append('}');
            return sb.ToString();
        }

        protected override bool PrintMembers(StringBuilder builder) {
            if (base.PrintMembers(builder)) { 
                builder.Append(", "); 
            }
            builder.Append("Text = ");
            builder.Append(this.Text);
            return true;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode() * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Text);
        }

        /// <summary>
        /// Equal only to another Quote whose Text is equal under ordinal comparison.
        /// </summary>
        public virtual bool Equals(Quote? other)
        {
            return (object?) this == other ||
                base.Equals(other) &&
                EqualityComparer<string>.Default.Equals(Text, other.Text);
        }

        protected Quote(Quote original)
            : base(original)
        {
            Text = original.Text;
        }
    }

    /// <summary>
    /// Variant holding a list of strings as an array; written with tag 4 through
    /// FfiConverterSequenceString.
    /// </summary>
    public record Bullets(
        string[] Items) : NewsBlockItem
    {
        protected override Type EqualityContract => typeof(Bullets);

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Bullets");
            sb.Append(" { ");
            if (PrintMembers(sb)) {
                sb.Append(' ');
            }
            sb.Append('}');
            return sb.ToString();
        }

        protected override bool PrintMembers(StringBuilder builder) {
            if (base.PrintMembers(builder)) { 
                builder.Append(", "); 
            }
            builder.Append("Items = ");
            // StringBuilder.Append(object) on a string[] writes the array's ToString, which is its
            // type name and not its elements.
            builder.Append(this.Items);
            return true;
        }

        public override int GetHashCode()
        {
            // EqualityComparer<string[]>.Default hashes the array by reference, so two arrays with
            // the same items usually give different hashes.
            return base.GetHashCode() * -1521134295 + EqualityComparer<string[]>.Default.GetHashCode(Items);
        }

        public virtual bool Equals(Bullets? other)
        {
            // Arrays are compared by reference. Two Bullets built from separate arrays holding the
            // same items are not equal; they are equal only when they share one array instance.
            return (object?) this == other ||
                base.Equals(other) &&
                EqualityComparer<string[]>.Default.Equals(Items, other.Items);
        }

        protected Bullets(Bullets original)
            : base(original)
        {
            // Copies the array reference. The copy and the original share one array, so changing
            // an element through either is visible in both.
            Items = original.Items;
        }
    }

    /// <summary>
    /// Variant with two strings, File then Alt; written with tag 5 in that order.
    /// </summary>
    public record Image(
        string File, 
        string Alt) : NewsBlockItem
    {
        protected override Type EqualityContract => typeof(Image);

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Image");
            sb.Append(" { ");
            if (PrintMembers(sb)) {
                sb.Append(' ');
            }
            sb.Append('}');
            return sb.ToString();
        }

        protected override bool PrintMembers(StringBuilder builder) {
            if (base.PrintMembers(builder)) { 
                builder.Append(", "); 
            }
            builder.Append("File = ");
            builder.Append(this.File);
            builder.Append(", ");
            builder.Append("Alt = ");
            builder.Append(this.Alt);
            return true;
        }

        public override int GetHashCode()
        {
            // Folds File first, then Alt. Swapping the two strings usually changes the hash, which
            // matches Equals comparing each field by position.
            return (base.GetHashCode() * -1521134295 + EqualityComparer<string>.Default.GetHashCode(File)) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Alt);
        }

        public virtual bool Equals(Image? other)
        {
            // Both strings must match their counterpart in the same position. Swapping File and
            // Alt gives a value that is not equal.
            return (object?) this == other ||
                base.Equals(other) &&
                EqualityComparer<string>.Default.Equals(File, other.File) &&
                EqualityComparer<string>.Default.Equals(Alt, other.Alt);
        }

        protected Image(Image original)
            : base(original)
        {
            File = original.File;
            Alt = original.Alt;
        }
    }
}



/// <summary>
/// Encodes a NewsBlockItem as an int tag (1 to 5, one per variant) followed by that variant's
/// fields. AllocationSize gives the byte count that Write produces.
/// </summary>
internal class FfiConverterTypeNewsBlockItem : FfiConverterRustBuffer<NewsBlockItem>
{
    /// <summary>
    /// Shared instance, used the same way as the other converters' INSTANCE fields.
    /// </summary>
    public static FfiConverterRustBuffer<NewsBlockItem> INSTANCE = new FfiConverterTypeNewsBlockItem();

    public override NewsBlockItem Read(BigEndianStream stream)
    {
        // The tag must be read before any payload, because it decides how many strings follow and
        // of what kind.
        var value = stream.ReadInt();
        switch(value) {
            case 1:
                return new NewsBlockItem.Heading(
                    FfiConverterString.INSTANCE.Read(stream)
                );
            case 2:
                return new NewsBlockItem.Paragraph(
                    FfiConverterString.INSTANCE.Read(stream)
                );
            case 3:
                return new NewsBlockItem.Quote(
                    FfiConverterString.INSTANCE.Read(stream)
                );
            case 4:
                return new NewsBlockItem.Bullets(
                    FfiConverterSequenceString.INSTANCE.Read(stream)
                );
            case 5:
                // File is read before Alt, matching the order in Write. Reversing either side
                // would swap the two fields on the other end.
                return new NewsBlockItem.Image(
                    FfiConverterString.INSTANCE.Read(stream),
                    FfiConverterString.INSTANCE.Read(stream)
                );
            // Any other tag, such as 0 or 6, throws InternalException without reading any further
            // bytes.
            default:
                throw new InternalException($"invalid enum value '{value}' in FfiConverterTypeNewsBlockItem.Read()");
        }
    }

    /// <summary>
    /// Returns 4 for the tag plus the payload size. For example, an Image is 4 + size(File) +
    /// size(Alt).
    /// </summary>
    public override int AllocationSize(NewsBlockItem value)
    {
        switch(value) {
            case NewsBlockItem.Heading inner:
                return (
                    4
                    + FfiConverterString.INSTANCE.AllocationSize(inner.Text)
                );
            case NewsBlockItem.Paragraph inner:
                return (
                    4
                    + FfiConverterString.INSTANCE.AllocationSize(inner.Text)
                );
            case NewsBlockItem.Quote inner:
                return (
                    4
                    + FfiConverterString.INSTANCE.AllocationSize(inner.Text)
                );
            case NewsBlockItem.Bullets inner:
                return (
                    4
                    + FfiConverterSequenceString.INSTANCE.AllocationSize(inner.Items)
                );
            case NewsBlockItem.Image inner:
                return (
                    4
                    + FfiConverterString.INSTANCE.AllocationSize(inner.File)
                    + FfiConverterString.INSTANCE.AllocationSize(inner.Alt)
                );
            // Reached for a null value, which no type pattern matches, and for a plain
            // NewsBlockItem that is not one of the five variants.
            default:
                throw new InternalException($"invalid enum value '{value}' in FfiConverterTypeNewsBlockItem.AllocationSize()");
        }
    }

    /// <summary>
    /// The tag numbers written here must be the ones Read switches on: Heading 1, Paragraph 2,
    /// Quote 3, Bullets 4, Image 5.
    /// </summary>
    public override void Write(NewsBlockItem value, BigEndianStream stream)
    {
        switch(value) {
            case NewsBlockItem.Heading inner:
                stream.WriteInt(1);
                FfiConverterString.INSTANCE.Write(inner.Text, stream);
                break;
            case NewsBlockItem.Paragraph inner:
                stream.WriteInt(2);
                FfiConverterString.INSTANCE.Write(inner.Text, stream);
                break;
            case NewsBlockItem.Quote inner:
                stream.WriteInt(3);
                FfiConverterString.INSTANCE.Write(inner.Text, stream);
                break;
            case NewsBlockItem.Bullets inner:
                stream.WriteInt(4);
                FfiConverterSequenceString.INSTANCE.Write(inner.Items, stream);
                break;
            case NewsBlockItem.Image inner:
                stream.WriteInt(5);
                FfiConverterString.INSTANCE.Write(inner.File, stream);
                FfiConverterString.INSTANCE.Write(inner.Alt, stream);
                break;
            default:
                throw new InternalException($"invalid enum value '{value}' in FfiConverterTypeNewsBlockItem.Write()");
        }
    }
}


/// <summary>
/// Three-way setting. The wire tags are 1 to 3, while the enum's underlying values are 0 to 2, so
/// the mapping goes only through the switches below.
/// </summary>
internal enum NotificationText
{
    
    Always,
    WhenUnlocked,
    Never
}

internal class FfiConverterTypeNotificationText: FfiConverterRustBuffer<NotificationText> {
    public static FfiConverterTypeNotificationText INSTANCE = new FfiConverterTypeNotificationText();

    public override NotificationText Read(BigEndianStream stream)
    {
        // For example, 2 reads as WhenUnlocked; 0 or 4 throws.
        var value = stream.ReadInt();
        switch(value) {
            case 1: return NotificationText.Always;
            case 2: return NotificationText.WhenUnlocked;
            case 3: return NotificationText.Never;
            default: throw new InternalException($"invalid enum value '{value}' in FfiConverterTypeNotificationText.Read()");
        }
    }

    public override int AllocationSize(NotificationText value)
    {
        // Only the tag is written, so the size is always 4 whatever the value.
        return 4;
    }

    public override void Write(NotificationText value, BigEndianStream stream)
    {
        // The default case is reached only for a value cast from an out-of-range integer, such as
        // (NotificationText)5.
        switch(value) {
            case NotificationText.Always:
                stream.WriteInt(1);
                break;
            case NotificationText.WhenUnlocked:
                stream.WriteInt(2);
                break;
            case NotificationText.Never:
                stream.WriteInt(3);
                break;
            default: throw new InternalException($"invalid enum value '{value}' in FfiConverterTypeNotificationText.Write()");
        }
    }
}




    /// <summary>
    /// Five ordered levels. Wire tags run from 1 (TooShort) to 5 (Strong), one above each
    /// underlying value.
    /// </summary>
    internal enum PassphraseStrength
{
    
    TooShort,
    NoSymbol,
    Weak,
    Fair,
    Strong
}

internal class FfiConverterTypePassphraseStrength: FfiConverterRustBuffer<PassphraseStrength> {
    public static FfiConverterTypePassphraseStrength INSTANCE = new FfiConverterTypePassphraseStrength();

    public override PassphraseStrength Read(BigEndianStream stream)
    {
        // For example, tag 4 yields Fair, whose underlying value is 3.
        var value = stream.ReadInt();
        switch(value) {
            case 1: return PassphraseStrength.TooShort;
            case 2: return PassphraseStrength.NoSymbol;
            case 3: return PassphraseStrength.Weak;
            case 4: return PassphraseStrength.Fair;
            case 5: return PassphraseStrength.Strong;
            default: throw new InternalException($"invalid enum value '{value}' in FfiConverterTypePassphraseStrength.Read()");
        }
    }

    public override int AllocationSize(PassphraseStrength value)
    {
        // Only the 4-byte tag is written.
        return 4;
    }

    public override void Write(PassphraseStrength value, BigEndianStream stream)
    {
        // Reordering the enum members would change their underlying values but not these tags,
        // because each tag is chosen by name.
        switch(value) {
            case PassphraseStrength.TooShort:
                stream.WriteInt(1);
                break;
            case PassphraseStrength.NoSymbol:
                stream.WriteInt(2);
                break;
            case PassphraseStrength.Weak:
                stream.WriteInt(3);
                break;
            case PassphraseStrength.Fair:
                stream.WriteInt(4);
                break;
            case PassphraseStrength.Strong:
                stream.WriteInt(5);
                break;
            default: throw new InternalException($"invalid enum value '{value}' in FfiConverterTypePassphraseStrength.Write()");
        }
    }
}


/// <summary>
/// Error type whose subclasses are the variants; each one carries only the message passed to its
/// constructor.
/// </summary>
internal class ZenlerioException: UniffiException {
    /// <summary>
    /// Because this constructor is private, only the nested classes can derive from this type.
    /// </summary>
    private ZenlerioException(string message): base(message) {
    }

    // Each variant is a nested class
    // Flat enums carries a string error message, so no special implementation is necessary.
    public class InvalidCredentials : ZenlerioException {
        public InvalidCredentials(string message): base(message) {
        }
    }
    
    public class UserDeactivated : ZenlerioException {
        public UserDeactivated(string message): base(message) {
        }
    }
    
    public class RateLimited : ZenlerioException {
        public RateLimited(string message): base(message) {
        }
    }
    
    public class ServerNotFound : ZenlerioException {
        public ServerNotFound(string message): base(message) {
        }
    }
    
    public class PasswordLoginUnsupported : ZenlerioException {
        public PasswordLoginUnsupported(string message): base(message) {
        }
    }
    
    public class Network : ZenlerioException {
        public Network(string message): base(message) {
        }
    }
    
    public class NotLoggedIn : ZenlerioException {
        public NotLoggedIn(string message): base(message) {
        }
    }
    
    public class InvalidSession : ZenlerioException {
        public InvalidSession(string message): base(message) {
        }
    }
    
    public class InvalidRecoveryKey : ZenlerioException {
        public InvalidRecoveryKey(string message): base(message) {
        }
    }
    
    public class WeakPassphrase : ZenlerioException {
        public WeakPassphrase(string message): base(message) {
        }
    }
    
    public class WeakPassword : ZenlerioException {
        public WeakPassword(string message): base(message) {
        }
    }
    
    public class UsernameTaken : ZenlerioException {
        public UsernameTaken(string message): base(message) {
        }
    }
    
    public class InvalidInviteCode : ZenlerioException {
        public InvalidInviteCode(string message): base(message) {
        }
    }
    
    public class RegistrationUnavailable : ZenlerioException {
        public RegistrationUnavailable(string message): base(message) {
        }
    }
    
    public class InvalidPin : ZenlerioException {
        public InvalidPin(string message): base(message) {
        }
    }
    
    public class InvalidName : ZenlerioException {
        public InvalidName(string message): base(message) {
        }
    }
    
    public class FileTooLarge : ZenlerioException {
        public FileTooLarge(string message): base(message) {
        }
    }
    
    public class LiveLocationEnded : ZenlerioException {
        public LiveLocationEnded(string message): base(message) {
        }
    }
    
    /// <summary>
    /// Last variant; the converter maps it to tag 19.
    /// </summary>
    public class Other : ZenlerioException {
        public Other(string message): base(message) {
        }
    }

}

/// <summary>
/// Converts ZenlerioException variants to and from tags 1 to 19, in declaration order. It also
/// implements CallStatusErrorHandler&lt;ZenlerioException&gt;.
/// </summary>
internal class FfiConverterTypeZenlerioError : FfiConverterRustBuffer<ZenlerioException>, CallStatusErrorHandler<ZenlerioException> {
    public static FfiConverterTypeZenlerioError INSTANCE = new FfiConverterTypeZenlerioError();

    public override ZenlerioException Read(BigEndianStream stream)
    {
        // The tag selects the variant, and the string that follows becomes the exception's
        // Message.
        var value = stream.ReadInt();
        switch(value) {
            case 1: return new ZenlerioException.InvalidCredentials(FfiConverterString.INSTANCE.Read(stream));
            case 2: return new ZenlerioException.UserDeactivated(FfiConverterString.INSTANCE.Read(stream));
            case 3: return new ZenlerioException.RateLimited(FfiConverterString.INSTANCE.Read(stream));
            case 4: return new ZenlerioException.ServerNotFound(FfiConverterString.INSTANCE.Read(stream));
            case 5: return new ZenlerioException.PasswordLoginUnsupported(FfiConverterString.INSTANCE.Read(stream));
            case 6: return new ZenlerioException.Network(FfiConverterString.INSTANCE.Read(stream));
            case 7: return new ZenlerioException.NotLoggedIn(FfiConverterString.INSTANCE.Read(stream));
            case 8: return new ZenlerioException.InvalidSession(FfiConverterString.INSTANCE.Read(stream));
            case 9: return new ZenlerioException.InvalidRecoveryKey(FfiConverterString.INSTANCE.Read(stream));
            case 10: return new ZenlerioException.WeakPassphrase(FfiConverterString.INSTANCE.Read(stream));
            case 11: return new ZenlerioException.WeakPassword(FfiConverterString.INSTANCE.Read(stream));
            case 12: return new ZenlerioException.UsernameTaken(FfiConverterString.INSTANCE.Read(stream));
            case 13: return new ZenlerioException.InvalidInviteCode(FfiConverterString.INSTANCE.Read(stream));
            case 14: return new ZenlerioException.RegistrationUnavailable(FfiConverterString.INSTANCE.Read(stream));
            case 15: return new ZenlerioException.InvalidPin(FfiConverterString.INSTANCE.Read(stream));
            case 16: return new ZenlerioException.InvalidName(FfiConverterString.INSTANCE.Read(stream));
            case 17: return new ZenlerioException.FileTooLarge(FfiConverterString.INSTANCE.Read(stream));
            case 18: return new ZenlerioException.LiveLocationEnded(FfiConverterString.INSTANCE.Read(stream));
            case 19: return new ZenlerioException.Other(FfiConverterString.INSTANCE.Read(stream));
            // A tag outside 1 to 19, for example 0 or 20, throws InternalException.
            default: throw new InternalException($"invalid error value '{value}' in FfiConverterTypeZenlerioError.Read()");
        }
    }

    public override int AllocationSize(ZenlerioException value)
    {
        // The same formula holds for every variant: 4 bytes for the tag plus the encoded size of
        // Message.
        return 4
            + FfiConverterString.INSTANCE.AllocationSize(value.Message);
    }

    public override void Write(ZenlerioException value, BigEndianStream stream)
    {
        // The tags here must stay in step with Read. Adding a variant means adding it with the
        // same number to both switches.
        switch(value) {
            case ZenlerioException.InvalidCredentials variant_value:
                stream.WriteInt(1);
                break;
            case ZenlerioException.UserDeactivated variant_value:
                stream.WriteInt(2);
                break;
            case ZenlerioException.RateLimited variant_value:
                stream.WriteInt(3);
                break;
            case ZenlerioException.ServerNotFound variant_value:
                stream.WriteInt(4);
                break;
            case ZenlerioException.PasswordLoginUnsupported variant_value:
                stream.WriteInt(5);
                break;
            case ZenlerioException.Network variant_value:
                stream.WriteInt(6);
                break;
            case ZenlerioException.NotLoggedIn variant_value:
                stream.WriteInt(7);
                break;
            case ZenlerioException.InvalidSession variant_value:
                stream.WriteInt(8);
                break;
            case ZenlerioException.InvalidRecoveryKey variant_value:
                stream.WriteInt(9);
                break;
            case ZenlerioException.WeakPassphrase variant_value:
                stream.WriteInt(10);
                break;
            case ZenlerioException.WeakPassword variant_value:
                stream.WriteInt(11);
                break;
            case ZenlerioException.UsernameTaken variant_value:
                stream.WriteInt(12);
                break;
            case ZenlerioException.InvalidInviteCode variant_value:
                stream.WriteInt(13);
                break;
            case ZenlerioException.RegistrationUnavailable variant_value:
                stream.WriteInt(14);
                break;
            case ZenlerioException.InvalidPin variant_value:
                stream.WriteInt(15);
                break;
            case ZenlerioException.InvalidName variant_value:
                stream.WriteInt(16);
                break;
            case ZenlerioException.FileTooLarge variant_value:
                stream.WriteInt(17);
                break;
            case ZenlerioException.LiveLocationEnded variant_value:
                stream.WriteInt(18);
                break;
            case ZenlerioException.Other variant_value:
                stream.WriteInt(19);
                break;
            // Reached for a null value or for any ZenlerioException subclass not listed above.
            default:
                throw new InternalException($"invalid error value '{value}' in FfiConverterTypeZenlerioError.Write()");
        }
    }
}







/// <summary>
/// Presence states, with wire tags 1 to 4 in member order.
/// </summary>
internal enum PresenceStatus
{
    
    Online,
    Unavailable,
    Offline,
    Unknown
}

internal class FfiConverterTypePresenceStatus: FfiConverterRustBuffer<PresenceStatus> {
    public static FfiConverterTypePresenceStatus INSTANCE = new FfiConverterTypePresenceStatus();

    public override PresenceStatus Read(BigEndianStream stream)
    {
        // Unknown is tag 4 here. Each enum has its own numbering, so the same name can have
        // different tags in different enums.
        var value = stream.ReadInt();
        switch(value) {
            case 1: return PresenceStatus.Online;
            case 2: return PresenceStatus.Unavailable;
            case 3: return PresenceStatus.Offline;
            case 4: return PresenceStatus.Unknown;
            default: throw new InternalException($"invalid enum value '{value}' in FfiConverterTypePresenceStatus.Read()");
        }
    }

    public override int AllocationSize(PresenceStatus value)
    {
        // Only the 4-byte tag is written.
        return 4;
    }

    public override void Write(PresenceStatus value, BigEndianStream stream)
    {
        switch(value) {
            case PresenceStatus.Online:
                stream.WriteInt(1);
                break;
            case PresenceStatus.Unavailable:
                stream.WriteInt(2);
                break;
            case PresenceStatus.Offline:
                stream.WriteInt(3);
                break;
            case PresenceStatus.Unknown:
                stream.WriteInt(4);
                break;
            default: throw new InternalException($"invalid enum value '{value}' in FfiConverterTypePresenceStatus.Write()");
        }
    }
}



/// <summary>
/// Recovery state. Unknown is the first member and uses tag 1, unlike PresenceStatus.Unknown.
/// </summary>
internal enum Recovery
{
    
    Unknown,
    Enabled,
    Disabled,
    Incomplete
}

internal class FfiConverterTypeRecovery: FfiConverterRustBuffer<Recovery> {
    public static FfiConverterTypeRecovery INSTANCE = new FfiConverterTypeRecovery();

    public override Recovery Read(BigEndianStream stream)
    {
        // For example, tag 3 reads as Disabled; tag 5 throws.
        var value = stream.ReadInt();
        switch(value) {
            case 1: return Recovery.Unknown;
            case 2: return Recovery.Enabled;
            case 3: return Recovery.Disabled;
            case 4: return Recovery.Incomplete;
            default: throw new InternalException($"invalid enum value '{value}' in FfiConverterTypeRecovery.Read()");
        }
    }

    public override int AllocationSize(Recovery value)
    {
        return 4;
    }

    public override void Write(Recovery value, BigEndianStream stream)
    {
        switch(value) {
            case Recovery.Unknown:
                stream.WriteInt(1);
                break;
            case Recovery.Enabled:
                stream.WriteInt(2);
                break;
            case Recovery.Disabled:
                stream.WriteInt(3);
                break;
            case Recovery.Incomplete:
                stream.WriteInt(4);
                break;
            default: throw new InternalException($"invalid enum value '{value}' in FfiConverterTypeRecovery.Write()");
        }
    }
}


/// <summary>
/// Three roles, with wire tags 1 to 3.
/// </summary>
internal enum Role
{
    
    Admin,
    Moderator,
    Member
}

internal class FfiConverterTypeRole: FfiConverterRustBuffer<Role> {
    public static FfiConverterTypeRole INSTANCE = new FfiConverterTypeRole();

    public override Role Read(BigEndianStream stream)
    {
        // For example, Member has underlying value 2 but reads from and writes as tag 3.
        var value = stream.ReadInt();
        switch(value) {
            case 1: return Role.Admin;
            case 2: return Role.Moderator;
            case 3: return Role.Member;
            default: throw new InternalException($"invalid enum value '{value}' in FfiConverterTypeRole.Read()");
        }
    }

    public override int AllocationSize(Role value)
    {
        return 4;
    }

    public override void Write(Role value, BigEndianStream stream)
    {
        // The default case is reached only for a cast value such as (Role)3, which names no
        // member.
        switch(value) {
            case Role.Admin:
                stream.WriteInt(1);
                break;
            case Role.Moderator:
                stream.WriteInt(2);
                break;
            case Role.Member:
                stream.WriteInt(3);
                break;
            default: throw new InternalException($"invalid enum value '{value}' in FfiConverterTypeRole.Write()");
        }
    }
}
