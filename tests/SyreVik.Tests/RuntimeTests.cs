/*
 * Exercises the generated conversion layer between C# values and the core's byte buffers without
 * calling into the core. RoundTrip lowers a value into a buffer and lifts it back. The error test
 * writes by hand the bytes an error status carries and lets CheckStatus turn them into exceptions.
 * The last test pins down the byte order of BigEndianStream.
 */
using uniffi.zenlerio_ffi;
using Xunit;

namespace SyreVik.Tests;

/// <summary>The uniffi runtime with the first commit's converters: records, optionals, sequences and errors.</summary>
public class RuntimeTests
{
    /// <summary>
    /// Equality after Lower and then Lift shows that the converter reads exactly what it wrote.
    /// </summary>
    static T RoundTrip<T>(FfiConverterRustBuffer<T> converter, T value) => converter.Lift(converter.Lower(value));

    [Fact]
    public void ARecordWithOptionalsAndSequencesComesBackEqual()
    {
        // Null optionals and a non-ASCII character check that absent fields and UTF-8 text both
        // survive.
        var last = new LastMessage("@a:localhost", null, true, new MessageContent.Text("ahoj ✓"), MessageDelivery.Read);
        var room = new Room("!r:localhost", "Skupina", null, last, 1_700_000_000_000, 3, 1, false, false, null, false, true, false);
        Assert.Equal(room, RoundTrip(FfiConverterTypeRoom.INSTANCE, room));

        var items = new[] { new Typist("@a:localhost", "Anna"), new Typist("@b:localhost", null) };
        Assert.Equal(items, RoundTrip(FfiConverterSequenceTypeTypist.INSTANCE, items));
        Assert.Null(RoundTrip(FfiConverterOptionalUInt64.INSTANCE, null));
        Assert.Equal(42ul, RoundTrip(FfiConverterOptionalUInt64.INSTANCE, 42ul));
    }

    [Fact]
    public void AnErrorStatusIsLiftedIntoItsZenlerioException()
    {
        // The core writes an error as its variant's tag and then its message.
        var memory = new MemoryStream();
        var writer = new BigEndianStream(memory);
        // This must be the tag that the error converter maps to UsernameTaken, and the message
        // string follows it.
        writer.WriteInt(12);
        FfiConverterString.INSTANCE.Write("jana is taken", writer);
        var status = new UniffiRustCallStatus { code = UniffiRustCallStatus.Error, error_buf = RustBuffer.FromBytes(memory.ToArray()) };
        var error = Assert.Throws<ZenlerioException.UsernameTaken>(() => _UniffiHelpers.CheckStatus(status, FfiConverterTypeZenlerioError.INSTANCE));
        Assert.Equal("jana is taken", error.Message);

        // For an unexpected error the buffer holds only a string, which is raised as
        // PanicException rather than through the error converter.
        var panic = new UniffiRustCallStatus { code = UniffiRustCallStatus.UnexpectedError, error_buf = FfiConverterString.INSTANCE.Lower("boom") };
        Assert.Equal("boom", Assert.Throws<PanicException>(() => _UniffiHelpers.CheckStatus(panic, FfiConverterTypeZenlerioError.INSTANCE)).Message);
    }

    [Fact]
    public void BigEndianNumbersKeepTheirBytesInOrder()
    {
        var memory = new MemoryStream();
        var stream = new BigEndianStream(memory);
        stream.WriteInt(-2);
        stream.WriteULong(0x0102030405060708);
        stream.WriteDouble(-1.5);
        // -2 becomes FF FF FF FE, and the ulong keeps its eight bytes in written order. Only these
        // 12 bytes are compared, because the double's bytes follow them.
        Assert.Equal(new byte[] { 0xFF, 0xFF, 0xFF, 0xFE, 1, 2, 3, 4, 5, 6, 7, 8 }, memory.ToArray()[..12]);
        stream.Position = 0;
        Assert.Equal(-2, stream.ReadInt());
        Assert.Equal(0x0102030405060708ul, stream.ReadULong());
        Assert.Equal(-1.5, stream.ReadDouble());
        // 4 + 8 + 8 = 20 bytes were written, and all of them were read back.
        Assert.False(stream.HasRemaining());
    }
}
