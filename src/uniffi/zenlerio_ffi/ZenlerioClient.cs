/*
 * Wraps one native client handle and exposes each native client operation as a C# method that
 * lowers its arguments, calls the matching native export and lifts the result into a managed
 * value. Every call goes through CallWithPointer, which keeps a shared call counter above zero for
 * the length of the call and gives the native side a cloned handle, so the handle is freed only
 * after Destroy has run and no call is inside that window. Asynchronous methods use the native
 * call only to get a future value, then pass poll, complete and free delegates, an optional lift
 * and an error handler to _UniFFIAsync.UniffiRustCallAsync. Synchronous methods go through
 * _UniffiHelpers.RustCall or RustCallWithError with a status struct. The result kind of each
 * future (void, i8, u32, u64 or RustBuffer) has to agree with the lift that reads it.
 */
namespace uniffi.zenlerio_ffi;

using System;
using System.Buffers;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;


/// <summary>
/// Owns the native handle held in pointer and implements IDisposable, so callers should Dispose it
/// or leave it to the finalizer, since the native free export is reached only through Destroy. The
/// public members are the IZenlerioClient operations, and each one follows either the async future
/// shape or the sync status-struct shape.
/// </summary>
internal class ZenlerioClient : IZenlerioClient, IDisposable {
    /// <summary>
    /// Native handle passed to the constructor and not reassigned anywhere in this class. Only
    /// FreeRustArcPtr and CloneRustArcPtr read it directly. Every operation method receives a clone
    /// from CloneRustArcPtr rather than this value.
    /// </summary>
    protected ulong pointer;
    /// <summary>
    /// One-shot flag that stays 0 until Destroy wins the CompareExchange and sets it to 1. This
    /// keeps a second Destroy, Dispose or finalizer run from removing the object's own count a
    /// second time. IncrementCallCounter does not read it; that method refuses calls only when the
    /// counter itself is 0.
    /// </summary>
    private int _wasDestroyed;
    /// <summary>
    /// Starts at 1, the reference held by the object itself, and each CallWithPointer in progress
    /// adds one. Worked example: 1 when idle, 3 with two calls running, 2 after Destroy, and 0 once
    /// both calls finish, at which point the handle is freed. Once it reaches 0 it never rises
    /// again, because IncrementCallCounter refuses that value.
    /// </summary>
    private long _callCounter = 1;

    /// <summary>
    /// Takes an existing native handle without any native call or check on its value. The counter
    /// and flag start in the live state: counter 1 and flag 0.
    /// </summary>
    public ZenlerioClient(ulong pointer) {
        this.pointer = pointer;
    }

    /// <summary>
    /// Runs only if Dispose did not call GC.SuppressFinalize. If Destroy was already called
    /// directly, the flag check in Destroy makes this call a no-op.
    /// </summary>
    ~ZenlerioClient() {
        Destroy();
    }

    /// <summary>
    /// Hands the handle to the native free export through RustCall, which supplies the status
    /// struct. It is reached only from Destroy and DecrementCallCounter when the counter hits 0.
    /// The counter can reach 0 only once, because IncrementCallCounter never raises it from 0, so
    /// this runs at most once per object.
    /// </summary>
    protected void FreeRustArcPtr() {
        _UniffiHelpers.RustCall((ref UniffiRustCallStatus status) =>
        _UniFFILib.uniffi_zenlerio_ffi_fn_free_pockyclient(
            pointer,
            ref status
        ));
    }

    /// <summary>
    /// Asks the native side for a new handle derived from pointer, and CallWithPointer passes that
    /// value into the operation's native export. It is called only after IncrementCallCounter has
    /// succeeded, so the counter is at least 1 during the clone and pointer cannot be freed in the
    /// middle of it.
    /// </summary>
    protected UInt64 CloneRustArcPtr() {
        return _UniffiHelpers.RustCall((ref UniffiRustCallStatus status) =>
        _UniFFILib.uniffi_zenlerio_ffi_fn_clone_pockyclient(
            pointer,
            ref status
        ));
    }

    /// <summary>
    /// Drops the object's own reference, and may be called repeatedly or from several threads at
    /// once. The native free happens here only if no CallWithPointer is in progress; otherwise it
    /// is left to the last DecrementCallCounter.
    /// </summary>
    public void Destroy() {
        // CompareExchange returns the previous value, so only the caller that sees 0 continues.
        // Every later caller, including the finalizer if it still runs, skips the decrement, so
        // the initial count of 1 is removed exactly once.
        if (Interlocked.CompareExchange(ref _wasDestroyed, 1, 0) == 0) {
            // Removes the initial 1. With no calls running, the counter goes from 1 to 0 and the
            // handle is freed at once. With two calls running it goes from 3 to 2, and the second
            // of those calls to finish frees the handle.
            if (Interlocked.Decrement(ref _callCounter) == 0) {
                FreeRustArcPtr();
            }
        }
    }

    /// <summary>
    /// IDisposable entry point. It has the same effect as Destroy and also stops the finalizer from
    /// running later.
    /// </summary>
    public void Dispose() {
        Destroy();
        // Called after Destroy so the finalizer is skipped. Without it, the finalizer would still
        // run Destroy later, which would return at the flag check, but the object would stay on
        // the finalization queue for no purpose.
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Lock-free increment that guards two edge values, 0 and long.MaxValue, and throws instead of
    /// changing the counter when either is seen.
    /// </summary>
    void IncrementCallCounter() {
        long count;
        // Another thread may change the counter between the read and the CompareExchange. The loop
        // repeats until the value it checked is the value it replaced, so a counter that some
        // thread has just set to 0 can never be raised back to 1.
        do {
            // Interlocked.Read gives an atomic 64-bit read of the long, which a plain read does
            // not promise on 32-bit platforms.
            count = Interlocked.Read(ref _callCounter);
            // A count of 0 means FreeRustArcPtr has run or is running. The call is refused here,
            // before CloneRustArcPtr or any argument lowering, so no native code sees the freed
            // handle.
            if (count == 0) {
                throw new ObjectDisposedException($"'{GetType().Name}' object has already been destroyed");
            }
            // Stops count + 1 from wrapping to long.MinValue, which would break the zero test that
            // frees the handle. Reaching this limit would take about 9.2e18 calls in flight at the
            // same time.
            if (count == long.MaxValue) {
                throw new OverflowException($"'{GetType().Name}' call counter would overflow");
            }
        } while (Interlocked.CompareExchange(ref _callCounter, count + 1, count) != count);
    }

    /// <summary>
    /// Pairs with each successful IncrementCallCounter. Whichever call takes the counter from 1 to
    /// 0 frees the handle, and the counter can only reach 1 with calls outstanding after Destroy
    /// has removed the initial count.
    /// </summary>
    void DecrementCallCounter() {
        if (Interlocked.Decrement(ref _callCounter) == 0) {
            FreeRustArcPtr();
        }
    }

    /// <summary>
    /// Wraps one native call: raise the counter, clone the handle, run the action with the clone,
    /// then lower the counter. If IncrementCallCounter throws, the try block is never entered, so
    /// no matching decrement runs and the counter stays balanced.
    /// </summary>
    internal void CallWithPointer(Action<UInt64> action) {
        IncrementCallCounter();
        try {
            // The clone and the action both run inside the try, so an exception from either one
            // still reaches the finally and lowers the counter.
            action(CloneRustArcPtr());
        } finally {
            // Runs on success and on exceptions alike. If Destroy ran while this call was inside,
            // this decrement is the one that reaches 0 and frees the handle.
            DecrementCallCounter();
        }
    }

    /// <summary>
    /// Same wrapper as the Action overload, but it returns the value func produces. The sync
    /// methods put the RustCall and the lift inside func, so the counter covers lifting too. The
    /// async methods return only the native start call's value from func.
    /// </summary>
    internal T CallWithPointer<T>(Func<UInt64, T> func) {
        IncrementCallCounter();
        try {
            // The return value is fully computed before the finally block runs, so the counter is
            // lowered after func returns and never while it is still running.
            return func(CloneRustArcPtr());
        } finally {
            DecrementCallCounter();
        }
    }

    
    
        /// <summary>
        /// Pattern shared by every async method below. CallWithPointer starts the native future and
        /// then releases its counter reference. The poll, complete and free delegates must all be
        /// of the same result kind; here that is void. Native errors are converted to
        /// ZenlerioException by FfiConverterTypeZenlerioError.
        /// </summary>
        public async Task AcceptInvite(string roomId) {
        // C# evaluates arguments left to right, so the CallWithPointer argument, including its
        // native call and the lowering of roomId, runs before UniffiRustCallAsync is entered; the
        // three delegates are only created at this point. Because this is an async method, an
        // ObjectDisposedException from a destroyed client does not escape the call; it is stored
        // in the returned Task, which faults when awaited.
        await _UniFFIAsync.UniffiRustCallAsync<ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_accept_invite(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(roomId)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void(
                    future
                ),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// Void future with a single string argument. Failures arrive as ZenlerioException.
    /// </summary>
    public async Task AcknowledgeIdentity(string userId) {
        // Has the same layout as AcceptInvite, with a different native export and userId as the
        // argument. No lift delegate is passed, so this overload of UniffiRustCallAsync takes only
        // the exception type argument. UnblockUser and LeaveRoom share the same layout.
        await _UniFFIAsync.UniffiRustCallAsync<ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_acknowledge_identity(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(userId)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void(
                    future
                ),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// The three type arguments name the C# result, the raw FFI result and the exception type. Here
    /// the raw result is a RustBuffer, and the poll, complete and free exports must be the
    /// rust_buffer variants that produce it.
    /// </summary>
    public async Task<string?> AvatarUrl() {
        
        // FfiConverterOptionalString lifts the buffer, so an absent value arrives as null in the
        // Task result and not as an exception. DisplayName uses the non-optional converter instead
        // and is typed string.
        return await _UniFFIAsync.UniffiRustCallAsync<string?, RustBuffer, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_avatar_url(
                    thisPtr
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_rust_buffer(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_rust_buffer(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_rust_buffer(
                    future
                ),
            (result) => 
                FfiConverterOptionalString.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// Void future with userId as its only lowered argument. UnblockUser calls a different export
    /// with the same arguments, and BlockedUsers returns the current values as a string array.
    /// </summary>
    public async Task BlockUser(string userId) {
        await _UniFFIAsync.UniffiRustCallAsync<ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_block_user(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(userId)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void(
                    future
                ),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// A sequence result travels in a RustBuffer and is lifted into string[] by
    /// FfiConverterSequenceString after the rust_buffer complete export yields the buffer.
    /// </summary>
    public async Task<string[]> BlockedUsers() {
        
        // The lift delegate runs only on the buffer that the complete export returns. If that
        // export reports an error, FfiConverterTypeZenlerioError turns it into a ZenlerioException
        // and no lift takes place.
        return await _UniFFIAsync.UniffiRustCallAsync<string[], RustBuffer, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_blocked_users(
                    thisPtr
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_rust_buffer(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_rust_buffer(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_rust_buffer(
                    future
                ),
            (result) => 
                FfiConverterSequenceString.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// A boolean result crosses the boundary as an sbyte, so the type arguments are &lt;bool,
    /// sbyte, ...&gt; and the i8 poll, complete and free exports are used. FfiConverterBoolean
    /// turns the sbyte back into a bool.
    /// </summary>
    public async Task<bool> CanModerateMessages(string roomId) {
        
        // The roomId is lowered inside the CallWithPointer lambda, after the counter check, so a
        // destroyed client fails before any string buffer is made for this call.
        return await _UniFFIAsync.UniffiRustCallAsync<bool, sbyte, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_can_moderate_messages(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(roomId)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_i8(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_i8(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_i8(
                    future
                ),
            (result) => 
                FfiConverterBoolean.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// Same i8 layout as CanModerateMessages; only the native export differs. Adding another
    /// boolean query means changing just the export name and the lowered arguments, keeping all
    /// three i8 exports together.
    /// </summary>
    public async Task<bool> CanPinMessages(string roomId) {
        
        return await _UniFFIAsync.UniffiRustCallAsync<bool, sbyte, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_can_pin_messages(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(roomId)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_i8(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_i8(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_i8(
                    future
                ),
            (result) => 
                FfiConverterBoolean.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// A boolean check through the i8 exports. MessageLifetime and SetMessageLifetime, further
    /// down, read and write the related value as an optional ulong.
    /// </summary>
    public async Task<bool> CanSetMessageLifetime(string roomId) {
        
        return await _UniFFIAsync.UniffiRustCallAsync<bool, sbyte, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_can_set_message_lifetime(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(roomId)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_i8(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_i8(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_i8(
                    future
                ),
            (result) => 
                FfiConverterBoolean.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// The three arguments are lowered in declaration order, two strings through FfiConverterString
    /// and then one bool through FfiConverterBoolean. The native export takes them by position, so
    /// reordering the Lower calls would pass them in the wrong order.
    /// </summary>
    public async Task ChangePassword(string current, string newPassword, bool signOutOthers) {
        await _UniFFIAsync.UniffiRustCallAsync<ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_change_password(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(current),
                    FfiConverterString.INSTANCE.Lower(newPassword),
                    FfiConverterBoolean.INSTANCE.Lower(signOutOthers)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void(
                    future
                ),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// The result is lifted with the non-optional FfiConverterString, so the declared type has no
    /// null case. The string comes back through the rust_buffer complete export.
    /// </summary>
    public async Task<string> ChangeRecoveryPassphrase(string passphrase) {
        
        return await _UniFFIAsync.UniffiRustCallAsync<string, RustBuffer, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_change_recovery_passphrase(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(passphrase)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_rust_buffer(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_rust_buffer(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_rust_buffer(
                    future
                ),
            (result) => 
                FfiConverterString.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// Takes no arguments besides the cloned handle and completes with no value. Failures fault the
    /// Task with ZenlerioException through FfiConverterTypeZenlerioError.
    /// </summary>
    public async Task ClearStatus() {
        await _UniFFIAsync.UniffiRustCallAsync<ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_clear_status(
                    thisPtr
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void(
                    future
                ),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// The members array is lowered by FfiConverterSequenceString into a single buffer after name,
    /// matching the export's parameter order. The string result is lifted from the rust_buffer
    /// future.
    /// </summary>
    public async Task<string> CreateGroup(string name, string[] members) {
        
        return await _UniFFIAsync.UniffiRustCallAsync<string, RustBuffer, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_create_group(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(name),
                    FfiConverterSequenceString.INSTANCE.Lower(members)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_rust_buffer(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_rust_buffer(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_rust_buffer(
                    future
                ),
            (result) => 
                FfiConverterString.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// Void future over roomId with the same layout as AcceptInvite and LeaveRoom; only the native
    /// export named in the CallWithPointer lambda differs.
    /// </summary>
    public async Task DeclineInvite(string roomId) {
        await _UniFFIAsync.UniffiRustCallAsync<ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_decline_invite(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(roomId)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void(
                    future
                ),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// The password crosses the boundary as a lowered string buffer. Failures surface as
    /// ZenlerioException.
    /// </summary>
    public async Task DeleteAccount(string password) {
        // Lowering happens inside the CallWithPointer lambda, after IncrementCallCounter, so no
        // buffer is created for a client whose counter is already 0. The void poll, complete and
        // free exports match the Task result, which carries no value.
        await _UniFFIAsync.UniffiRustCallAsync<ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_delete_account(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(password)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void(
                    future
                ),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// Returns an array of AccountDevice records lifted from one RustBuffer by
    /// FfiConverterSequenceTypeAccountDevice, which reads the element count and each record from
    /// that buffer.
    /// </summary>
    public async Task<AccountDevice[]> Devices() {
        
        return await _UniFFIAsync.UniffiRustCallAsync<AccountDevice[], RustBuffer, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_devices(
                    thisPtr
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_rust_buffer(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_rust_buffer(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_rust_buffer(
                    future
                ),
            (result) => 
                FfiConverterSequenceTypeAccountDevice.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// Lifted with the non-optional FfiConverterString, unlike AvatarUrl, which allows null.
    /// SetDisplayName further down returns a string through the same converter.
    /// </summary>
    public async Task<string> DisplayName() {
        
        return await _UniFFIAsync.UniffiRustCallAsync<string, RustBuffer, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_display_name(
                    thisPtr
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_rust_buffer(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_rust_buffer(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_rust_buffer(
                    future
                ),
            (result) => 
                FfiConverterString.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// Takes two strings lowered in the order password, passphrase. ResetIdentity lowers the same
    /// pair in the same order through another export, and both return a string.
    /// </summary>
    public async Task<string> EnableRecovery(string password, string passphrase) {
        
        return await _UniFFIAsync.UniffiRustCallAsync<string, RustBuffer, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_enable_recovery(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(password),
                    FfiConverterString.INSTANCE.Lower(passphrase)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_rust_buffer(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_rust_buffer(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_rust_buffer(
                    future
                ),
            (result) => 
                FfiConverterString.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// The EncryptionInfo record is decoded from the RustBuffer by FfiConverterTypeEncryptionInfo.
    /// Recover returns the same record type through the same converter, so both methods change
    /// together if the record layout changes.
    /// </summary>
    public async Task<EncryptionInfo> EncryptionStatus() {
        
        return await _UniFFIAsync.UniffiRustCallAsync<EncryptionInfo, RustBuffer, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_encryption_status(
                    thisPtr
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_rust_buffer(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_rust_buffer(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_rust_buffer(
                    future
                ),
            (result) => 
                FfiConverterTypeEncryptionInfo.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// The ulong argument is lowered by FfiConverterUInt64 and the bool result comes back through
    /// the i8 exports, so the input and output use different FFI kinds within one call.
    /// </summary>
    public async Task<bool> ExpireStatus(ulong nowMs) {
        
        return await _UniFFIAsync.UniffiRustCallAsync<bool, sbyte, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_expire_status(
                    thisPtr,
                    FfiConverterUInt64.INSTANCE.Lower(nowMs)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_i8(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_i8(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_i8(
                    future
                ),
            (result) => 
                FfiConverterBoolean.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// Synchronous call. It uses RustCall without an error converter, so a native error is not
    /// mapped to ZenlerioException here. The result is optional and may be null.
    /// </summary>
    public string? ExportSession() {
        // The lift runs inside the CallWithPointer lambda, so the counter stays raised while
        // FfiConverterOptionalString reads the result as well as during the native call. This is
        // the same plain RustCall form that IsLoggedIn and UserId use.
        return CallWithPointer(thisPtr =>
            FfiConverterOptionalString.INSTANCE.Lift(_UniffiHelpers.RustCall(
        (ref UniffiRustCallStatus _status) =>
        _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_export_session(
                thisPtr, ref _status)
        )));
    }
    
    /// <summary>
    /// Returns string[] through FfiConverterSequenceString. OpenFeed further down accepts a
    /// string[] lowered by the same converter.
    /// </summary>
    public async Task<string[]> FeedRooms() {
        
        return await _UniFFIAsync.UniffiRustCallAsync<string[], RustBuffer, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_feed_rooms(
                    thisPtr
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_rust_buffer(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_rust_buffer(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_rust_buffer(
                    future
                ),
            (result) => 
                FfiConverterSequenceString.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// The only method here with a uint result. It uses the u32 exports with uint as both the C#
    /// and the raw type and lifts through FfiConverterUInt32. The bool argument is lowered after
    /// spaceId.
    /// </summary>
    public async Task<uint> FollowSpace(string spaceId, bool enabled) {
        
        // If the export behind this call is changed to return a different kind, the <uint, uint,
        // ...> type arguments, the three u32 exports and the lift all have to change together.
        return await _UniFFIAsync.UniffiRustCallAsync<uint, uint, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_follow_space(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(spaceId),
                    FfiConverterBoolean.INSTANCE.Lower(enabled)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_u32(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_u32(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_u32(
                    future
                ),
            (result) => 
                FfiConverterUInt32.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// Three strings are lowered in the order fromRoom, eventId, toRoom. The export receives them
    /// by position, so swapping the two room arguments would send them to the wrong parameters.
    /// </summary>
    public async Task ForwardMessage(string fromRoom, string eventId, string toRoom) {
        await _UniFFIAsync.UniffiRustCallAsync<ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_forward_message(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(fromRoom),
                    FfiConverterString.INSTANCE.Lower(eventId),
                    FfiConverterString.INSTANCE.Lower(toRoom)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void(
                    future
                ),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// Synchronous call with an error converter. A native failure throws ZenlerioException directly,
    /// with no Task involved.
    /// </summary>
    public string Homeserver() {
        // RustCallWithError takes the error converter first and the status lambda second. The
        // whole call and the FfiConverterString lift run inside CallWithPointer, so the counter is
        // held until the managed string exists.
        return CallWithPointer(thisPtr =>
            FfiConverterString.INSTANCE.Lift(
                _UniffiHelpers.RustCallWithError(
        FfiConverterTypeZenlerioError.INSTANCE,
        (ref UniffiRustCallStatus _status) =>
        _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_homeserver(
                thisPtr, ref _status)
        )));
    }
    
    /// <summary>
    /// The Invitation record is decoded from the RustBuffer by FfiConverterTypeInvitation, using
    /// roomId as the only argument.
    /// </summary>
    public async Task<Invitation> InviteInfo(string roomId) {
        
        return await _UniFFIAsync.UniffiRustCallAsync<Invitation, RustBuffer, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_invite_info(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(roomId)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_rust_buffer(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_rust_buffer(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_rust_buffer(
                    future
                ),
            (result) => 
                FfiConverterTypeInvitation.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// roomId is lowered first and the userIds array second, as one sequence buffer through
    /// FfiConverterSequenceString. The future is void.
    /// </summary>
    public async Task InvitePeople(string roomId, string[] userIds) {
        await _UniFFIAsync.UniffiRustCallAsync<ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_invite_people(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(roomId),
                    FfiConverterSequenceString.INSTANCE.Lower(userIds)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void(
                    future
                ),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// A synchronous bool read through plain RustCall, like ExportSession. FfiConverterBoolean
    /// lifts the raw value inside the CallWithPointer lambda before the counter is lowered.
    /// </summary>
    public bool IsLoggedIn() {
        return CallWithPointer(thisPtr =>
            FfiConverterBoolean.INSTANCE.Lift(_UniffiHelpers.RustCall(
        (ref UniffiRustCallStatus _status) =>
        _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_is_logged_in(
                thisPtr, ref _status)
        )));
    }
    
    /// <summary>
    /// A string and a bool are lowered in that order, with follow going through
    /// FfiConverterBoolean. The future completes with no value.
    /// </summary>
    public async Task JoinChannel(string roomId, bool follow) {
        await _UniFFIAsync.UniffiRustCallAsync<ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_join_channel(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(roomId),
                    FfiConverterBoolean.INSTANCE.Lower(follow)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void(
                    future
                ),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// Channel records come back as a sequence lifted by FfiConverterSequenceTypeChannel.
    /// SpaceChildren uses the same converter, so both return the same element layout.
    /// </summary>
    public async Task<Channel[]> JoinedSpaces() {
        
        return await _UniFFIAsync.UniffiRustCallAsync<Channel[], RustBuffer, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_joined_spaces(
                    thisPtr
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_rust_buffer(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_rust_buffer(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_rust_buffer(
                    future
                ),
            (result) => 
                FfiConverterSequenceTypeChannel.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// Void future over roomId, with the same layout as AcceptInvite and DeclineInvite.
    /// </summary>
    public async Task LeaveRoom(string roomId) {
        await _UniFFIAsync.UniffiRustCallAsync<ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_leave_room(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(roomId)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void(
                    future
                ),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// source is lowered as a string, then width and height as two uint values through
    /// FfiConverterUInt32. The byte[] result is lifted from the RustBuffer by
    /// FfiConverterByteArray.
    /// </summary>
    public async Task<byte[]> LoadMedia(string source, uint width, uint height) {
        
        // The byte payload comes back through the same rust_buffer poll, complete and free exports
        // as the string and record results; only the lift decides that it becomes a byte[].
        return await _UniFFIAsync.UniffiRustCallAsync<byte[], RustBuffer, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_load_media(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(source),
                    FfiConverterUInt32.INSTANCE.Lower(width),
                    FfiConverterUInt32.INSTANCE.Lower(height)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_rust_buffer(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_rust_buffer(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_rust_buffer(
                    future
                ),
            (result) => 
                FfiConverterByteArray.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// Lowers three strings in the order username, password, deviceName. Register below adds
    /// inviteCode before deviceName, so the two argument orders are not the same.
    /// </summary>
    public async Task<string> Login(string username, string password, string deviceName) {
        
        return await _UniFFIAsync.UniffiRustCallAsync<string, RustBuffer, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_login(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(username),
                    FfiConverterString.INSTANCE.Lower(password),
                    FfiConverterString.INSTANCE.Lower(deviceName)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_rust_buffer(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_rust_buffer(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_rust_buffer(
                    future
                ),
            (result) => 
                FfiConverterString.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// Takes no arguments and completes with no value. LogoutWarning can be awaited before it to
    /// read a record, but this method does not call it.
    /// </summary>
    public async Task Logout() {
        await _UniFFIAsync.UniffiRustCallAsync<ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_logout(
                    thisPtr
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void(
                    future
                ),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// Inside the generic type argument, LogoutWarning is resolved as a type, so the method of the
    /// same name does not shadow it there. RoomInfo, UserTrust and AppLock use the same pattern.
    /// </summary>
    public async Task<LogoutWarning> LogoutWarning() {
        
        return await _UniFFIAsync.UniffiRustCallAsync<LogoutWarning, RustBuffer, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_logout_warning(
                    thisPtr
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_rust_buffer(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_rust_buffer(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_rust_buffer(
                    future
                ),
            (result) => 
                FfiConverterTypeLogoutWarning.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// Void future over roomId, with the same layout as the other room-only void methods.
    /// </summary>
    public async Task MarkRoomRead(string roomId) {
        await _UniFFIAsync.UniffiRustCallAsync<ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_mark_room_read(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(roomId)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void(
                    future
                ),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// A plain ulong result through the u64 exports, lifted by FfiConverterUInt64. The same u64
    /// exports also carry object handles in ObserveRooms and OpenFeed; only the lift delegate tells
    /// the two apart.
    /// </summary>
    public async Task<ulong> MaxUploadSize() {
        
        return await _UniFFIAsync.UniffiRustCallAsync<ulong, ulong, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_max_upload_size(
                    thisPtr
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_u64(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_u64(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_u64(
                    future
                ),
            (result) => 
                FfiConverterUInt64.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// An optional ulong is carried in a RustBuffer and lifted by FfiConverterOptionalUInt64 rather
    /// than through the u64 exports, because a bare ulong result has no way to represent null.
    /// </summary>
    public async Task<ulong?> MessageLifetime(string roomId) {
        
        return await _UniFFIAsync.UniffiRustCallAsync<ulong?, RustBuffer, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_message_lifetime(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(roomId)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_rust_buffer(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_rust_buffer(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_rust_buffer(
                    future
                ),
            (result) => 
                FfiConverterOptionalUInt64.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// Two strings are lowered in the order roomId, eventId. The result is an optional
    /// NotificationInfo, so a null Task result is a normal outcome here and not an error.
    /// </summary>
    public async Task<NotificationInfo?> Notification(string roomId, string eventId) {
        
        return await _UniFFIAsync.UniffiRustCallAsync<NotificationInfo?, RustBuffer, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_notification(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(roomId),
                    FfiConverterString.INSTANCE.Lower(eventId)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_rust_buffer(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_rust_buffer(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_rust_buffer(
                    future
                ),
            (result) => 
                FfiConverterOptionalTypeNotificationInfo.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// Synchronous registration. The listener is lowered for native use and a TaskHandle is lifted
    /// from the result. Errors throw ZenlerioException immediately.
    /// </summary>
    public TaskHandle ObserveEncryption(EncryptionListener listener) {
        // The listener is lowered inside the lambda, after the counter check. The returned
        // TaskHandle is a separate object lifted from the native result by
        // FfiConverterTypeTaskHandle.
        return CallWithPointer(thisPtr =>
            FfiConverterTypeTaskHandle.INSTANCE.Lift(_UniffiHelpers.RustCallWithError(
        FfiConverterTypeZenlerioError.INSTANCE,
        (ref UniffiRustCallStatus _status) =>
        _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_observe_encryption(
                thisPtr, FfiConverterTypeEncryptionListener.INSTANCE.Lower(listener), ref _status)
        )));
    }
    
    /// <summary>
    /// A synchronous registration like ObserveEncryption, but it lowers roomId before the listener,
    /// in the order the export expects.
    /// </summary>
    public TaskHandle ObserveIdentityChanges(string roomId, IdentityChangeListener listener) {
        return CallWithPointer(thisPtr =>
            FfiConverterTypeTaskHandle.INSTANCE.Lift(_UniffiHelpers.RustCallWithError(
        FfiConverterTypeZenlerioError.INSTANCE,
        (ref UniffiRustCallStatus _status) =>
        _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_observe_identity_changes(
                thisPtr, FfiConverterString.INSTANCE.Lower(roomId), FfiConverterTypeIdentityChangeListener.INSTANCE.Lower(listener), ref _status)
        )));
    }
    
    /// <summary>
    /// Same synchronous registration layout as ObserveEncryption, with the listener lowered by
    /// FfiConverterTypeLiveLocationListener.
    /// </summary>
    public TaskHandle ObserveLiveLocations(LiveLocationListener listener) {
        return CallWithPointer(thisPtr =>
            FfiConverterTypeTaskHandle.INSTANCE.Lift(_UniffiHelpers.RustCallWithError(
        FfiConverterTypeZenlerioError.INSTANCE,
        (ref UniffiRustCallStatus _status) =>
        _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_observe_live_locations(
                thisPtr, FfiConverterTypeLiveLocationListener.INSTANCE.Lower(listener), ref _status)
        )));
    }
    
    /// <summary>
    /// Same synchronous registration layout, with the listener lowered by
    /// FfiConverterTypeOwnStatusListener and the TaskHandle lifted from the call's result.
    /// </summary>
    public TaskHandle ObserveOwnStatus(OwnStatusListener listener) {
        return CallWithPointer(thisPtr =>
            FfiConverterTypeTaskHandle.INSTANCE.Lift(_UniffiHelpers.RustCallWithError(
        FfiConverterTypeZenlerioError.INSTANCE,
        (ref UniffiRustCallStatus _status) =>
        _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_observe_own_status(
                thisPtr, FfiConverterTypeOwnStatusListener.INSTANCE.Lower(listener), ref _status)
        )));
    }
    
    /// <summary>
    /// Unlike the synchronous observers, this one returns Task&lt;TaskHandle&gt;. The handle
    /// arrives as a ulong through the u64 exports and is lifted by FfiConverterTypeTaskHandle only
    /// after the future completes.
    /// </summary>
    public async Task<TaskHandle> ObserveRooms(RoomListListener listener) {
        
        // The listener is lowered when the future is started, not when it completes, so it is
        // handed to native code before this method first awaits.
        return await _UniFFIAsync.UniffiRustCallAsync<TaskHandle, ulong, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_observe_rooms(
                    thisPtr,
                    FfiConverterTypeRoomListListener.INSTANCE.Lower(listener)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_u64(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_u64(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_u64(
                    future
                ),
            (result) => 
                FfiConverterTypeTaskHandle.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// Same asynchronous registration layout as ObserveRooms, with a SyncStatusListener lowered by
    /// its own converter.
    /// </summary>
    public async Task<TaskHandle> ObserveSyncStatus(SyncStatusListener listener) {
        
        return await _UniFFIAsync.UniffiRustCallAsync<TaskHandle, ulong, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_observe_sync_status(
                    thisPtr,
                    FfiConverterTypeSyncStatusListener.INSTANCE.Lower(listener)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_u64(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_u64(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_u64(
                    future
                ),
            (result) => 
                FfiConverterTypeTaskHandle.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// Synchronous registration whose errors are raised by RustCallWithError through
    /// FfiConverterTypeZenlerioError at the point of the call, rather than stored in a Task.
    /// </summary>
    public TaskHandle ObserveTyping(TypingListener listener) {
        return CallWithPointer(thisPtr =>
            FfiConverterTypeTaskHandle.INSTANCE.Lift(_UniffiHelpers.RustCallWithError(
        FfiConverterTypeZenlerioError.INSTANCE,
        (ref UniffiRustCallStatus _status) =>
        _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_observe_typing(
                thisPtr, FfiConverterTypeTypingListener.INSTANCE.Lower(listener), ref _status)
        )));
    }
    
    /// <summary>
    /// Same synchronous layout as ObserveTyping, with the listener lowered by
    /// FfiConverterTypeVerificationRequestListener.
    /// </summary>
    public TaskHandle ObserveVerificationRequests(VerificationRequestListener listener) {
        return CallWithPointer(thisPtr =>
            FfiConverterTypeTaskHandle.INSTANCE.Lift(_UniffiHelpers.RustCallWithError(
        FfiConverterTypeZenlerioError.INSTANCE,
        (ref UniffiRustCallStatus _status) =>
        _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_observe_verification_requests(
                thisPtr, FfiConverterTypeVerificationRequestListener.INSTANCE.Lower(listener), ref _status)
        )));
    }
    
    /// <summary>
    /// userId goes in as a string and a non-optional string comes out of the rust_buffer future.
    /// </summary>
    public async Task<string> OpenDirectChat(string userId) {
        
        return await _UniFFIAsync.UniffiRustCallAsync<string, RustBuffer, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_open_direct_chat(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(userId)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_rust_buffer(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_rust_buffer(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_rust_buffer(
                    future
                ),
            (result) => 
                FfiConverterString.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// Returns a PostFeed object lifted from a u64 handle, not from a RustBuffer, which is why the
    /// u64 exports are used. The roomIds array is lowered as one sequence buffer.
    /// </summary>
    public async Task<PostFeed> OpenFeed(string[] roomIds) {
        
        return await _UniFFIAsync.UniffiRustCallAsync<PostFeed, ulong, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_open_feed(
                    thisPtr,
                    FfiConverterSequenceString.INSTANCE.Lower(roomIds)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_u64(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_u64(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_u64(
                    future
                ),
            (result) => 
                FfiConverterTypePostFeed.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// A sequence of OwnLiveLocation records lifted from one RustBuffer. No arguments are passed
    /// besides the cloned handle.
    /// </summary>
    public async Task<OwnLiveLocation[]> OwnLiveLocations() {
        
        return await _UniFFIAsync.UniffiRustCallAsync<OwnLiveLocation[], RustBuffer, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_own_live_locations(
                    thisPtr
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_rust_buffer(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_rust_buffer(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_rust_buffer(
                    future
                ),
            (result) => 
                FfiConverterSequenceTypeOwnLiveLocation.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// The result is an optional StatusMessage lifted by FfiConverterOptionalTypeStatusMessage.
    /// SetStatus returns the non-optional form through FfiConverterTypeStatusMessage.
    /// </summary>
    public async Task<StatusMessage?> OwnStatus() {
        
        return await _UniFFIAsync.UniffiRustCallAsync<StatusMessage?, RustBuffer, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_own_status(
                    thisPtr
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_rust_buffer(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_rust_buffer(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_rust_buffer(
                    future
                ),
            (result) => 
                FfiConverterOptionalTypeStatusMessage.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// roomId and eventId are lowered in that order. UnpinMessage takes the same two arguments
    /// through its own export.
    /// </summary>
    public async Task PinMessage(string roomId, string eventId) {
        await _UniFFIAsync.UniffiRustCallAsync<ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_pin_message(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(roomId),
                    FfiConverterString.INSTANCE.Lower(eventId)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void(
                    future
                ),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// Pinned records come back as a sequence lifted by FfiConverterSequenceTypePinned, with roomId
    /// as the only argument.
    /// </summary>
    public async Task<Pinned[]> PinnedMessages(string roomId) {
        
        return await _UniFFIAsync.UniffiRustCallAsync<Pinned[], RustBuffer, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_pinned_messages(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(roomId)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_rust_buffer(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_rust_buffer(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_rust_buffer(
                    future
                ),
            (result) => 
                FfiConverterSequenceTypePinned.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// FfiConverterTypeDevicePreferences lifts the record here, and SavePreferences lowers it with
    /// the same converter, so a value read here can be passed back unchanged.
    /// </summary>
    public async Task<DevicePreferences> Preferences() {
        
        return await _UniFFIAsync.UniffiRustCallAsync<DevicePreferences, RustBuffer, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_preferences(
                    thisPtr
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_rust_buffer(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_rust_buffer(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_rust_buffer(
                    future
                ),
            (result) => 
                FfiConverterTypeDevicePreferences.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// The PresenceInfo record for userId is lifted from the RustBuffer by
    /// FfiConverterTypePresenceInfo.
    /// </summary>
    public async Task<PresenceInfo> Presence(string userId) {
        
        return await _UniFFIAsync.UniffiRustCallAsync<PresenceInfo, RustBuffer, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_presence(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(userId)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_rust_buffer(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_rust_buffer(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_rust_buffer(
                    future
                ),
            (result) => 
                FfiConverterTypePresenceInfo.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// key is lowered as a string, and the result is the same EncryptionInfo record that
    /// EncryptionStatus returns, decoded by the same converter.
    /// </summary>
    public async Task<EncryptionInfo> Recover(string key) {
        
        return await _UniFFIAsync.UniffiRustCallAsync<EncryptionInfo, RustBuffer, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_recover(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(key)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_rust_buffer(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_rust_buffer(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_rust_buffer(
                    future
                ),
            (result) => 
                FfiConverterTypeEncryptionInfo.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// Lowers four strings in the order username, password, inviteCode, deviceName and returns a
    /// string. A mix-up in that order would go unnoticed by the compiler, because every parameter
    /// is a string.
    /// </summary>
    public async Task<string> Register(string username, string password, string inviteCode, string deviceName) {
        
        return await _UniFFIAsync.UniffiRustCallAsync<string, RustBuffer, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_register(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(username),
                    FfiConverterString.INSTANCE.Lower(password),
                    FfiConverterString.INSTANCE.Lower(inviteCode),
                    FfiConverterString.INSTANCE.Lower(deviceName)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_rust_buffer(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_rust_buffer(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_rust_buffer(
                    future
                ),
            (result) => 
                FfiConverterString.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// Three strings are lowered in the order pushKey, deviceName, lang. UnregisterPusher takes
    /// only pushKey.
    /// </summary>
    public async Task RegisterPusher(string pushKey, string deviceName, string lang) {
        await _UniFFIAsync.UniffiRustCallAsync<ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_register_pusher(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(pushKey),
                    FfiConverterString.INSTANCE.Lower(deviceName),
                    FfiConverterString.INSTANCE.Lower(lang)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void(
                    future
                ),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// Takes no arguments and completes with no value. SetAvatar, further down, goes the other way
    /// and returns a string.
    /// </summary>
    public async Task RemoveAvatar() {
        await _UniFFIAsync.UniffiRustCallAsync<ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_remove_avatar(
                    thisPtr
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void(
                    future
                ),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// roomId and userId are lowered in that order, and both parameters are strings. The future
    /// completes with no value.
    /// </summary>
    public async Task RemoveMember(string roomId, string userId) {
        await _UniFFIAsync.UniffiRustCallAsync<ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_remove_member(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(roomId),
                    FfiConverterString.INSTANCE.Lower(userId)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void(
                    future
                ),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// reason is lowered with FfiConverterOptionalString, so passing null is a valid input. The
    /// other two strings use the non-optional converter.
    /// </summary>
    public async Task ReportMessage(string roomId, string eventId, string? reason) {
        await _UniFFIAsync.UniffiRustCallAsync<ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_report_message(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(roomId),
                    FfiConverterString.INSTANCE.Lower(eventId),
                    FfiConverterOptionalString.INSTANCE.Lower(reason)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void(
                    future
                ),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// The Verification result is an object lifted from a u64 handle by
    /// FfiConverterTypeVerification, so it uses the u64 exports even though it is not a number.
    /// </summary>
    public async Task<Verification> RequestSelfVerification() {
        
        return await _UniFFIAsync.UniffiRustCallAsync<Verification, ulong, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_request_self_verification(
                    thisPtr
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_u64(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_u64(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_u64(
                    future
                ),
            (result) => 
                FfiConverterTypeVerification.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// Same u64 handle layout as RequestSelfVerification, with userId lowered as the one argument.
    /// </summary>
    public async Task<Verification> RequestUserVerification(string userId) {
        
        return await _UniFFIAsync.UniffiRustCallAsync<Verification, ulong, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_request_user_verification(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(userId)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_u64(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_u64(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_u64(
                    future
                ),
            (result) => 
                FfiConverterTypeVerification.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// password and passphrase are lowered in the same order as in EnableRecovery, and a
    /// non-optional string is lifted from the rust_buffer future.
    /// </summary>
    public async Task<string> ResetIdentity(string password, string passphrase) {
        
        return await _UniFFIAsync.UniffiRustCallAsync<string, RustBuffer, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_reset_identity(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(password),
                    FfiConverterString.INSTANCE.Lower(passphrase)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_rust_buffer(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_rust_buffer(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_rust_buffer(
                    future
                ),
            (result) => 
                FfiConverterString.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// A RoomTimeline object is lifted from a u64 handle. RoomMedia and Timeline return the same
    /// type through the same converter from their own exports.
    /// </summary>
    public async Task<RoomTimeline> RoomHistory(string roomId) {
        
        return await _UniFFIAsync.UniffiRustCallAsync<RoomTimeline, ulong, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_room_history(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(roomId)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_u64(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_u64(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_u64(
                    future
                ),
            (result) => 
                FfiConverterTypeRoomTimeline.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// In the type argument RoomInfo names the record type even though this method shares that
    /// name. FfiConverterTypeRoomInfo decodes the result from the RustBuffer.
    /// </summary>
    public async Task<RoomInfo> RoomInfo(string roomId) {
        
        return await _UniFFIAsync.UniffiRustCallAsync<RoomInfo, RustBuffer, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_room_info(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(roomId)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_rust_buffer(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_rust_buffer(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_rust_buffer(
                    future
                ),
            (result) => 
                FfiConverterTypeRoomInfo.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// Same u64 handle layout as RoomHistory, returning a RoomTimeline through a different native
    /// export.
    /// </summary>
    public async Task<RoomTimeline> RoomMedia(string roomId) {
        
        return await _UniFFIAsync.UniffiRustCallAsync<RoomTimeline, ulong, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_room_media(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(roomId)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_u64(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_u64(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_u64(
                    future
                ),
            (result) => 
                FfiConverterTypeRoomTimeline.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// The DevicePreferences record is lowered into a buffer by the same converter that Preferences
    /// uses to lift it. The future completes with no value.
    /// </summary>
    public async Task SavePreferences(DevicePreferences preferences) {
        await _UniFFIAsync.UniffiRustCallAsync<ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_save_preferences(
                    thisPtr,
                    FfiConverterTypeDevicePreferences.INSTANCE.Lower(preferences)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void(
                    future
                ),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// since is lowered with FfiConverterOptionalString, so null is allowed. The ChannelResults
    /// record is decoded by FfiConverterTypeChannelResults.
    /// </summary>
    public async Task<ChannelResults> SearchChannels(string query, string? since) {
        
        return await _UniFFIAsync.UniffiRustCallAsync<ChannelResults, RustBuffer, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_search_channels(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(query),
                    FfiConverterOptionalString.INSTANCE.Lower(since)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_rust_buffer(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_rust_buffer(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_rust_buffer(
                    future
                ),
            (result) => 
                FfiConverterTypeChannelResults.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// Lowers query as a string, roomId through the optional converter so that null is allowed, and
    /// limit as a uint. The result is a sequence of MessageSearchHit records.
    /// </summary>
    public async Task<MessageSearchHit[]> SearchMessages(string query, string? roomId, uint limit) {
        
        return await _UniFFIAsync.UniffiRustCallAsync<MessageSearchHit[], RustBuffer, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_search_messages(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(query),
                    FfiConverterOptionalString.INSTANCE.Lower(roomId),
                    FfiConverterUInt32.INSTANCE.Lower(limit)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_rust_buffer(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_rust_buffer(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_rust_buffer(
                    future
                ),
            (result) => 
                FfiConverterSequenceTypeMessageSearchHit.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// term is lowered as a string, and an array of Contact records is lifted from the result
    /// buffer.
    /// </summary>
    public async Task<Contact[]> SearchPeople(string term) {
        
        return await _UniFFIAsync.UniffiRustCallAsync<Contact[], RustBuffer, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_search_people(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(term)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_rust_buffer(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_rust_buffer(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_rust_buffer(
                    future
                ),
            (result) => 
                FfiConverterSequenceTypeContact.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// GeoLocation and LocationArea are lowered by their own converters after roomId. The future
    /// completes with no value.
    /// </summary>
    public async Task SendLiveLocation(string roomId, GeoLocation location, LocationArea area) {
        await _UniFFIAsync.UniffiRustCallAsync<ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_send_live_location(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(roomId),
                    FfiConverterTypeGeoLocation.INSTANCE.Lower(location),
                    FfiConverterTypeLocationArea.INSTANCE.Lower(area)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void(
                    future
                ),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// roomId and text are lowered in that order, and both are strings. The export receives them by
    /// position.
    /// </summary>
    public async Task SendTextToRoom(string roomId, string text) {
        await _UniFFIAsync.UniffiRustCallAsync<ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_send_text_to_room(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(roomId),
                    FfiConverterString.INSTANCE.Lower(text)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void(
                    future
                ),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// A string and a bool are lowered, with typing going through FfiConverterBoolean. The future
    /// completes with no value.
    /// </summary>
    public async Task SendTyping(string roomId, bool typing) {
        await _UniFFIAsync.UniffiRustCallAsync<ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_send_typing(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(roomId),
                    FfiConverterBoolean.INSTANCE.Lower(typing)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void(
                    future
                ),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// The byte[] is lowered by FfiConverterByteArray. A non-optional string is lifted from the
    /// rust_buffer future, while SetRoomAvatar takes bytes and returns nothing.
    /// </summary>
    public async Task<string> SetAvatar(byte[] bytes) {
        
        return await _UniFFIAsync.UniffiRustCallAsync<string, RustBuffer, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_set_avatar(
                    thisPtr,
                    FfiConverterByteArray.INSTANCE.Lower(bytes)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_rust_buffer(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_rust_buffer(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_rust_buffer(
                    future
                ),
            (result) => 
                FfiConverterString.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// name goes in as a string and a non-optional string comes back through the rust_buffer
    /// exports.
    /// </summary>
    public async Task<string> SetDisplayName(string name) {
        
        return await _UniFFIAsync.UniffiRustCallAsync<string, RustBuffer, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_set_display_name(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(name)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_rust_buffer(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_rust_buffer(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_rust_buffer(
                    future
                ),
            (result) => 
                FfiConverterString.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// A string followed by a bool, with the same layout as SetFeedRoom and SetMuted; only the
    /// native export differs.
    /// </summary>
    public async Task SetFavourite(string roomId, bool favourite) {
        await _UniFFIAsync.UniffiRustCallAsync<ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_set_favourite(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(roomId),
                    FfiConverterBoolean.INSTANCE.Lower(favourite)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void(
                    future
                ),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// A string followed by a bool and a void future, with the same layout as SetFavourite.
    /// </summary>
    public async Task SetFeedRoom(string roomId, bool enabled) {
        await _UniFFIAsync.UniffiRustCallAsync<ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_set_feed_room(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(roomId),
                    FfiConverterBoolean.INSTANCE.Lower(enabled)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void(
                    future
                ),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// seconds is lowered by FfiConverterOptionalUInt64, so passing null sends an absent value
    /// instead of a number. MessageLifetime reads the value back through the matching lift
    /// converter.
    /// </summary>
    public async Task SetMessageLifetime(string roomId, ulong? seconds) {
        await _UniFFIAsync.UniffiRustCallAsync<ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_set_message_lifetime(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(roomId),
                    FfiConverterOptionalUInt64.INSTANCE.Lower(seconds)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void(
                    future
                ),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// Same string and bool layout as SetFavourite, through its own native export.
    /// </summary>
    public async Task SetMuted(string roomId, bool muted) {
        await _UniFFIAsync.UniffiRustCallAsync<ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_set_muted(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(roomId),
                    FfiConverterBoolean.INSTANCE.Lower(muted)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void(
                    future
                ),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// roomId is lowered first and then the byte[]. Unlike SetAvatar this future is void, so no
    /// lift delegate is passed.
    /// </summary>
    public async Task SetRoomAvatar(string roomId, byte[] bytes) {
        await _UniFFIAsync.UniffiRustCallAsync<ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_set_room_avatar(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(roomId),
                    FfiConverterByteArray.INSTANCE.Lower(bytes)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void(
                    future
                ),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// roomId and name are lowered in that order. SetRoomTopic has the same layout with topic in
    /// place of name.
    /// </summary>
    public async Task SetRoomName(string roomId, string name) {
        await _UniFFIAsync.UniffiRustCallAsync<ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_set_room_name(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(roomId),
                    FfiConverterString.INSTANCE.Lower(name)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void(
                    future
                ),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// roomId and topic are lowered in that order, and the future completes with no value.
    /// </summary>
    public async Task SetRoomTopic(string roomId, string topic) {
        await _UniFFIAsync.UniffiRustCallAsync<ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_set_room_topic(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(roomId),
                    FfiConverterString.INSTANCE.Lower(topic)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void(
                    future
                ),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// untilMs is lowered by FfiConverterOptionalUInt64, so null is allowed. The result is a
    /// non-optional StatusMessage, where OwnStatus returns the optional form.
    /// </summary>
    public async Task<StatusMessage> SetStatus(string text, ulong? untilMs) {
        
        return await _UniFFIAsync.UniffiRustCallAsync<StatusMessage, RustBuffer, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_set_status(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(text),
                    FfiConverterOptionalUInt64.INSTANCE.Lower(untilMs)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_rust_buffer(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_rust_buffer(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_rust_buffer(
                    future
                ),
            (result) => 
                FfiConverterTypeStatusMessage.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// deviceId and password are lowered in that order. Both are strings, so swapping them would
    /// still compile.
    /// </summary>
    public async Task SignOutDevice(string deviceId, string password) {
        await _UniFFIAsync.UniffiRustCallAsync<ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_sign_out_device(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(deviceId),
                    FfiConverterString.INSTANCE.Lower(password)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void(
                    future
                ),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// Channel records are lifted by FfiConverterSequenceTypeChannel, the same converter that
    /// JoinedSpaces uses, with spaceId as the argument.
    /// </summary>
    public async Task<Channel[]> SpaceChildren(string spaceId) {
        
        return await _UniFFIAsync.UniffiRustCallAsync<Channel[], RustBuffer, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_space_children(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(spaceId)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_rust_buffer(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_rust_buffer(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_rust_buffer(
                    future
                ),
            (result) => 
                FfiConverterSequenceTypeChannel.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// LiveLength is lowered by FfiConverterTypeLiveLength after roomId. StopLiveLocation takes
    /// only roomId.
    /// </summary>
    public async Task StartLiveLocation(string roomId, LiveLength length) {
        await _UniFFIAsync.UniffiRustCallAsync<ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_start_live_location(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(roomId),
                    FfiConverterTypeLiveLength.INSTANCE.Lower(length)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void(
                    future
                ),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// Takes no arguments and completes with no value, using ZenlerioException through
    /// FfiConverterTypeZenlerioError, unlike StopSync.
    /// </summary>
    public async Task StartSync() {
        await _UniFFIAsync.UniffiRustCallAsync<ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_start_sync(
                    thisPtr
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void(
                    future
                ),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// Void future over roomId, the counterpart of StartLiveLocation with no length argument.
    /// </summary>
    public async Task StopLiveLocation(string roomId) {
        await _UniFFIAsync.UniffiRustCallAsync<ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_stop_live_location(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(roomId)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void(
                    future
                ),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// Uses NullCallStatusErrorHandler with UniffiException rather than the ZenlerioError converter.
    /// Failures therefore do not arrive as ZenlerioException.
    /// </summary>
    public async Task StopSync() {
        // The poll, complete and free delegates are the same void exports that StartSync uses.
        // Only the exception type argument and the final handler differ, so matching StartSync's
        // error handling would mean changing both of those together.
        await _UniFFIAsync.UniffiRustCallAsync<UniffiException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_stop_sync(
                    thisPtr
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void(
                    future
                ),
            NullCallStatusErrorHandler.INSTANCE);
    }
    
    /// <summary>
    /// Same u64 handle layout as RoomHistory and RoomMedia, returning a RoomTimeline from the
    /// timeline export.
    /// </summary>
    public async Task<RoomTimeline> Timeline(string roomId) {
        
        return await _UniFFIAsync.UniffiRustCallAsync<RoomTimeline, ulong, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_timeline(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(roomId)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_u64(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_u64(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_u64(
                    future
                ),
            (result) => 
                FfiConverterTypeRoomTimeline.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// Void future over userId, mirroring BlockUser through a different native export.
    /// </summary>
    public async Task UnblockUser(string userId) {
        await _UniFFIAsync.UniffiRustCallAsync<ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_unblock_user(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(userId)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void(
                    future
                ),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// roomId and eventId are lowered in the same order as in PinMessage, and the future completes
    /// with no value.
    /// </summary>
    public async Task UnpinMessage(string roomId, string eventId) {
        await _UniFFIAsync.UniffiRustCallAsync<ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_unpin_message(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(roomId),
                    FfiConverterString.INSTANCE.Lower(eventId)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void(
                    future
                ),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// Takes only pushKey, one of the three strings that RegisterPusher lowers.
    /// </summary>
    public async Task UnregisterPusher(string pushKey) {
        await _UniFFIAsync.UniffiRustCallAsync<ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_unregister_pusher(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(pushKey)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void(
                    future
                ),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// Uses UniffiException and NullCallStatusErrorHandler, like StopSync, rather than the
    /// ZenlerioError converter. The optional string result makes null a normal outcome, separate
    /// from any failure.
    /// </summary>
    public async Task<string?> UserDisplayName(string userId) {
        
        return await _UniFFIAsync.UniffiRustCallAsync<string?, RustBuffer, UniffiException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_user_display_name(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(userId)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_rust_buffer(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_rust_buffer(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_rust_buffer(
                    future
                ),
            (result) => 
                FfiConverterOptionalString.INSTANCE.Lift(result),
            NullCallStatusErrorHandler.INSTANCE);
    }
    
    /// <summary>
    /// Synchronous plain RustCall with an optional string lift. Both run inside the CallWithPointer
    /// lambda, so the counter is held until the string? value exists.
    /// </summary>
    public string? UserId() {
        return CallWithPointer(thisPtr =>
            FfiConverterOptionalString.INSTANCE.Lift(_UniffiHelpers.RustCall(
        (ref UniffiRustCallStatus _status) =>
        _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_user_id(
                thisPtr, ref _status)
        )));
    }
    
    /// <summary>
    /// In the type argument UserTrust names the record type, not this method.
    /// FfiConverterTypeUserTrust decodes it from the RustBuffer for userId.
    /// </summary>
    public async Task<UserTrust> UserTrust(string userId) {
        
        return await _UniFFIAsync.UniffiRustCallAsync<UserTrust, RustBuffer, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_user_trust(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(userId)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_rust_buffer(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_rust_buffer(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_rust_buffer(
                    future
                ),
            (result) => 
                FfiConverterTypeUserTrust.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// In the type argument AppLock names the record type despite the method of the same name. The
    /// record is decoded by FfiConverterTypeAppLock with no arguments passed.
    /// </summary>
    public async Task<AppLock> AppLock() {
        
        return await _UniFFIAsync.UniffiRustCallAsync<AppLock, RustBuffer, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_app_lock(
                    thisPtr
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_rust_buffer(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_rust_buffer(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_rust_buffer(
                    future
                ),
            (result) => 
                FfiConverterTypeAppLock.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// pin is lowered as a string, and an UnlockOutcome record comes back. That is the same type
    /// and converter UnlockApp uses, so an outcome returned here is read through the same lift.
    /// </summary>
    public async Task<UnlockOutcome> DisableAppLock(string pin) {
        
        return await _UniFFIAsync.UniffiRustCallAsync<UnlockOutcome, RustBuffer, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_disable_app_lock(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(pin)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_rust_buffer(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_rust_buffer(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_rust_buffer(
                    future
                ),
            (result) => 
                FfiConverterTypeUnlockOutcome.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// Lowers pin, then biometrics as a bool, then timeoutSeconds as a uint. UpdateAppLock takes
    /// the last two in the same order without a pin.
    /// </summary>
    public async Task EnableAppLock(string pin, bool biometrics, uint timeoutSeconds) {
        await _UniFFIAsync.UniffiRustCallAsync<ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_enable_app_lock(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(pin),
                    FfiConverterBoolean.INSTANCE.Lower(biometrics),
                    FfiConverterUInt32.INSTANCE.Lower(timeoutSeconds)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void(
                    future
                ),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// A single bool is lowered through FfiConverterBoolean, and the future completes with no
    /// value.
    /// </summary>
    public async Task SetAppLockWipe(bool wipe) {
        await _UniFFIAsync.UniffiRustCallAsync<ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_set_app_lock_wipe(
                    thisPtr,
                    FfiConverterBoolean.INSTANCE.Lower(wipe)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void(
                    future
                ),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// pin goes in as a string, and an UnlockOutcome record is lifted by
    /// FfiConverterTypeUnlockOutcome from the rust_buffer future.
    /// </summary>
    public async Task<UnlockOutcome> UnlockApp(string pin) {
        
        return await _UniFFIAsync.UniffiRustCallAsync<UnlockOutcome, RustBuffer, ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_unlock_app(
                    thisPtr,
                    FfiConverterString.INSTANCE.Lower(pin)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_rust_buffer(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_rust_buffer(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_rust_buffer(
                    future
                ),
            (result) => 
                FfiConverterTypeUnlockOutcome.INSTANCE.Lift(result),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// Takes no arguments and completes with no value. Failures arrive as ZenlerioException, as
    /// they do for UnlockApp.
    /// </summary>
    public async Task UnlockAppWithBiometrics() {
        await _UniFFIAsync.UniffiRustCallAsync<ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_unlock_app_with_biometrics(
                    thisPtr
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void(
                    future
                ),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
    
    /// <summary>
    /// biometrics and timeoutSeconds are lowered in the same order and through the same converters
    /// as the last two arguments of EnableAppLock.
    /// </summary>
    public async Task UpdateAppLock(bool biometrics, uint timeoutSeconds) {
        await _UniFFIAsync.UniffiRustCallAsync<ZenlerioException>(
            CallWithPointer(thisPtr =>
                _UniFFILib.uniffi_zenlerio_ffi_fn_method_pockyclient_update_app_lock(
                    thisPtr,
                    FfiConverterBoolean.INSTANCE.Lower(biometrics),
                    FfiConverterUInt32.INSTANCE.Lower(timeoutSeconds)
                )),
            (future, callback, continuation) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(
                    future,
                    callback,
                    continuation
                ),
            (future, ref status) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(
                    future,
                    ref status
                ),            (future) =>
                _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void(
                    future
                ),
            FfiConverterTypeZenlerioError.INSTANCE);
    }
}
