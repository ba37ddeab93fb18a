/*
 * PostFeed wraps a 64-bit native handle and exposes the feed's operations as C# methods, while the
 * two converter classes carry that handle, or a ZenlerioClient's, across the boundary as an 8-byte
 * big-endian value. Every operation goes through CallWithPointer, which raises a call counter,
 * passes a freshly cloned handle to the native function and lowers the counter afterwards. The
 * counter starts at 1 for the wrapper's own reference, Destroy gives that reference up, and the
 * handle is freed when the count reaches zero. Async methods pass the returned future to
 * UniffiRustCallAsync together with poll, complete and free functions that match the result's
 * native type.
 */
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using System.Threading;

namespace uniffi.zenlerio_ffi;

/// <summary>
/// Lower gets the handle through the client's own CallWithPointer, and Lift wraps a raw handle in a
/// new ZenlerioClient, so Read and Write are just Lift and Lower around one ulong.
/// </summary>
internal class FfiConverterTypeZenlerioClient: FfiConverter<ZenlerioClient, ulong> {
    public static FfiConverterTypeZenlerioClient INSTANCE = new FfiConverterTypeZenlerioClient();

    public override ulong Lower(ZenlerioClient value) {
        return value.CallWithPointer(thisPtr => thisPtr);
    }

    public override ZenlerioClient Lift(ulong value) {
        return new ZenlerioClient(value);
    }

    public override ZenlerioClient Read(BigEndianStream stream) {
        return Lift(stream.ReadULong());
    }

    /// <summary>
    /// The size is fixed at 8 bytes because the value is always written as a single ulong by
    /// WriteULong.
    /// </summary>
    public override int AllocationSize(ZenlerioClient value) {
        return 8;
    }

    public override void Write(ZenlerioClient value, BigEndianStream stream) {
        stream.WriteULong(Lower(value));
    }
}

internal class FfiConverterTypePostFeed: FfiConverter<PostFeed, ulong> {
    public static FfiConverterTypePostFeed INSTANCE = new FfiConverterTypePostFeed();

    /// <summary>
    /// The value returned here is the handle produced by CloneRustArcPtr inside CallWithPointer,
    /// not the wrapper's own pointer field.
    /// </summary>
    public override ulong Lower(PostFeed value) {
        return value.CallWithPointer(thisPtr => thisPtr);
    }

    public override PostFeed Lift(ulong value) {
        return new PostFeed(value);
    }

    public override PostFeed Read(BigEndianStream stream) {
        return Lift(stream.ReadULong());
    }

    public override int AllocationSize(PostFeed value) {
        return 8;
    }

    public override void Write(PostFeed value, BigEndianStream stream) {
        stream.WriteULong(Lower(value));
    }
}

internal class PostFeed: IPostFeed, IDisposable
{
    /// <summary>
    /// Only the clone and free calls use this handle directly; the feed operations receive clones
    /// of it.
    /// </summary>
    protected ulong pointer;

    public PostFeed(
        ulong pointer
    ) {
        this.pointer = pointer;
    }

    /// <summary>
    /// Set from 0 to 1 by the first Destroy; the compare-exchange lets only one caller give up the
    /// wrapper's reference, whether Destroy comes from Dispose, the finalizer or several threads.
    /// </summary>
    int _wasDestroyed = 0;
    /// <summary>
    /// Starts at 1 for the wrapper itself, and each running call adds one. For example, if Destroy
    /// runs during one call, the count goes from 2 to 1, and that call's finally block takes it to
    /// 0 and frees the handle.
    /// </summary>
    long _callCounter = 1;

    /// <summary>
    /// Frees the handle at collection time if Dispose was never called; Destroy's guard keeps this
    /// from freeing twice.
    /// </summary>
    ~PostFeed() {
        this.Destroy();
    }

    public void Destroy() {
        if (Interlocked.CompareExchange(ref _wasDestroyed, 1, 0) == 0)
        {
            // Only the decrement that reaches zero frees, so a call still in progress keeps the
            // handle alive past Destroy.
            if (Interlocked.Decrement(ref _callCounter) == 0) {
                FreeRustArcPtr();
            }
        }
    }

    public void Dispose() {
        Destroy();
        // The finalizer is suppressed because Destroy has already released the wrapper's
        // reference.
        GC.SuppressFinalize(this);
    }

    private void IncrementCallCounter() {
        // Make sure we're still alive before incrementing the call counter
        do {
            var count = Interlocked.Read(ref _callCounter);
            // A count of 0 means the handle has already been freed, so the increment is refused
            // rather than revived; the long.MaxValue check stops the increment from wrapping to a
            // negative number.
            if (count == 0)
                throw new ObjectDisposedException($"'{GetType().Name}' object has already been destroyed");
            if (count == long.MaxValue)
                throw new OverflowException($"'{GetType().Name}' call counter would overflow");
            // The exchange fails if another thread changed the count after it was read, and the
            // loop then retries with the new value.
            if (Interlocked.CompareExchange(ref _callCounter, count + 1, count) == count)
                break;
        } while (true);
    }

    private void DecrementCallCounter() {
        if (Interlocked.Decrement(ref _callCounter) == 0) {
            FreeRustArcPtr();
        }
    }


    /// <summary>
    /// The counter is raised before cloning, so the handle cannot be freed while the clone is made,
    /// and the finally block lowers it even if the action throws.
    /// </summary>
    internal void CallWithPointer(Action<ulong> action)
    {
        this.IncrementCallCounter();
        try {
            action(this.CloneRustArcPtr());
        } finally {
            this.DecrementCallCounter();
        }
    }

    internal T CallWithPointer<T>(Func<ulong, T> func)
    {
        this.IncrementCallCounter();
        try {
            return func(this.CloneRustArcPtr());
        } finally {
            this.DecrementCallCounter();
        }
    }

    /// <summary>
    /// The counter is held only while the future is created, not while it is awaited; the u64 poll,
    /// complete and free functions match the ulong result, which is then lifted to a RoomTimeline,
    /// and errors are lifted through the ZenlerioError converter.
    /// </summary>
    public async Task<RoomTimeline> Comments(string roomId, string postId) {
        return await _UniFFIAsync.UniffiRustCallAsync<RoomTimeline, ulong, ZenlerioException>(
                this.CallWithPointer((thisPtr) => _UniFFILib.uniffi_zenlerio_ffi_fn_method_postfeed_comments(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(roomId),FfiConverterString.INSTANCE.Lower(postId)
                    )),
                (future, continuation, data) => _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_u64(future, continuation, data),
                (future, ref status) => _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_u64(future, ref status),
                (future) => _UniFFILib.ffi_zenlerio_ffi_rust_future_free_u64(future),
                result => FfiConverterTypeRoomTimeline.INSTANCE.Lift(result),
                FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// A void-returning call uses the void future functions and passes no result lifter.
    /// </summary>
    public async Task Edit(string roomId, string itemKey, string text) {
        await _UniFFIAsync.UniffiRustCallAsync<ZenlerioException>(
                this.CallWithPointer((thisPtr) => _UniFFILib.uniffi_zenlerio_ffi_fn_method_postfeed_edit(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(roomId),FfiConverterString.INSTANCE.Lower(itemKey),FfiConverterString.INSTANCE.Lower(text)
                    )),
                (future, continuation, data) => _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(future, continuation, data),
                (future, ref status) => _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(future, ref status),
                (future) => _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void(future),
                FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// This call is synchronous: RustCallWithError runs the native function with a status that
    /// reports failure, and the returned value is lifted to bool.
    /// </summary>
    public bool IsEmpty() {
        // Native errors come back through the status and are lifted by the ZenlerioError converter.
        return this.CallWithPointer<bool>((thisPtr) => FfiConverterBoolean.INSTANCE.Lift(_UniffiHelpers.RustCallWithError(FfiConverterTypeZenlerioError.INSTANCE, (ref UniffiRustCallStatus _status) =>
    _UniFFILib.uniffi_zenlerio_ffi_fn_method_postfeed_is_empty(
        thisPtr,
        ref _status)
)));
    }
    
    /// <summary>
    /// The native result is an sbyte, so the i8 future functions are used and FfiConverterBoolean
    /// lifts the value to bool.
    /// </summary>
    public async Task<bool> LoadOlder() {
        return await _UniFFIAsync.UniffiRustCallAsync<bool, sbyte, ZenlerioException>(
                this.CallWithPointer((thisPtr) => _UniFFILib.uniffi_zenlerio_ffi_fn_method_postfeed_load_older(
                    thisPtr
                    )),
                (future, continuation, data) => _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_i8(future, continuation, data),
                (future, ref status) => _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_i8(future, ref status),
                (future) => _UniFFILib.ffi_zenlerio_ffi_rust_future_free_i8(future),
                result => FfiConverterBoolean.INSTANCE.Lift(result),
                FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// The listener is lowered before the synchronous call, and the returned handle is lifted to a
    /// TaskHandle.
    /// </summary>
    public TaskHandle Observe(FeedListener listener) {
        return this.CallWithPointer<TaskHandle>((thisPtr) => FfiConverterTypeTaskHandle.INSTANCE.Lift(_UniffiHelpers.RustCallWithError(FfiConverterTypeZenlerioError.INSTANCE, (ref UniffiRustCallStatus _status) =>
    _UniFFILib.uniffi_zenlerio_ffi_fn_method_postfeed_observe(
        thisPtr,
        FfiConverterTypeFeedListener.INSTANCE.Lower(listener),
        ref _status)
)));
    }
    
    public async Task Redact(string roomId, string itemKey) {
        await _UniFFIAsync.UniffiRustCallAsync<ZenlerioException>(
                this.CallWithPointer((thisPtr) => _UniFFILib.uniffi_zenlerio_ffi_fn_method_postfeed_redact(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(roomId),FfiConverterString.INSTANCE.Lower(itemKey)
                    )),
                (future, continuation, data) => _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(future, continuation, data),
                (future, ref status) => _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(future, ref status),
                (future) => _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void(future),
                FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// A null caption is allowed and is encoded by the optional-string converter; the image bytes
    /// go through the byte-array converter.
    /// </summary>
    public async Task SendImage(string roomId, byte[] bytes, string? caption, bool fullQuality) {
        await _UniFFIAsync.UniffiRustCallAsync<ZenlerioException>(
                this.CallWithPointer((thisPtr) => _UniFFILib.uniffi_zenlerio_ffi_fn_method_postfeed_send_image(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(roomId),FfiConverterByteArray.INSTANCE.Lower(bytes),FfiConverterOptionalString.INSTANCE.Lower(caption),FfiConverterBoolean.INSTANCE.Lower(fullQuality)
                    )),
                (future, continuation, data) => _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(future, continuation, data),
                (future, ref status) => _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(future, ref status),
                (future) => _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void(future),
                FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    public async Task SendText(string roomId, string text) {
        await _UniFFIAsync.UniffiRustCallAsync<ZenlerioException>(
                this.CallWithPointer((thisPtr) => _UniFFILib.uniffi_zenlerio_ffi_fn_method_postfeed_send_text(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(roomId),FfiConverterString.INSTANCE.Lower(text)
                    )),
                (future, continuation, data) => _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(future, continuation, data),
                (future, ref status) => _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(future, ref status),
                (future) => _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void(future),
                FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// This method follows the same i8 future path and bool lifting as LoadOlder.
    /// </summary>
    public async Task<bool> ToggleReaction(string roomId, string itemKey, string key) {
        return await _UniFFIAsync.UniffiRustCallAsync<bool, sbyte, ZenlerioException>(
                this.CallWithPointer((thisPtr) => _UniFFILib.uniffi_zenlerio_ffi_fn_method_postfeed_toggle_reaction(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(roomId),FfiConverterString.INSTANCE.Lower(itemKey),FfiConverterString.INSTANCE.Lower(key)
                    )),
                (future, continuation, data) => _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_i8(future, continuation, data),
                (future, ref status) => _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_i8(future, ref status),
                (future) => _UniFFILib.ffi_zenlerio_ffi_rust_future_free_i8(future),
                result => FfiConverterBoolean.INSTANCE.Lift(result),
                FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// Within this class, this is called only when the counter reaches zero, from Destroy or
    /// DecrementCallCounter.
    /// </summary>
    protected void FreeRustArcPtr() {
        _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) =>
    _UniFFILib.uniffi_zenlerio_ffi_fn_free_postfeed(this.pointer,
        ref _status)
);
    }

    /// <summary>
    /// Each call asks the native side for a new handle from the wrapper's pointer, and this new
    /// handle is what CallWithPointer passes to the operation.
    /// </summary>
    protected ulong CloneRustArcPtr() {

        return _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) =>
            _UniFFILib.uniffi_zenlerio_ffi_fn_clone_postfeed(this.pointer,
            ref _status)
    );
    }

}
