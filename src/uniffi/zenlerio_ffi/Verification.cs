/*
 * Binds a native verification object and two plain records to C#. Verification holds a native
 * handle guarded by a call counter that starts at 1. Each method raises the counter, passes a
 * freshly cloned handle to a native function, then lowers the counter again. Destroy removes the
 * initial count, so the handle is freed only after the last in-flight call finishes. Async methods
 * turn the cloned handle into a native future and hand poll, complete and free functions to a
 * shared async driver. The converters map handles and records to 64-bit values or big-endian
 * streams and back, reading fields in the order they write them.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using System.Threading;
using System.Linq;

namespace uniffi.zenlerio_ffi;

/// <summary>
/// Maps a TaskHandle to and from its 64-bit handle value; in a buffer it takes a fixed 8 bytes.
/// </summary>
internal class FfiConverterTypeTaskHandle: FfiConverter<TaskHandle, ulong> {
    public static FfiConverterTypeTaskHandle INSTANCE = new FfiConverterTypeTaskHandle();

    /// <summary>
    /// The lambda is the identity, so this returns whatever value TaskHandle.CallWithPointer hands
    /// to the callback.
    /// </summary>
    public override ulong Lower(TaskHandle value) {
        return value.CallWithPointer(thisPtr => {
            return thisPtr;
        });
    }

    /// <summary>
    /// Each call builds a new wrapper around the raw value, with no check on the value itself.
    /// </summary>
    public override TaskHandle Lift(ulong value) {
        return new TaskHandle(value);
    }

    public override TaskHandle Read(BigEndianStream stream) {
        return Lift(stream.ReadULong());
    }

    /// <summary>
    /// Fixed at 8 regardless of the value, matching the single ulong that Write emits.
    /// </summary>
    public override int AllocationSize(TaskHandle value) {
        return 8;
    }

    /// <summary>
    /// Write goes through Lower, so serializing a handle has the same effect as lowering it
    /// directly.
    /// </summary>
    public override void Write(TaskHandle value, BigEndianStream stream) {
        stream.WriteULong(Lower(value));
    }
}


// Wrapper around a Rust `Arc<T>` pointer held in the `pointer` field.
//
// ## Pointers and Arcs
//
// In the FFI between Rust and C#, objects are passed by pointer.
// Operations on these objects use the following strategy:
//
//  - For instance methods: `clone` the pointer to get a new reference,
//    then pass it to Rust.
//
//  - When the C# instance is garbage collected or disposed, we `free` the pointer to the `Arc<>` in Rust.
//
// ## Thread safety
// 
// * To ensure that the pointer isn't freed multiple times or read from after its freed, the
//   destroyed flag and the call counter are updated atomically with `Interlocked`.
//
// * Before a method call begins passing the pointer handle off to Rust, it increments the `callCounter` so
//   the object isn't freed until the call is complete.
//
// For more information on `Arc<T>` see: https://doc.rust-lang.org/std/sync/struct.Arc.html

internal class Verification: IVerification, IDisposable {
    /// <summary>
    /// Inside this class it is read only by the free and clone functions; method calls receive
    /// clones, never this value itself.
    /// </summary>
    protected ulong pointer;
    private int _wasDestroyed = 0;
    /// <summary>
    /// One count belongs to the object itself, and each in-flight call adds one more. Whichever
    /// decrement reaches 0 frees the handle. Zero is final, because IncrementCallCounter refuses to
    /// leave it.
    /// </summary>
    private long _callCounter = 1L;

    public Verification(ulong pointer) {
        this.pointer = pointer;
        
    }

    /// <summary>
    /// Runs only for instances that were never disposed; Destroy's flag makes a second Destroy a
    /// no-op.
    /// </summary>
    ~Verification() {
        this.Destroy();
    }

    /// <summary>
    /// Called only by a decrement that brings the counter to 0. Since the counter cannot rise from
    /// 0, this runs at most once.
    /// </summary>
    protected void FreeRustArcPtr() {
        _UniffiHelpers.RustCall((ref UniffiRustCallStatus status) => {
             _UniFFILib.uniffi_zenlerio_ffi_fn_free_verification(this.pointer, ref status);
        });
    }

    /// <summary>
    /// Returns a new handle from the native clone function; this is what each method passes across
    /// instead of pointer.
    /// </summary>
    protected ulong CloneRustArcPtr() {
        return _UniffiHelpers.RustCall((ref UniffiRustCallStatus status) => {
             return _UniFFILib.uniffi_zenlerio_ffi_fn_clone_verification(this.pointer, ref status);
        });
    }

    /// <summary>
    /// With no calls in flight, the counter goes from 1 to 0 and the handle is freed here. With one
    /// call in flight, it goes from 2 to 1, and that call's finally block does the free.
    /// </summary>
    public void Destroy() {
        // Only allow a single call to this method.
        if (Interlocked.CompareExchange(ref _wasDestroyed, 1, 0) == 0) {
            // This decrement always matches the initial count of 1 given at creation time.
            if (Interlocked.Decrement(ref _callCounter) == 0) {
                FreeRustArcPtr();
            }
        }
    }

    /// <summary>
    /// SuppressFinalize keeps the finalizer from running later; running it would do nothing anyway,
    /// because of the destroyed flag.
    /// </summary>
    public void Dispose() {
        Destroy();
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Uses a compare-and-swap loop rather than Interlocked.Increment so it can reject a count of
    /// 0. A plain increment could move 0 to 1 after the free and let a call use a freed handle.
    /// </summary>
    private void IncrementCallCounter() {
        // Think of this as a (somewhat inverted) shared lock. If the counter is 0, then
        // the pointer was already destroyed.
        long c;
        do {
            c = Interlocked.Read(ref _callCounter);
            if (c == 0L) {
                throw new ObjectDisposedException($"'{GetType().Name}' object has already been destroyed");
            }
            // Checked before adding, so c + 1 can never wrap to a negative count.
            if (c == long.MaxValue) {
                throw new OverflowException($"'{GetType().Name}' call counter would overflow");
            }
            // Atomically try to swap count to count + 1. If it doesn't work, we need to retry.
        } while (Interlocked.CompareExchange(ref _callCounter, c + 1L, c) != c);
    }

    /// <summary>
    /// If Destroy ran while the call was in flight, this is the last decrement and it performs the
    /// free.
    /// </summary>
    private void DecrementCallCounter() {
        if (Interlocked.Decrement(ref _callCounter) == 0L) {
            FreeRustArcPtr();
        }
    }

    /// <summary>
    /// The increment comes before the clone, so the handle cannot be freed in between. The finally
    /// block releases the count even if the clone or the action throws.
    /// </summary>
    internal void CallWithPointer(Action<ulong> action) {
        this.IncrementCallCounter();
        try {
            action(this.CloneRustArcPtr());
        }
        finally {
            this.DecrementCallCounter();
        }
    }

    /// <summary>
    /// Follows the same protocol as the overload above and returns the callback's result. The
    /// cloned handle passes to the callback, and nothing here frees it.
    /// </summary>
    internal T CallWithPointer<T>(Func<ulong, T> func) {
        this.IncrementCallCounter();
        try {
            return func(this.CloneRustArcPtr());
        }
        finally {
            this.DecrementCallCounter();
        }
    }
    /// <summary>
    /// The counter covers only the native call that produces the future. CallWithPointer has
    /// already returned before the future is awaited.
    /// </summary>
    public async Task Accept() {
        await _UniFFIAsync.UniffiRustCallAsync(
            rustFuture: this.CallWithPointer((thisPtr) => {
                return _UniFFILib.uniffi_zenlerio_ffi_fn_method_verification_accept(
            thisPtr
            );
            }),
            pollFunc: (future, callback, continuation) => _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(future, callback, continuation),
            completeFunc: (ulong future, ref UniffiRustCallStatus status) => {
                // A void future has no result to lift, so completion only fills in the status.
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(future, ref status);
                return;
            },
            freeFunc: (future) => _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void(future),
            errorHandler: FfiConverterTypeZenlerioError.INSTANCE);
    }

    /// <summary>
    /// Uses the same future pattern as Accept, with the void poll, complete and free functions and
    /// the ZenlerioError converter.
    /// </summary>
    public async Task Cancel() {
        await _UniFFIAsync.UniffiRustCallAsync(
            rustFuture: this.CallWithPointer((thisPtr) => {
                return _UniFFILib.uniffi_zenlerio_ffi_fn_method_verification_cancel(
            thisPtr
            );
            }),
            pollFunc: (future, callback, continuation) => _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(future, callback, continuation),
            completeFunc: (ulong future, ref UniffiRustCallStatus status) => {
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(future, ref status);
                return;
            },
            freeFunc: (future) => _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void(future),
            errorHandler: FfiConverterTypeZenlerioError.INSTANCE);
    }

    /// <summary>
    /// Uses the same future pattern as Accept; only the native method that creates the future
    /// differs.
    /// </summary>
    public async Task Confirm() {
        await _UniFFIAsync.UniffiRustCallAsync(
            rustFuture: this.CallWithPointer((thisPtr) => {
                return _UniFFILib.uniffi_zenlerio_ffi_fn_method_verification_confirm(
            thisPtr
            );
            }),
            pollFunc: (future, callback, continuation) => _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(future, callback, continuation),
            completeFunc: (ulong future, ref UniffiRustCallStatus status) => {
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(future, ref status);
                return;
            },
            freeFunc: (future) => _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void(future),
            errorHandler: FfiConverterTypeZenlerioError.INSTANCE);
    }

    /// <summary>
    /// Runs synchronously: RustCall invokes the native getter with a status slot, and the result is
    /// lifted to a string while the counter is still held.
    /// </summary>
    public string FlowId() {
        return this.CallWithPointer((thisPtr) => {
            return FfiConverterString.INSTANCE.Lift(_UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) =>
    _UniFFILib.uniffi_zenlerio_ffi_fn_method_verification_flow_id(thisPtr,
        ref _status)
    ));
        });
    }

    /// <summary>
    /// The native return value is decoded by the boolean converter rather than cast directly.
    /// </summary>
    public bool IsIncoming() {
        return this.CallWithPointer((thisPtr) => {
            return FfiConverterBoolean.INSTANCE.Lift(_UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) =>
    _UniFFILib.uniffi_zenlerio_ffi_fn_method_verification_is_incoming(thisPtr,
        ref _status)
    ));
        });
    }

    /// <summary>
    /// Follows the same synchronous getter pattern as IsIncoming, with a different native function.
    /// </summary>
    public bool IsSelfVerification() {
        return this.CallWithPointer((thisPtr) => {
            return FfiConverterBoolean.INSTANCE.Lift(_UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) =>
    _UniFFILib.uniffi_zenlerio_ffi_fn_method_verification_is_self_verification(thisPtr,
        ref _status)
    ));
        });
    }

    /// <summary>
    /// Uses the same future pattern as Accept, differing only in the native method that creates the
    /// future.
    /// </summary>
    public async Task Mismatch() {
        await _UniFFIAsync.UniffiRustCallAsync(
            rustFuture: this.CallWithPointer((thisPtr) => {
                return _UniFFILib.uniffi_zenlerio_ffi_fn_method_verification_mismatch(
            thisPtr
            );
            }),
            pollFunc: (future, callback, continuation) => _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(future, callback, continuation),
            completeFunc: (ulong future, ref UniffiRustCallStatus status) => {
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(future, ref status);
                return;
            },
            freeFunc: (future) => _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void(future),
            errorHandler: FfiConverterTypeZenlerioError.INSTANCE);
    }

    /// <summary>
    /// Lowers the listener inside the guarded call and wraps the returned value in a TaskHandle
    /// through its converter's Lift.
    /// </summary>
    public TaskHandle Observe(VerificationListener listener) {
    return this.CallWithPointer(thisPtr => {
        return FfiConverterTypeTaskHandle.INSTANCE.Lift(_UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) =>
        _UniFFILib.uniffi_zenlerio_ffi_fn_method_verification_observe(
            thisPtr,
          FfiConverterTypeVerificationListener.INSTANCE.Lower(listener),
        ref _status)
    ));
    });
    }
    /// <summary>
    /// Uses the same string-getter pattern as FlowId.
    /// </summary>
    public string OtherUserId() {
        return this.CallWithPointer((thisPtr) => {
            return FfiConverterString.INSTANCE.Lift(_UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) =>
    _UniFFILib.uniffi_zenlerio_ffi_fn_method_verification_other_user_id(thisPtr,
        ref _status)
    ));
        });
    }
    

}
/// <summary>
/// Works like the TaskHandle converter but for Verification. Here Lower returns a clone from
/// CloneRustArcPtr, so each Write puts a new native reference into the stream.
/// </summary>
internal class FfiConverterTypeVerification: FfiConverter<Verification, ulong> {
    public static FfiConverterTypeVerification INSTANCE = new FfiConverterTypeVerification();

    public override ulong Lower(Verification value) {
        return value.CallWithPointer(thisPtr => {
            return thisPtr;
        });
    }

    /// <summary>
    /// Wraps the value without cloning it, so the new object starts with a counter of 1 and frees
    /// that handle when destroyed.
    /// </summary>
    public override Verification Lift(ulong value) {
        return new Verification(value);
    }

    public override Verification Read(BigEndianStream stream) {
        return Lift(stream.ReadULong());
    }

    public override int AllocationSize(Verification value) {
        return 8;
    }

    public override void Write(Verification value, BigEndianStream stream) {
        stream.WriteULong(Lower(value));
    }
}
internal record AccountDevice (
    string DeviceId,
    string? Name,
    ulong? LastSeenMs,
    bool IsCurrent,
    bool Verified
)
{}


/// <summary>
/// Read, AllocationSize and Write must handle the fields in the same order. Changing one without
/// the others shifts every later field in the stream.
/// </summary>
internal class FfiConverterTypeAccountDevice: FfiConverterRustBuffer<AccountDevice> {
    public static FfiConverterTypeAccountDevice INSTANCE = new FfiConverterTypeAccountDevice();

    public override AccountDevice Read(BigEndianStream stream) {
        return new AccountDevice(
            DeviceId: FfiConverterString.INSTANCE.Read(stream),
            Name: FfiConverterOptionalString.INSTANCE.Read(stream),
            LastSeenMs: FfiConverterOptionalUInt64.INSTANCE.Read(stream),
            IsCurrent: FfiConverterBoolean.INSTANCE.Read(stream),
            Verified: FfiConverterBoolean.INSTANCE.Read(stream)
        );
    }

    /// <summary>
    /// The size is the sum of the per-field sizes. The optional fields contribute whatever their
    /// converters report for null or present values.
    /// </summary>
    public override int AllocationSize(AccountDevice value) {
        return 
            FfiConverterString.INSTANCE.AllocationSize(value.DeviceId)
            + FfiConverterOptionalString.INSTANCE.AllocationSize(value.Name)
            + FfiConverterOptionalUInt64.INSTANCE.AllocationSize(value.LastSeenMs)
            + FfiConverterBoolean.INSTANCE.AllocationSize(value.IsCurrent)
            + FfiConverterBoolean.INSTANCE.AllocationSize(value.Verified);
    }

    public override void Write(AccountDevice value, BigEndianStream stream) {
            FfiConverterString.INSTANCE.Write(value.DeviceId, stream);
            FfiConverterOptionalString.INSTANCE.Write(value.Name, stream);
            FfiConverterOptionalUInt64.INSTANCE.Write(value.LastSeenMs, stream);
            FfiConverterBoolean.INSTANCE.Write(value.IsCurrent, stream);
            FfiConverterBoolean.INSTANCE.Write(value.Verified, stream);
    }
}
internal record AppLock (
    bool Enabled,
    bool Biometrics,
    uint TimeoutSeconds,
    ulong BlockedUntilMs,
    bool WipeAfterFailures,
    uint FailedAttempts
)
{}


/// <summary>
/// Read and Write walk the six fields in one fixed order, and AllocationSize sums them in that same
/// order.
/// </summary>
internal class FfiConverterTypeAppLock: FfiConverterRustBuffer<AppLock> {
    public static FfiConverterTypeAppLock INSTANCE = new FfiConverterTypeAppLock();

    public override AppLock Read(BigEndianStream stream) {
        return new AppLock(
            Enabled: FfiConverterBoolean.INSTANCE.Read(stream),
            Biometrics: FfiConverterBoolean.INSTANCE.Read(stream),
            TimeoutSeconds: FfiConverterUInt32.INSTANCE.Read(stream),
            BlockedUntilMs: FfiConverterUInt64.INSTANCE.Read(stream),
            WipeAfterFailures: FfiConverterBoolean.INSTANCE.Read(stream),
            FailedAttempts: FfiConverterUInt32.INSTANCE.Read(stream)
        );
    }

    public override int AllocationSize(AppLock value) {
        return 
            FfiConverterBoolean.INSTANCE.AllocationSize(value.Enabled)
            + FfiConverterBoolean.INSTANCE.AllocationSize(value.Biometrics)
            + FfiConverterUInt32.INSTANCE.AllocationSize(value.TimeoutSeconds)
            + FfiConverterUInt64.INSTANCE.AllocationSize(value.BlockedUntilMs)
            + FfiConverterBoolean.INSTANCE.AllocationSize(value.WipeAfterFailures)
            + FfiConverterUInt32.INSTANCE.AllocationSize(value.FailedAttempts);
    }

    /// <summary>
    /// BlockedUntilMs uses the 64-bit converter while the two counts use 32-bit ones. Swapping a
    /// field's converter changes the byte layout for both Read and Write.
    /// </summary>
    public override void Write(AppLock value, BigEndianStream stream) {
            FfiConverterBoolean.INSTANCE.Write(value.Enabled, stream);
            FfiConverterBoolean.INSTANCE.Write(value.Biometrics, stream);
            FfiConverterUInt32.INSTANCE.Write(value.TimeoutSeconds, stream);
            FfiConverterUInt64.INSTANCE.Write(value.BlockedUntilMs, stream);
            FfiConverterBoolean.INSTANCE.Write(value.WipeAfterFailures, stream);
            FfiConverterUInt32.INSTANCE.Write(value.FailedAttempts, stream);
    }
}
