/*
 * Turns C# listener objects into 64-bit handles the core can hold, and turns the core's calls on
 * those handles back into interface calls. Lowering a listener stores it in its converter's handle
 * map. Register builds a vtable whose method lifts the handle from that same map, lifts the
 * lowered arguments and calls the listener inside Guard, so an exception is reported in the call
 * status instead of leaving the callback. The vtable's free and clone entries remove and duplicate
 * map entries. Each listener type's Register hands its vtable to the core through the matching
 * init function.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace uniffi.zenlerio_ffi;

// Listener interfaces the core calls back into, their converters (a listener crosses as a handle
// into a map), and the vtables registered with the core by _UniFFILib's static constructor.

internal enum SyncStatus
{
    /// <summary>
    /// Values start at 1 and the rest count up from there: Running is 2, Offline 3, Error 4,
    /// Terminated 5.
    /// </summary>
    Idle = 1,
    Running,
    Offline,
    Error,
    Terminated,
}

internal enum UserTrust
{
    /// <summary>
    /// Numbered from 1 like SyncStatus: Unverified is 2, Verified 3, VerificationBroken 4.
    /// </summary>
    NoIdentity = 1,
    Unverified,
    Verified,
    VerificationBroken,
}

internal interface IZenlerioClient { }
internal interface IRoomTimeline { }
internal interface IPostFeed { }
internal interface IVerification { }
internal interface ITaskHandle
{
    void Cancel();
    bool IsFinished();
}

/// <summary>
/// Each listener declares exactly one method, matching the single method0 slot of the vtable
/// registered for it.
/// </summary>
internal interface DownloadListener { void OnProgress(ulong downloaded, ulong? total); }
internal interface EncryptionListener { void OnUpdate(EncryptionInfo info); }
internal interface FeedListener { void OnPosts(FeedItem[] posts); }
internal interface IdentityChangeListener { void OnUpdate(IdentityChange[] changes); }
internal interface LiveLocationListener { void OnUpdate(LivePerson[] people); }
internal interface OwnStatusListener { void OnUpdate(StatusMessage? status); }
internal interface RoomListListener { void OnUpdate(Room[] rooms); }
internal interface SyncStatusListener { void OnUpdate(SyncStatus status); }
internal interface TimelineListener { void OnChanges(TimelineChange[] changes); }
internal interface TypingListener { void OnUpdate(string roomId, Typist[] typists); }
internal interface VerificationListener { void OnStep(VerificationStep step); }
internal interface VerificationRequestListener { void OnRequest(Verification verification); }

/// <summary>A listener crosses as a handle; the core frees each handle it was given once.</summary>
internal class FfiConverterCallbackInterface<T> : FfiConverter<T, ulong> where T : class
{
    /// <summary>
    /// One map per listener type: Lower, Lift and the vtable's free and clone all use the map of
    /// the same INSTANCE, so a handle only means something to the converter that issued it.
    /// </summary>
    public readonly ConcurrentHandleMap<T> handleMap = new();
    /// <summary>
    /// Every lowering inserts a new entry, even for an object lowered before, so one listener can
    /// sit under several handles; only the core's free call removes one.
    /// </summary>
    public override ulong Lower(T value) => handleMap.Insert(value);
    /// <summary>
    /// Lifting leaves the entry in place, so the core can call the same handle repeatedly; an
    /// unknown or freed handle makes Get throw.
    /// </summary>
    public override T Lift(ulong value) => handleMap.Get(value);
    /// <summary>
    /// Inside a stream the handle is an 8-byte big-endian number, which is why AllocationSize is
    /// fixed at 8.
    /// </summary>
    public override T Read(BigEndianStream stream) => Lift(stream.ReadULong());
    public override int AllocationSize(T value) => 8;
    public override void Write(T value, BigEndianStream stream) => stream.WriteULong(Lower(value));
}

/// <summary>
/// Each subclass only adds a shared INSTANCE; the Register methods below use these same instances,
/// so handles lowered through them resolve in callbacks.
/// </summary>
internal class FfiConverterTypeDownloadListener : FfiConverterCallbackInterface<DownloadListener>
{ public static FfiConverterTypeDownloadListener INSTANCE = new(); }
internal class FfiConverterTypeEncryptionListener : FfiConverterCallbackInterface<EncryptionListener>
{ public static FfiConverterTypeEncryptionListener INSTANCE = new(); }
internal class FfiConverterTypeFeedListener : FfiConverterCallbackInterface<FeedListener>
{ public static FfiConverterTypeFeedListener INSTANCE = new(); }
internal class FfiConverterTypeIdentityChangeListener : FfiConverterCallbackInterface<IdentityChangeListener>
{ public static FfiConverterTypeIdentityChangeListener INSTANCE = new(); }
internal class FfiConverterTypeLiveLocationListener : FfiConverterCallbackInterface<LiveLocationListener>
{ public static FfiConverterTypeLiveLocationListener INSTANCE = new(); }
internal class FfiConverterTypeOwnStatusListener : FfiConverterCallbackInterface<OwnStatusListener>
{ public static FfiConverterTypeOwnStatusListener INSTANCE = new(); }
internal class FfiConverterTypeRoomListListener : FfiConverterCallbackInterface<RoomListListener>
{ public static FfiConverterTypeRoomListListener INSTANCE = new(); }
internal class FfiConverterTypeSyncStatusListener : FfiConverterCallbackInterface<SyncStatusListener>
{ public static FfiConverterTypeSyncStatusListener INSTANCE = new(); }
internal class FfiConverterTypeTimelineListener : FfiConverterCallbackInterface<TimelineListener>
{ public static FfiConverterTypeTimelineListener INSTANCE = new(); }
internal class FfiConverterTypeTypingListener : FfiConverterCallbackInterface<TypingListener>
{ public static FfiConverterTypeTypingListener INSTANCE = new(); }
internal class FfiConverterTypeVerificationListener : FfiConverterCallbackInterface<VerificationListener>
{ public static FfiConverterTypeVerificationListener INSTANCE = new(); }
internal class FfiConverterTypeVerificationRequestListener : FfiConverterCallbackInterface<VerificationRequestListener>
{ public static FfiConverterTypeVerificationRequestListener INSTANCE = new(); }

/// <summary>
/// Builds and registers a vtable { free, clone, method }. The method is Cdecl
/// void(handle, lowered arguments..., out_return, ref call status). The vtable and its delegates
/// stay alive for the process, because the core may call back at any time.
/// </summary>
internal static class UniffiCallbacks
{
    /// <summary>
    /// Sequential layout puts free, clone and method0 at consecutive pointer-sized offsets in this
    /// order; reordering the fields would give the core the wrong function for a slot.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    private struct VTable
    {
        public IntPtr uniffiFree;
        public IntPtr uniffiClone;
        public IntPtr method0;
    }

    /// <summary>
    /// Delegate types per argument shape: the handle first, then the lowered arguments, then the
    /// out-return pointer and the call status.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void FreeFn(ulong handle);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate ulong CloneFn(ulong handle);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void BufferMethod(ulong handle, RustBuffer arg, IntPtr outReturn, ref UniffiRustCallStatus status);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void TwoBufferMethod(ulong handle, RustBuffer first, RustBuffer second, IntPtr outReturn, ref UniffiRustCallStatus status);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void U64BufferMethod(ulong handle, ulong first, RustBuffer second, IntPtr outReturn, ref UniffiRustCallStatus status);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void U64Method(ulong handle, ulong arg, IntPtr outReturn, ref UniffiRustCallStatus status);

    /// <summary>
    /// GetFunctionPointerForDelegate does not root its delegate; this list is what keeps free,
    /// clone and method from being collected while the core holds their pointers.
    /// </summary>
    private static readonly List<object> alive = new();

    /// <summary>An exception thrown by a listener goes back to the core as an unexpected error.</summary>
    public static void Guard(ref UniffiRustCallStatus status, Action call)
    {
        try
        {
            call();
        }
        catch (Exception e)
        {
            // The exception's type and stack are dropped; only Message is lowered into error_buf
            // as UTF-8 bytes.
            status.code = UniffiRustCallStatus.UnexpectedError;
            status.error_buf = FfiConverterString.INSTANCE.Lower(e.Message);
        }
    }

    public static void Register<T>(FfiConverterCallbackInterface<T> converter, Delegate method, Action<IntPtr> init)
        where T : class
    {
        // Free drops the entry; removing a handle that is already gone does nothing.
        FreeFn free = handle => converter.handleMap.Remove(handle);
        // Clone gives the same listener a second handle: cloning 5 might return 6, both lift to
        // the same object, and freeing 5 later leaves 6 usable.
        CloneFn clone = handle => converter.handleMap.Insert(converter.handleMap.Get(handle));
        var vtable = new VTable
        {
            uniffiFree = Marshal.GetFunctionPointerForDelegate(free),
            uniffiClone = Marshal.GetFunctionPointerForDelegate(clone),
            method0 = Marshal.GetFunctionPointerForDelegate(method),
        };
        // The vtable is copied into unmanaged memory, so the core gets a pointer the garbage
        // collector cannot move.
        var pointer = Marshal.AllocHGlobal(Marshal.SizeOf<VTable>());
        Marshal.StructureToPtr(vtable, pointer, false);
        lock (alive) alive.AddRange(new object[] { free, clone, method });
        init(pointer);
    }

    /// <summary>The common case: one argument that crosses as a RustBuffer.</summary>
    public static void Register<T, A>(FfiConverterCallbackInterface<T> converter, FfiConverter<A, RustBuffer> argument,
        Action<T, A> call, Action<IntPtr> init) where T : class
    {
        // The handle is lifted to the listener and the buffer by the argument converter, both
        // inside Guard, so a failed lift is reported through status as well. The out-return
        // pointer is ignored because every listener method returns nothing.
        BufferMethod method = (ulong handle, RustBuffer arg, IntPtr _, ref UniffiRustCallStatus status) =>
            Guard(ref status, () => call(converter.Lift(handle), argument.Lift(arg)));
        Register(converter, method, init);
    }
}

internal static class UniffiCallbackInterfaceDownloadListener
{
    public static void Register()
    {
        // Download progress needs its own shape: downloaded arrives as a plain u64, while total is
        // an optional that crosses as a RustBuffer and lifts to null when its tag byte is 0.
        UniffiCallbacks.U64BufferMethod method = (ulong handle, ulong downloaded, RustBuffer total, IntPtr _, ref UniffiRustCallStatus status) =>
            UniffiCallbacks.Guard(ref status, () => FfiConverterTypeDownloadListener.INSTANCE.Lift(handle)
                .OnProgress(downloaded, FfiConverterOptionalUInt64.INSTANCE.Lift(total)));
        UniffiCallbacks.Register(FfiConverterTypeDownloadListener.INSTANCE, method,
            _UniFFILib.uniffi_zenlerio_ffi_fn_init_callback_vtable_downloadlistener);
    }
}

internal static class UniffiCallbackInterfaceEncryptionListener
{
    public static void Register() => UniffiCallbacks.Register(FfiConverterTypeEncryptionListener.INSTANCE,
        FfiConverterTypeEncryptionInfo.INSTANCE, (l, v) => l.OnUpdate(v),
        _UniFFILib.uniffi_zenlerio_ffi_fn_init_callback_vtable_encryptionlistener);
}

internal static class UniffiCallbackInterfaceFeedListener
{
    public static void Register() => UniffiCallbacks.Register(FfiConverterTypeFeedListener.INSTANCE,
        FfiConverterSequenceTypeFeedItem.INSTANCE, (l, v) => l.OnPosts(v),
        _UniFFILib.uniffi_zenlerio_ffi_fn_init_callback_vtable_feedlistener);
}

internal static class UniffiCallbackInterfaceIdentityChangeListener
{
    public static void Register() => UniffiCallbacks.Register(FfiConverterTypeIdentityChangeListener.INSTANCE,
        FfiConverterSequenceTypeIdentityChange.INSTANCE, (l, v) => l.OnUpdate(v),
        _UniFFILib.uniffi_zenlerio_ffi_fn_init_callback_vtable_identitychangelistener);
}

internal static class UniffiCallbackInterfaceLiveLocationListener
{
    public static void Register() => UniffiCallbacks.Register(FfiConverterTypeLiveLocationListener.INSTANCE,
        FfiConverterSequenceTypeLivePerson.INSTANCE, (l, v) => l.OnUpdate(v),
        _UniFFILib.uniffi_zenlerio_ffi_fn_init_callback_vtable_livelocationlistener);
}

internal static class UniffiCallbackInterfaceOwnStatusListener
{
    public static void Register() => UniffiCallbacks.Register(FfiConverterTypeOwnStatusListener.INSTANCE,
        FfiConverterOptionalTypeStatusMessage.INSTANCE, (l, v) => l.OnUpdate(v),
        _UniFFILib.uniffi_zenlerio_ffi_fn_init_callback_vtable_ownstatuslistener);
}

internal static class UniffiCallbackInterfaceRoomListListener
{
    public static void Register() => UniffiCallbacks.Register(FfiConverterTypeRoomListListener.INSTANCE,
        FfiConverterSequenceTypeRoom.INSTANCE, (l, v) => l.OnUpdate(v),
        _UniFFILib.uniffi_zenlerio_ffi_fn_init_callback_vtable_roomlistlistener);
}

internal static class UniffiCallbackInterfaceSyncStatusListener
{
    /// <summary>
    /// SyncStatus crosses in a buffer like the record types, so it takes the same one-argument
    /// path.
    /// </summary>
    public static void Register() => UniffiCallbacks.Register(FfiConverterTypeSyncStatusListener.INSTANCE,
        FfiConverterTypeSyncStatus.INSTANCE, (l, v) => l.OnUpdate(v),
        _UniFFILib.uniffi_zenlerio_ffi_fn_init_callback_vtable_syncstatuslistener);
}

internal static class UniffiCallbackInterfaceTimelineListener
{
    public static void Register() => UniffiCallbacks.Register(FfiConverterTypeTimelineListener.INSTANCE,
        FfiConverterSequenceTypeTimelineChange.INSTANCE, (l, v) => l.OnChanges(v),
        _UniFFILib.uniffi_zenlerio_ffi_fn_init_callback_vtable_timelinelistener);
}

internal static class UniffiCallbackInterfaceTypingListener
{
    public static void Register()
    {
        // Typing updates carry two buffers: the room id, lifted as bare UTF-8 without a length
        // prefix, and the typist sequence.
        UniffiCallbacks.TwoBufferMethod method = (ulong handle, RustBuffer roomId, RustBuffer typists, IntPtr _, ref UniffiRustCallStatus status) =>
            UniffiCallbacks.Guard(ref status, () => FfiConverterTypeTypingListener.INSTANCE.Lift(handle)
                .OnUpdate(FfiConverterString.INSTANCE.Lift(roomId), FfiConverterSequenceTypeTypist.INSTANCE.Lift(typists)));
        UniffiCallbacks.Register(FfiConverterTypeTypingListener.INSTANCE, method,
            _UniFFILib.uniffi_zenlerio_ffi_fn_init_callback_vtable_typinglistener);
    }
}

internal static class UniffiCallbackInterfaceVerificationListener
{
    public static void Register() => UniffiCallbacks.Register(FfiConverterTypeVerificationListener.INSTANCE,
        FfiConverterTypeVerificationStep.INSTANCE, (l, v) => l.OnStep(v),
        _UniFFILib.uniffi_zenlerio_ffi_fn_init_callback_vtable_verificationlistener);
}

internal static class UniffiCallbackInterfaceVerificationRequestListener
{
    public static void Register()
    {
        // The verification arrives as a 64-bit value rather than a buffer, so this listener uses
        // U64Method and lifts it with FfiConverterTypeVerification.
        UniffiCallbacks.U64Method method = (ulong handle, ulong verification, IntPtr _, ref UniffiRustCallStatus status) =>
            UniffiCallbacks.Guard(ref status, () => FfiConverterTypeVerificationRequestListener.INSTANCE.Lift(handle)
                .OnRequest(FfiConverterTypeVerification.INSTANCE.Lift(verification)));
        UniffiCallbacks.Register(FfiConverterTypeVerificationRequestListener.INSTANCE, method,
            _UniFFILib.uniffi_zenlerio_ffi_fn_init_callback_vtable_verificationrequestlistener);
    }
}
