#nullable enable
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using UniffiCommon;

namespace uniffi.zenlerio_ffi;
internal static partial class _UniFFILib
{
    /// <summary>
    /// Static constructor, so it runs once, before the first P/Invoke through this class is used.
    /// Any failure here surfaces as a TypeInitializationException and leaves every native entry
    /// point in the class unusable for the life of the process.
    /// </summary>
    static _UniFFILib()
    {
        // Contract version is checked before anything else because every later call, including the
        // checksum probes, assumes the same FFI calling contract as the loaded library.
        uniffiCheckContractApiVersion();
        // Runs after the contract check and before listeners are registered, so a library built
        // from a different interface definition is rejected before any callback vtable is handed
        // to it.
        uniffiCheckApiChecksums();
        // Callback vtables are registered before any method that takes a listener can run. An
        // observe call made without its vtable would leave the native side with no way to call
        // back into C#.
        UniffiCallbackInterfaceDownloadListener.Register();
        UniffiCallbackInterfaceEncryptionListener.Register();
        UniffiCallbackInterfaceFeedListener.Register();
        UniffiCallbackInterfaceIdentityChangeListener.Register();
        UniffiCallbackInterfaceLiveLocationListener.Register();
        UniffiCallbackInterfaceOwnStatusListener.Register();
        UniffiCallbackInterfaceRoomListListener.Register();
        UniffiCallbackInterfaceSyncStatusListener.Register();
        UniffiCallbackInterfaceTimelineListener.Register();
        UniffiCallbackInterfaceTypingListener.Register();
        UniffiCallbackInterfaceVerificationListener.Register();
        UniffiCallbackInterfaceVerificationRequestListener.Register();
    }

    /// <summary>
    /// Every entry point takes a trailing UniffiRustCallStatus by ref. The native side reports
    /// errors and panics through it, so callers have to check it after each call and not trust the
    /// return value alone.
    /// </summary>
    [LibraryImport("zenlerio_ffi")]
    [UnmanagedCallConv(CallConvs = new[] {typeof(CallConvCdecl)})]
    public static partial ulong uniffi_zenlerio_ffi_fn_clone_pockyclient(
        ulong handle, ref UniffiRustCallStatus _uniffi_out_err);

    [LibraryImport("zenlerio_ffi")]
    [UnmanagedCallConv(CallConvs = new[] {typeof(CallConvCdecl)})]
    public static partial void uniffi_zenlerio_ffi_fn_free_pockyclient(
        ulong handle, ref UniffiRustCallStatus _uniffi_out_err);

    /// <summary>
    /// RustBuffer results are allocated on the native side and have to be read and then freed
    /// through the library's buffer functions, not by managed code.
    /// </summary>
    [LibraryImport("zenlerio_ffi")]
    [UnmanagedCallConv(CallConvs = new[] {typeof(CallConvCdecl)})]
    public static partial RustBuffer uniffi_zenlerio_ffi_fn_method_pockyclient_export_session(
        ulong ptr, ref UniffiRustCallStatus _uniffi_out_err);

    [LibraryImport("zenlerio_ffi")]
    [UnmanagedCallConv(CallConvs = new[] {typeof(CallConvCdecl)})]
    public static partial RustBuffer uniffi_zenlerio_ffi_fn_method_pockyclient_homeserver(
        ulong ptr, ref UniffiRustCallStatus _uniffi_out_err);

    [LibraryImport("zenlerio_ffi")]
    [UnmanagedCallConv(CallConvs = new[] {typeof(CallConvCdecl)})]
    public static partial sbyte uniffi_zenlerio_ffi_fn_method_pockyclient_is_logged_in(
        ulong ptr, ref UniffiRustCallStatus _uniffi_out_err);

    [LibraryImport("zenlerio_ffi")]
    [UnmanagedCallConv(CallConvs = new[] {typeof(CallConvCdecl)})]
    public static partial ulong uniffi_zenlerio_ffi_fn_method_pockyclient_observe_encryption(
        ulong ptr, ulong listener, ref UniffiRustCallStatus _uniffi_out_err);

    [LibraryImport("zenlerio_ffi")]
    [UnmanagedCallConv(CallConvs = new[] {typeof(CallConvCdecl)})]
    public static partial ulong uniffi_zenlerio_ffi_fn_method_pockyclient_observe_identity_changes(
        ulong ptr, RustBuffer roomId, ulong listener, ref UniffiRustCallStatus _uniffi_out_err);

    [LibraryImport("zenlerio_ffi")]
    [UnmanagedCallConv(CallConvs = new[] {typeof(CallConvCdecl)})]
    public static partial ulong uniffi_zenlerio_ffi_fn_method_pockyclient_observe_live_locations(
        ulong ptr, ulong listener, ref UniffiRustCallStatus _uniffi_out_err);

    [LibraryImport("zenlerio_ffi")]
    [UnmanagedCallConv(CallConvs = new[] {typeof(CallConvCdecl)})]
    public static partial ulong uniffi_zenlerio_ffi_fn_method_pockyclient_observe_own_status(
        ulong ptr, ulong listener, ref UniffiRustCallStatus _uniffi_out_err);

    [LibraryImport("zenlerio_ffi")]
    [UnmanagedCallConv(CallConvs = new[] {typeof(CallConvCdecl)})]
    public static partial ulong uniffi_zenlerio_ffi_fn_method_pockyclient_observe_typing(
        ulong ptr, ulong listener, ref UniffiRustCallStatus _uniffi_out_err);

    [LibraryImport("zenlerio_ffi")]
    [UnmanagedCallConv(CallConvs = new[] {typeof(CallConvCdecl)})]
    public static partial ulong uniffi_zenlerio_ffi_fn_method_pockyclient_observe_verification_requests(
        ulong ptr, ulong listener, ref UniffiRustCallStatus _uniffi_out_err);

    [LibraryImport("zenlerio_ffi")]
    [UnmanagedCallConv(CallConvs = new[] {typeof(CallConvCdecl)})]
    public static partial RustBuffer uniffi_zenlerio_ffi_fn_method_pockyclient_user_id(
        ulong ptr, ref UniffiRustCallStatus _uniffi_out_err);

    [LibraryImport("zenlerio_ffi")]
    [UnmanagedCallConv(CallConvs = new[] {typeof(CallConvCdecl)})]
    public static partial ulong uniffi_zenlerio_ffi_fn_clone_postfeed(
        ulong handle, ref UniffiRustCallStatus _uniffi_out_err);

    [LibraryImport("zenlerio_ffi")]
    [UnmanagedCallConv(CallConvs = new[] {typeof(CallConvCdecl)})]
    public static partial void uniffi_zenlerio_ffi_fn_free_postfeed(
        ulong handle, ref UniffiRustCallStatus _uniffi_out_err);

    [LibraryImport("zenlerio_ffi")]
    [UnmanagedCallConv(CallConvs = new[] {typeof(CallConvCdecl)})]
    public static partial sbyte uniffi_zenlerio_ffi_fn_method_postfeed_is_empty(
        ulong ptr, ref UniffiRustCallStatus _uniffi_out_err);

    [LibraryImport("zenlerio_ffi")]
    [UnmanagedCallConv(CallConvs = new[] {typeof(CallConvCdecl)})]
    public static partial ulong uniffi_zenlerio_ffi_fn_method_postfeed_observe(
        ulong ptr, ulong listener, ref UniffiRustCallStatus _uniffi_out_err);

    [LibraryImport("zenlerio_ffi")]
    [UnmanagedCallConv(CallConvs = new[] {typeof(CallConvCdecl)})]
    public static partial ulong uniffi_zenlerio_ffi_fn_clone_taskhandle(
        ulong handle, ref UniffiRustCallStatus _uniffi_out_err);

    [LibraryImport("zenlerio_ffi")]
    [UnmanagedCallConv(CallConvs = new[] {typeof(CallConvCdecl)})]
    public static partial void uniffi_zenlerio_ffi_fn_free_taskhandle(
        ulong handle, ref UniffiRustCallStatus _uniffi_out_err);

    [LibraryImport("zenlerio_ffi")]
    [UnmanagedCallConv(CallConvs = new[] {typeof(CallConvCdecl)})]
    public static partial void uniffi_zenlerio_ffi_fn_method_taskhandle_cancel(
        ulong ptr, ref UniffiRustCallStatus _uniffi_out_err);

    [LibraryImport("zenlerio_ffi")]
    [UnmanagedCallConv(CallConvs = new[] {typeof(CallConvCdecl)})]
    public static partial sbyte uniffi_zenlerio_ffi_fn_method_taskhandle_is_finished(
        ulong ptr, ref UniffiRustCallStatus _uniffi_out_err);

    [LibraryImport("zenlerio_ffi")]
    [UnmanagedCallConv(CallConvs = new[] {typeof(CallConvCdecl)})]
    public static partial ulong uniffi_zenlerio_ffi_fn_clone_roomtimeline(
        ulong handle, ref UniffiRustCallStatus _uniffi_out_err);

    [LibraryImport("zenlerio_ffi")]
    [UnmanagedCallConv(CallConvs = new[] {typeof(CallConvCdecl)})]
    public static partial void uniffi_zenlerio_ffi_fn_free_roomtimeline(
        ulong handle, ref UniffiRustCallStatus _uniffi_out_err);

    [LibraryImport("zenlerio_ffi")]
    [UnmanagedCallConv(CallConvs = new[] {typeof(CallConvCdecl)})]
    public static partial ulong uniffi_zenlerio_ffi_fn_method_roomtimeline_observe(
        ulong ptr, ulong listener, ref UniffiRustCallStatus _uniffi_out_err);

    [LibraryImport("zenlerio_ffi")]
    [UnmanagedCallConv(CallConvs = new[] {typeof(CallConvCdecl)})]
    public static partial ulong uniffi_zenlerio_ffi_fn_clone_verification(
        ulong handle, ref UniffiRustCallStatus _uniffi_out_err);

    [LibraryImport("zenlerio_ffi")]
    [UnmanagedCallConv(CallConvs = new[] {typeof(CallConvCdecl)})]
    public static partial void uniffi_zenlerio_ffi_fn_free_verification(
        ulong handle, ref UniffiRustCallStatus _uniffi_out_err);

    [LibraryImport("zenlerio_ffi")]
    [UnmanagedCallConv(CallConvs = new[] {typeof(CallConvCdecl)})]
    public static partial RustBuffer uniffi_zenlerio_ffi_fn_method_verification_flow_id(
        ulong ptr, ref UniffiRustCallStatus _uniffi_out_err);

    [LibraryImport("zenlerio_ffi")]
    [UnmanagedCallConv(CallConvs = new[] {typeof(CallConvCdecl)})]
    public static partial sbyte uniffi_zenlerio_ffi_fn_method_verification_is_incoming(
        ulong ptr, ref UniffiRustCallStatus _uniffi_out_err);

    [LibraryImport("zenlerio_ffi")]
    [UnmanagedCallConv(CallConvs = new[] {typeof(CallConvCdecl)})]
    public static partial sbyte uniffi_zenlerio_ffi_fn_method_verification_is_self_verification(
        ulong ptr, ref UniffiRustCallStatus _uniffi_out_err);

    [LibraryImport("zenlerio_ffi")]
    [UnmanagedCallConv(CallConvs = new[] {typeof(CallConvCdecl)})]
    public static partial ulong uniffi_zenlerio_ffi_fn_method_verification_observe(
        ulong ptr, ulong listener, ref UniffiRustCallStatus _uniffi_out_err);

    [LibraryImport("zenlerio_ffi")]
    [UnmanagedCallConv(CallConvs = new[] {typeof(CallConvCdecl)})]
    public static partial RustBuffer uniffi_zenlerio_ffi_fn_method_verification_other_user_id(
        ulong ptr, ref UniffiRustCallStatus _uniffi_out_err);

    [LibraryImport("zenlerio_ffi")]
    [UnmanagedCallConv(CallConvs = new[] {typeof(CallConvCdecl)})]
    public static partial RustBuffer uniffi_zenlerio_ffi_fn_func_core_version(
        ref UniffiRustCallStatus _uniffi_out_err);

    [LibraryImport("zenlerio_ffi")]
    [UnmanagedCallConv(CallConvs = new[] {typeof(CallConvCdecl)})]
    public static partial RustBuffer uniffi_zenlerio_ffi_fn_func_default_server(
        ref UniffiRustCallStatus _uniffi_out_err);

    [LibraryImport("zenlerio_ffi")]
    [UnmanagedCallConv(CallConvs = new[] {typeof(CallConvCdecl)})]
    public static partial sbyte uniffi_zenlerio_ffi_fn_func_app_lock_pin_allowed(
        RustBuffer pin, ref UniffiRustCallStatus _uniffi_out_err);

    [LibraryImport("zenlerio_ffi")]
    [UnmanagedCallConv(CallConvs = new[] {typeof(CallConvCdecl)})]
    public static partial uint uniffi_zenlerio_ffi_fn_func_app_lock_pin_length(
        ref UniffiRustCallStatus _uniffi_out_err);

    [LibraryImport("zenlerio_ffi")]
    [UnmanagedCallConv(CallConvs = new[] {typeof(CallConvCdecl)})]
    public static partial uint uniffi_zenlerio_ffi_fn_func_app_lock_wipe_attempts(
        ref UniffiRustCallStatus _uniffi_out_err);

    [LibraryImport("zenlerio_ffi")]
    [UnmanagedCallConv(CallConvs = new[] {typeof(CallConvCdecl)})]
    public static partial RustBuffer uniffi_zenlerio_ffi_fn_func_changelog(
        RustBuffer lang, uint upToVersionCode, ref UniffiRustCallStatus _uniffi_out_err);

    [LibraryImport("zenlerio_ffi")]
    [UnmanagedCallConv(CallConvs = new[] {typeof(CallConvCdecl)})]
    public static partial uint uniffi_zenlerio_ffi_fn_func_min_passphrase_chars(
        ref UniffiRustCallStatus _uniffi_out_err);

    [LibraryImport("zenlerio_ffi")]
    [UnmanagedCallConv(CallConvs = new[] {typeof(CallConvCdecl)})]
    public static partial RustBuffer uniffi_zenlerio_ffi_fn_func_passphrase_strength(
        RustBuffer passphrase, ref UniffiRustCallStatus _uniffi_out_err);

    [LibraryImport("zenlerio_ffi")]
    [UnmanagedCallConv(CallConvs = new[] {typeof(CallConvCdecl)})]
    public static partial uint uniffi_zenlerio_ffi_fn_func_recommended_passphrase_chars(
        ref UniffiRustCallStatus _uniffi_out_err);

    [LibraryImport("zenlerio_ffi")]
    [UnmanagedCallConv(CallConvs = new[] {typeof(CallConvCdecl)})]
    public static partial RustBuffer uniffi_zenlerio_ffi_fn_func_check_link(
        RustBuffer label, RustBuffer url, ref UniffiRustCallStatus _uniffi_out_err);
}
