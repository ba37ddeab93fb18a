/*
 * Moves values and calls between C# and the native core. A converter lowers each argument into a
 * primitive or a RustBuffer holding its big-endian encoding, and lifts results back, freeing the
 * buffer it lifted from. Every synchronous call starts with a zeroed UniffiRustCallStatus that the
 * native side fills; CheckStatus then turns an error code into the handler's exception or a
 * PanicException. Async calls poll a native future, waking through a continuation callback whose
 * per-poll TaskCompletionSource is looked up by handle in a ConcurrentHandleMap, and then
 * complete, lift and free the future in that order.
 */
#nullable enable
using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace uniffi.zenlerio_ffi;

// The uniffi runtime that the generated bindings call: buffers, call status, big-endian streams,
// the converter bases and primitive converters, the sync and async call helpers, and the callback
// plumbing for listeners. It speaks the C ABI that _UniFFILib declares.

[StructLayout(LayoutKind.Sequential)]
internal struct RustBuffer
{
    /// <summary>
    /// RustBuffer is passed by value across the C ABI, so field order and types must stay as they
    /// are; len is the number of bytes in use.
    /// </summary>
    public ulong capacity;
    public ulong len;
    public IntPtr data;

    /// <summary>
    /// Allocated by the core, and released through the core as well by Free below.
    /// </summary>
    public static RustBuffer Alloc(int size) =>
        _UniffiHelpers.RustCall((ref UniffiRustCallStatus status) =>
            _UniFFILib.ffi_zenlerio_ffi_rustbuffer_alloc((ulong)size, ref status));

    public static void Free(RustBuffer buffer) =>
        _UniffiHelpers.RustCall((ref UniffiRustCallStatus status) =>
            _UniFFILib.ffi_zenlerio_ffi_rustbuffer_free(buffer, ref status));

    /// <summary>Copies the contents out, so the buffer can be freed before the stream is read.</summary>
    public BigEndianStream AsStream()
    {
        // With len 0 nothing is copied and data is never read.
        var bytes = new byte[(int)len];
        if (len > 0) Marshal.Copy(data, bytes, 0, (int)len);
        return new BigEndianStream(new System.IO.MemoryStream(bytes));
    }

    public static RustBuffer FromBytes(byte[] bytes)
    {
        // len is set to the byte count after copying, so the core sees exactly these bytes.
        var buffer = Alloc(bytes.Length);
        if (bytes.Length > 0) Marshal.Copy(bytes, 0, buffer.data, bytes.Length);
        buffer.len = (ulong)bytes.Length;
        return buffer;
    }
}

[StructLayout(LayoutKind.Sequential)]
internal struct ForeignBytes
{
    /// <summary>
    /// Length then pointer, in this order, as the sequential layout requires.
    /// </summary>
    public int length;
    public IntPtr data;
}

[StructLayout(LayoutKind.Sequential)]
internal struct UniffiRustCallStatus
{
    /// <summary>
    /// A new status is all zero, so code starts as Success and error_buf as an empty buffer; a call
    /// that leaves the status untouched counts as successful.
    /// </summary>
    public sbyte code;
    public RustBuffer error_buf;

    public const sbyte Success = 0;
    public const sbyte Error = 1;
    public const sbyte UnexpectedError = 2;
}

/// <summary>
/// Base of the runtime's own exceptions; CheckStatus and the contract check throw its subclasses.
/// </summary>
internal class UniffiException : Exception
{
    public UniffiException() : base() { }
    public UniffiException(string message) : base(message) { }
}

internal class UndeclaredErrorException : UniffiException
{
    public UndeclaredErrorException(string message) : base(message) { }
}

internal class PanicException : UniffiException
{
    public PanicException(string message) : base(message) { }
}

internal class UniffiContractVersionException : UniffiException
{
    public UniffiContractVersionException(string message) : base(message) { }
}

internal class UniffiContractChecksumException : UniffiException
{
    public UniffiContractChecksumException(string message) : base(message) { }
}

/// <summary>Reads and writes the big-endian encoding that records, enums and sequences use.</summary>
internal class BigEndianStream
{
    private readonly System.IO.Stream stream;

    public BigEndianStream(System.IO.Stream stream) => this.stream = stream;

    /// <summary>
    /// True while unread bytes are left; FfiConverterRustBuffer.Lift uses it to reject a buffer
    /// longer than its encoding.
    /// </summary>
    public bool HasRemaining() => stream.Length - stream.Position > 0;
    public long Position { get => stream.Position; set => stream.Position = value; }

    public byte[] ReadBytes(int length)
    {
        var bytes = new byte[length];
        // ReadExactly throws EndOfStreamException when fewer than length bytes remain, so a
        // truncated buffer fails instead of yielding zeros.
        stream.ReadExactly(bytes, 0, length);
        return bytes;
    }

    private ulong ReadBig(int size)
    {
        ulong value = 0;
        // Most significant byte first: the bytes 01 02 give 0x0102, that is 258.
        foreach (var b in ReadBytes(size)) value = (value << 8) | b;
        return value;
    }

    public byte ReadByte()
    {
        var b = stream.ReadByte();
        // Stream.ReadByte returns -1 at the end; that becomes the same exception a short ReadBytes
        // raises.
        if (b < 0) throw new System.IO.EndOfStreamException();
        return (byte)b;
    }
    public sbyte ReadSByte() => (sbyte)ReadByte();
    public ushort ReadUShort() => (ushort)ReadBig(2);
    public uint ReadUInt() => (uint)ReadBig(4);
    /// <summary>
    /// Read as unsigned and then cast, so FF FF FF FF becomes -1.
    /// </summary>
    public int ReadInt() => (int)ReadUInt();
    public ulong ReadULong() => ReadBig(8);
    public long ReadLong() => (long)ReadULong();
    /// <summary>
    /// Floats and doubles travel as their raw IEEE bit patterns, read as integers and
    /// reinterpreted, not converted.
    /// </summary>
    public float ReadFloat() => BitConverter.Int32BitsToSingle(ReadInt());
    public double ReadDouble() => BitConverter.Int64BitsToDouble(ReadLong());

    public void WriteBytes(byte[] bytes) => stream.Write(bytes, 0, bytes.Length);

    private void WriteBig(ulong value, int size)
    {
        // Writes from the highest byte down: WriteUShort(258) uses shift 8 and then 0, writing 01
        // and then 02.
        for (int shift = (size - 1) * 8; shift >= 0; shift -= 8) stream.WriteByte((byte)(value >> shift));
    }

    public void WriteByte(byte value) => stream.WriteByte(value);
    public void WriteSByte(sbyte value) => stream.WriteByte((byte)value);
    public void WriteUShort(ushort value) => WriteBig(value, 2);
    public void WriteUInt(uint value) => WriteBig(value, 4);
    /// <summary>
    /// Signed values are cast to unsigned first, so WriteInt(-1) writes FF FF FF FF and ReadInt
    /// reads it back as -1.
    /// </summary>
    public void WriteInt(int value) => WriteBig((uint)value, 4);
    public void WriteULong(ulong value) => WriteBig(value, 8);
    public void WriteLong(long value) => WriteBig((ulong)value, 8);
    public void WriteFloat(float value) => WriteInt(BitConverter.SingleToInt32Bits(value));
    public void WriteDouble(double value) => WriteLong(BitConverter.DoubleToInt64Bits(value));
}

internal static class ArrayForEachExtension
{
    public static void ForEach<T>(this T[] items, Action<T> action)
    {
        foreach (var item in items) action(item);
    }
}

/// <summary>
/// Lift and Lower handle a value that crosses on its own; Read, Write and AllocationSize handle the
/// same value nested inside another value's stream. AllocationSize serves as the starting capacity
/// when lowering.
/// </summary>
internal abstract class FfiConverter<CsType, FfiType>
{
    public abstract CsType Lift(FfiType value);
    public abstract FfiType Lower(CsType value);
    public abstract CsType Read(BigEndianStream stream);
    public abstract int AllocationSize(CsType value);
    public abstract void Write(CsType value, BigEndianStream stream);
}

/// <summary>A converter whose values cross as a RustBuffer holding their stream encoding.</summary>
internal abstract class FfiConverterRustBuffer<CsType> : FfiConverter<CsType, RustBuffer>
{
    public override CsType Lift(RustBuffer value)
    {
        try
        {
            var stream = value.AsStream();
            var result = Read(stream);
            // The whole buffer must be consumed; any trailing byte makes the lift fail.
            if (stream.HasRemaining()) throw new InternalException("junk remaining in buffer after lifting");
            return result;
        }
        finally
        {
            // Lift takes ownership: the buffer is freed on success and failure alike, so callers
            // must not free or reuse it afterwards.
            RustBuffer.Free(value);
        }
    }

    public override RustBuffer Lower(CsType value)
    {
        // AllocationSize only sets the starting capacity; ToArray copies just the bytes written,
        // and FromBytes places them in a buffer from the core.
        var memory = new System.IO.MemoryStream(AllocationSize(value));
        Write(value, new BigEndianStream(memory));
        return RustBuffer.FromBytes(memory.ToArray());
    }
}

/// <summary>Numbers cross as themselves; only the stream encoding differs between them.</summary>
internal abstract class FfiConverterPrimitive<T> : FfiConverter<T, T>
{
    public override T Lift(T value) => value;
    public override T Lower(T value) => value;
}

internal class FfiConverterUInt8 : FfiConverterPrimitive<byte>
{
    public static FfiConverterUInt8 INSTANCE = new();
    public override byte Read(BigEndianStream stream) => stream.ReadByte();
    public override int AllocationSize(byte value) => 1;
    public override void Write(byte value, BigEndianStream stream) => stream.WriteByte(value);
}

internal class FfiConverterUInt16 : FfiConverterPrimitive<ushort>
{
    public static FfiConverterUInt16 INSTANCE = new();
    public override ushort Read(BigEndianStream stream) => stream.ReadUShort();
    public override int AllocationSize(ushort value) => 2;
    public override void Write(ushort value, BigEndianStream stream) => stream.WriteUShort(value);
}

internal class FfiConverterUInt32 : FfiConverterPrimitive<uint>
{
    public static FfiConverterUInt32 INSTANCE = new();
    public override uint Read(BigEndianStream stream) => stream.ReadUInt();
    public override int AllocationSize(uint value) => 4;
    public override void Write(uint value, BigEndianStream stream) => stream.WriteUInt(value);
}

internal class FfiConverterUInt64 : FfiConverterPrimitive<ulong>
{
    public static FfiConverterUInt64 INSTANCE = new();
    public override ulong Read(BigEndianStream stream) => stream.ReadULong();
    public override int AllocationSize(ulong value) => 8;
    public override void Write(ulong value, BigEndianStream stream) => stream.WriteULong(value);
}

internal class FfiConverterFloat : FfiConverterPrimitive<float>
{
    public static FfiConverterFloat INSTANCE = new();
    public override float Read(BigEndianStream stream) => stream.ReadFloat();
    public override int AllocationSize(float value) => 4;
    public override void Write(float value, BigEndianStream stream) => stream.WriteFloat(value);
}

internal class FfiConverterDouble : FfiConverterPrimitive<double>
{
    public static FfiConverterDouble INSTANCE = new();
    public override double Read(BigEndianStream stream) => stream.ReadDouble();
    public override int AllocationSize(double value) => 8;
    public override void Write(double value, BigEndianStream stream) => stream.WriteDouble(value);
}

/// <summary>A bool crosses as an sbyte: 0 is false, anything else true.</summary>
internal class FfiConverterBoolean : FfiConverter<bool, sbyte>
{
    public static FfiConverterBoolean INSTANCE = new();
    /// <summary>
    /// Lower writes 1 for true, so a round trip turns any nonzero byte into 1.
    /// </summary>
    public override bool Lift(sbyte value) => value != 0;
    public override sbyte Lower(bool value) => value ? (sbyte)1 : (sbyte)0;
    public override bool Read(BigEndianStream stream) => Lift(stream.ReadSByte());
    public override int AllocationSize(bool value) => 1;
    public override void Write(bool value, BigEndianStream stream) => stream.WriteSByte(Lower(value));
}

/// <summary>
/// A string crosses alone as a RustBuffer of its UTF-8 bytes; inside a record it is a 4-byte
/// length and then those bytes.
/// </summary>
internal class FfiConverterString : FfiConverter<string, RustBuffer>
{
    public static FfiConverterString INSTANCE = new();

    public override string Lift(RustBuffer value)
    {
        try
        {
            // A zero length returns an empty string without reading data; otherwise len bytes at
            // data are decoded, and the buffer is freed in both cases.
            return value.len == 0 ? "" : Marshal.PtrToStringUTF8(value.data, (int)value.len);
        }
        finally
        {
            RustBuffer.Free(value);
        }
    }

    public override RustBuffer Lower(string value) => RustBuffer.FromBytes(Encoding.UTF8.GetBytes(value));

    public override string Read(BigEndianStream stream) => Encoding.UTF8.GetString(stream.ReadBytes(stream.ReadInt()));

    /// <summary>
    /// Four bytes for the length plus the UTF-8 bytes: "né" is 3 bytes, so 7 in all.
    /// </summary>
    public override int AllocationSize(string value) => 4 + Encoding.UTF8.GetByteCount(value);

    public override void Write(string value, BigEndianStream stream)
    {
        var bytes = Encoding.UTF8.GetBytes(value);
        stream.WriteInt(bytes.Length);
        stream.WriteBytes(bytes);
    }
}

/// <summary>
/// Unlike a string, a byte array is length-prefixed even when it crosses alone, since it uses the
/// RustBuffer base: {1, 2, 3} becomes 00 00 00 03 01 02 03, 7 bytes.
/// </summary>
internal class FfiConverterByteArray : FfiConverterRustBuffer<byte[]>
{
    public static FfiConverterByteArray INSTANCE = new();
    public override byte[] Read(BigEndianStream stream) => stream.ReadBytes(stream.ReadInt());
    public override int AllocationSize(byte[] value) => 4 + value.Length;
    public override void Write(byte[] value, BigEndianStream stream)
    {
        stream.WriteInt(value.Length);
        stream.WriteBytes(value);
    }
}

/// <summary>Optional layout for reference types: a tag byte, then the value when the tag is 1.</summary>
internal class FfiConverterOptionalReference<T> : FfiConverterRustBuffer<T?> where T : class
{
    private readonly FfiConverter<T, RustBuffer> inner;
    public FfiConverterOptionalReference(FfiConverter<T, RustBuffer> inner) => this.inner = inner;
    /// <summary>
    /// Only a tag of 0 means null; any other tag byte is read as present, while Write always writes
    /// 1.
    /// </summary>
    public override T? Read(BigEndianStream stream) => stream.ReadByte() == 0 ? null : inner.Read(stream);
    public override int AllocationSize(T? value) => value == null ? 1 : 1 + inner.AllocationSize(value);
    public override void Write(T? value, BigEndianStream stream)
    {
        stream.WriteByte(value == null ? (byte)0 : (byte)1);
        if (value != null) inner.Write(value, stream);
    }
}

/// <summary>Optional layout for numbers: a tag byte, then the value when the tag is 1.</summary>
internal class FfiConverterOptionalValue<T> : FfiConverterRustBuffer<T?> where T : struct
{
    private readonly FfiConverter<T, T> inner;
    public FfiConverterOptionalValue(FfiConverter<T, T> inner) => this.inner = inner;
    public override T? Read(BigEndianStream stream) => stream.ReadByte() == 0 ? null : inner.Read(stream);
    /// <summary>
    /// An optional u64 of 42 takes 9 bytes: tag 01 and then 00 00 00 00 00 00 00 2A.
    /// </summary>
    public override int AllocationSize(T? value) => value == null ? 1 : 1 + inner.AllocationSize(value.Value);
    public override void Write(T? value, BigEndianStream stream)
    {
        stream.WriteByte(value == null ? (byte)0 : (byte)1);
        if (value != null) inner.Write(value.Value, stream);
    }
}

internal class FfiConverterOptionalString : FfiConverterOptionalReference<string>
{
    public static FfiConverterOptionalString INSTANCE = new();
    /// <summary>
    /// The constructor is private, so INSTANCE is the only object, wrapping the matching plain
    /// converter.
    /// </summary>
    private FfiConverterOptionalString() : base(FfiConverterString.INSTANCE) { }
}

internal class FfiConverterOptionalByteArray : FfiConverterOptionalReference<byte[]>
{
    public static FfiConverterOptionalByteArray INSTANCE = new();
    private FfiConverterOptionalByteArray() : base(FfiConverterByteArray.INSTANCE) { }
}

internal class FfiConverterOptionalUInt32 : FfiConverterOptionalValue<uint>
{
    public static FfiConverterOptionalUInt32 INSTANCE = new();
    private FfiConverterOptionalUInt32() : base(FfiConverterUInt32.INSTANCE) { }
}

internal class FfiConverterOptionalUInt64 : FfiConverterOptionalValue<ulong>
{
    public static FfiConverterOptionalUInt64 INSTANCE = new();
    private FfiConverterOptionalUInt64() : base(FfiConverterUInt64.INSTANCE) { }
}

internal class FfiConverterOptionalDouble : FfiConverterOptionalValue<double>
{
    public static FfiConverterOptionalDouble INSTANCE = new();
    private FfiConverterOptionalDouble() : base(FfiConverterDouble.INSTANCE) { }
}

/// <summary>Sequence layout: a 4-byte count, then each element in its own encoding.</summary>
internal class FfiConverterSequence<T> : FfiConverterRustBuffer<T[]>
{
    /// <summary>
    /// Elements must use RustBuffer-based converters, because their Read and Write are called
    /// inline on the same stream.
    /// </summary>
    private readonly FfiConverterRustBuffer<T> inner;
    public FfiConverterSequence(FfiConverterRustBuffer<T> inner) => this.inner = inner;

    public override T[] Read(BigEndianStream stream)
    {
        // The count is a signed 4-byte number; a count of 0 gives an empty array, and a negative
        // one makes the array creation throw.
        var array = new T[stream.ReadInt()];
        for (int i = 0; i < array.Length; i++) array[i] = inner.Read(stream);
        return array;
    }

    public override int AllocationSize(T[] value)
    {
        // An empty array takes 4 bytes, just the zero count.
        int size = 4;
        foreach (var item in value) size += inner.AllocationSize(item);
        return size;
    }

    public override void Write(T[] value, BigEndianStream stream)
    {
        stream.WriteInt(value.Length);
        foreach (var item in value) inner.Write(item, stream);
    }
}

/// <summary>
/// Each named sequence wraps one element converter and is used through its INSTANCE.
/// </summary>
internal class FfiConverterSequenceTypeTimelineItem() : FfiConverterSequence<TimelineItem>(FfiConverterTypeTimelineItem.INSTANCE)
{ public static FfiConverterSequenceTypeTimelineItem INSTANCE = new(); }
internal class FfiConverterSequenceTypeTimelineReaction() : FfiConverterSequence<TimelineReaction>(FfiConverterTypeTimelineReaction.INSTANCE)
{ public static FfiConverterSequenceTypeTimelineReaction INSTANCE = new(); }
internal class FfiConverterSequenceTypeReadBy() : FfiConverterSequence<ReadBy>(FfiConverterTypeReadBy.INSTANCE)
{ public static FfiConverterSequenceTypeReadBy INSTANCE = new(); }
internal class FfiConverterSequenceTypeNewsSourceInfo() : FfiConverterSequence<NewsSourceInfo>(FfiConverterTypeNewsSourceInfo.INSTANCE)
{ public static FfiConverterSequenceTypeNewsSourceInfo INSTANCE = new(); }
internal class FfiConverterSequenceTypeNewsArticleItem() : FfiConverterSequence<NewsArticleItem>(FfiConverterTypeNewsArticleItem.INSTANCE)
{ public static FfiConverterSequenceTypeNewsArticleItem INSTANCE = new(); }
internal class FfiConverterSequenceTypeNewsBlockItem() : FfiConverterSequence<NewsBlockItem>(FfiConverterTypeNewsBlockItem.INSTANCE)
{ public static FfiConverterSequenceTypeNewsBlockItem INSTANCE = new(); }
internal class FfiConverterSequenceRecordTypeVerificationEmoji() : FfiConverterSequence<VerificationEmoji>(FfiConverterTypeVerificationEmoji.INSTANCE)
{ public static FfiConverterSequenceRecordTypeVerificationEmoji INSTANCE = new(); }
internal class FfiConverterSequenceTypeReleaseNotes() : FfiConverterSequence<ReleaseNotes>(FfiConverterTypeReleaseNotes.INSTANCE)
{ public static FfiConverterSequenceTypeReleaseNotes INSTANCE = new(); }
internal class FfiConverterSequenceTypeOwnLiveLocation() : FfiConverterSequence<OwnLiveLocation>(FfiConverterTypeOwnLiveLocation.INSTANCE)
{ public static FfiConverterSequenceTypeOwnLiveLocation INSTANCE = new(); }
internal class FfiConverterSequenceTypePinned() : FfiConverterSequence<Pinned>(FfiConverterTypePinned.INSTANCE)
{ public static FfiConverterSequenceTypePinned INSTANCE = new(); }
internal class FfiConverterSequenceTypeMessageSearchHit() : FfiConverterSequence<MessageSearchHit>(FfiConverterTypeMessageSearchHit.INSTANCE)
{ public static FfiConverterSequenceTypeMessageSearchHit INSTANCE = new(); }
internal class FfiConverterSequenceTypeRoom() : FfiConverterSequence<Room>(FfiConverterTypeRoom.INSTANCE)
{ public static FfiConverterSequenceTypeRoom INSTANCE = new(); }
internal class FfiConverterSequenceTypeTypist() : FfiConverterSequence<Typist>(FfiConverterTypeTypist.INSTANCE)
{ public static FfiConverterSequenceTypeTypist INSTANCE = new(); }
internal class FfiConverterSequenceTypeTimelineChange() : FfiConverterSequence<TimelineChange>(FfiConverterTypeTimelineChange.INSTANCE)
{ public static FfiConverterSequenceTypeTimelineChange INSTANCE = new(); }

internal interface CallStatusErrorHandler<E> where E : Exception
{
    /// <summary>
    /// Turns the error buffer of a failed call into the exception CheckStatus throws.
    /// </summary>
    E Lift(RustBuffer error_buf);
}

/// <summary>For calls that declare no error: any error status becomes an UndeclaredErrorException.</summary>
internal class NullCallStatusErrorHandler : CallStatusErrorHandler<UniffiException>
{
    public static NullCallStatusErrorHandler INSTANCE = new();

    public UniffiException Lift(RustBuffer error_buf)
    {
        // The buffer is freed unread, so nothing from the core's error reaches the exception; the
        // handler returns the exception and CheckStatus throws it.
        RustBuffer.Free(error_buf);
        return new UndeclaredErrorException("library has returned an error not declared in UNIFFI interface file");
    }
}

internal static class _UniffiHelpers
{
    public delegate void RustCallAction(ref UniffiRustCallStatus status);
    public delegate U RustCallFunc<out U>(ref UniffiRustCallStatus status);

    public static U RustCallWithError<U, E>(CallStatusErrorHandler<E> errorHandler, RustCallFunc<U> callback)
        where E : UniffiException
    {
        // Starts zeroed, so the status is Success unless the native call writes another code.
        var status = new UniffiRustCallStatus();
        var result = callback(ref status);
        // The result is returned only after the status check; on an error status it is dropped and
        // the exception thrown instead.
        CheckStatus(status, errorHandler);
        return result;
    }

    public static void CheckStatus<E>(UniffiRustCallStatus status, CallStatusErrorHandler<E> errorHandler)
        where E : UniffiException
    {
        switch (status.code)
        {
            case UniffiRustCallStatus.Success:
                return;
            case UniffiRustCallStatus.Error:
                // A declared error is lifted by the given handler, which is responsible for
                // error_buf.
                throw errorHandler.Lift(status.error_buf);
            case UniffiRustCallStatus.UnexpectedError:
                // A panic carries its message as a plain string buffer, when it has one.
                if (status.error_buf.len > 0)
                    throw new PanicException(FfiConverterString.INSTANCE.Lift(status.error_buf));
                // Without a message the panic still throws, with generic text.
                throw new PanicException("Rust panic");
            default:
                // Any code other than 0, 1 or 2 fails as an internal error that names the code.
                throw new InternalException($"Unknown call status code: {status.code}");
        }
    }

    /// <summary>
    /// Used by RustBuffer.Alloc and Free as well as by calls without a declared error.
    /// </summary>
    public static U RustCall<U>(RustCallFunc<U> callback) =>
        RustCallWithError(NullCallStatusErrorHandler.INSTANCE, callback);

    /// <summary>
    /// The void form returns a dummy 0 so it can reuse the value-returning path.
    /// </summary>
    public static void RustCall(RustCallAction callback) =>
        RustCall((ref UniffiRustCallStatus status) => { callback(ref status); return 0; });
}

/// <summary>Thread-safe map from handles handed to the native side to the objects they stand for.</summary>
internal class ConcurrentHandleMap<T> where T : notnull
{
    private readonly ConcurrentDictionary<ulong, T> map = new();
    private long next;

    public ulong Insert(T value)
    {
        // Incrementing before use makes the first handle 1, so 0 is never issued; handles keep
        // counting up and are not reused after Remove.
        var handle = (ulong)Interlocked.Increment(ref next);
        map[handle] = value;
        return handle;
    }

    /// <summary>
    /// An unknown or already removed handle throws rather than returning a default.
    /// </summary>
    public T Get(ulong handle) =>
        map.TryGetValue(handle, out var value) ? value : throw new InternalException($"no object for handle {handle}");

    /// <summary>
    /// Removing a missing handle is ignored.
    /// </summary>
    public void Remove(ulong handle) => map.TryRemove(handle, out _);
}

internal static class _UniFFIAsync
{
    /// <summary>
    /// Any other poll result means poll again.
    /// </summary>
    private const sbyte UNIFFI_RUST_FUTURE_POLL_READY = 0;

    public delegate F CompleteFuncDelegate<F>(ulong handle, ref UniffiRustCallStatus status);
    public delegate void CompleteActionDelegate(ulong handle, ref UniffiRustCallStatus status);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate void UniffiRustFutureContinuationCallback(ulong data, sbyte pollResult);

    /// <summary>
    /// Each pending poll's TaskCompletionSource is stored under the handle passed to the core as
    /// data.
    /// </summary>
    private static readonly ConcurrentHandleMap<TaskCompletionSource<sbyte>> continuations = new();
    /// <summary>
    /// Held in a static field, so the function pointer below stays valid for the process.
    /// </summary>
    private static readonly UniffiRustFutureContinuationCallback continuationCallback = OnContinuation;
    private static readonly IntPtr continuationPointer = Marshal.GetFunctionPointerForDelegate(continuationCallback);

    private static void OnContinuation(ulong data, sbyte pollResult)
    {
        // Get throws if the handle is not in the map, so each data value can be signalled only
        // once.
        var source = continuations.Get(data);
        continuations.Remove(data);
        source.TrySetResult(pollResult);
    }

    /// <summary>Polls until the future says it is ready; the continuation may run on any thread.</summary>
    private static async Task PollUntilReady(ulong rustFuture, Action<ulong, IntPtr, ulong> pollFunc)
    {
        while (true)
        {
            // RunContinuationsAsynchronously keeps the awaiting code from running inline on the
            // thread that called OnContinuation.
            var source = new TaskCompletionSource<sbyte>(TaskCreationOptions.RunContinuationsAsynchronously);
            // A fresh source and handle for every poll, because OnContinuation removes the handle
            // once it fires.
            var data = continuations.Insert(source);
            pollFunc(rustFuture, continuationPointer, data);
            // A result other than ready sends the loop round again with a new registration.
            if (await source.Task == UNIFFI_RUST_FUTURE_POLL_READY) return;
        }
    }

    public static async Task<T> UniffiRustCallAsync<T, F, E>(
        ulong rustFuture,
        Action<ulong, IntPtr, ulong> pollFunc,
        CompleteFuncDelegate<F> completeFunc,
        Action<ulong> freeFunc,
        Func<F, T> liftFunc,
        CallStatusErrorHandler<E> errorHandler) where E : UniffiException
    {
        try
        {
            // Order: poll until ready, then complete, which yields the result or an error status,
            // then lift; the future is freed last.
            await PollUntilReady(rustFuture, pollFunc);
            var result = _UniffiHelpers.RustCallWithError(errorHandler,
                (ref UniffiRustCallStatus status) => completeFunc(rustFuture, ref status));
            return liftFunc(result);
        }
        finally
        {
            // The future is freed after success, an error status, or a failure while polling or
            // lifting.
            freeFunc(rustFuture);
        }
    }

    public static async Task UniffiRustCallAsync<E>(
        ulong rustFuture,
        Action<ulong, IntPtr, ulong> pollFunc,
        CompleteActionDelegate completeFunc,
        Action<ulong> freeFunc,
        CallStatusErrorHandler<E> errorHandler) where E : UniffiException
    {
        try
        {
            await PollUntilReady(rustFuture, pollFunc);
            // The void form has nothing to lift; only the status is checked.
            _UniffiHelpers.RustCallWithError(errorHandler,
                (ref UniffiRustCallStatus status) => { completeFunc(rustFuture, ref status); return 0; });
        }
        finally
        {
            freeFunc(rustFuture);
        }
    }
}

internal static partial class _UniFFILib
{
    /// <summary>
    /// The library must report exactly this value; any other makes the check below throw.
    /// </summary>
    private const uint UNIFFI_CONTRACT_VERSION = 30;

    private static void uniffiCheckContractApiVersion()
    {
        // Compares the version the native library reports with the one these bindings expect and
        // throws on any difference.
        var scaffolding = ffi_zenlerio_ffi_uniffi_contract_version();
        if (scaffolding != UNIFFI_CONTRACT_VERSION)
            throw new UniffiContractVersionException(
                $"uniffi.zenlerio_ffi: uniffi bindings expected version `{UNIFFI_CONTRACT_VERSION}`, library returned `{scaffolding}`");
    }
}
