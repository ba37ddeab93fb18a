/*
 * Declares the native entry points of the zenlerio_ffi library that the managed bindings call
 * through P/Invoke, each bound by exact symbol name with the C calling convention. Asynchronous
 * operations hand back a future handle that moves through the poll, complete and free functions of
 * one result-type family. Synchronous calls instead report failure through a UniffiRustCallStatus
 * passed by reference. Native objects (pockyclient, postfeed, taskhandle, roomtimeline,
 * verification) are held as ulong handles with matching clone and free functions, and listeners
 * reach managed code through vtables installed by the init_callback_vtable functions. The checksum
 * functions and the contract version let the managed side check, before relying on other calls,
 * that the loaded library matches these signatures.
 */
using System;
using System.Runtime.InteropServices;

namespace uniffi.zenlerio_ffi;

internal static partial class _UniFFILib
{
    /// <summary>
    /// Every method in this first group is async on the native side. The returned ulong is a future
    /// handle, not a result. Drive it with the matching ffi_zenlerio_ffi_rust_future_poll_*, read it
    /// with complete_*, and release it with free_*. These externs take no call-status argument
    /// because errors surface only at the complete step.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_accept_invite",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_accept_invite(
        ulong ptr,
        RustBuffer roomId
    );

    /// <summary>
    /// ptr is the pockyclient handle and userId is a RustBuffer carrying the string. Under the
    /// UniFFI convention a RustBuffer passed in is owned by the native call from then on. The
    /// caller must neither free nor reuse it afterwards, or the same allocation would be released
    /// twice.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_acknowledge_identity",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_acknowledge_identity(
        ulong ptr,
        RustBuffer userId
    );

    /// <summary>
    /// Takes only the object handle. ptr must refer to a pockyclient that has not yet been released
    /// through uniffi_zenlerio_ffi_fn_free_pockyclient, since a stale handle has no native object
    /// behind it.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_avatar_url",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_avatar_url(
        ulong ptr
    );

    /// <summary>
    /// userId is passed as an owned RustBuffer. The matching unblock_user entry takes the same
    /// argument shape, so both can share one lowering helper on the managed side.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_block_user",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_block_user(
        ulong ptr,
        RustBuffer userId
    );

    /// <summary>
    /// Takes no arguments beyond the handle. Any list it produces comes back only through the
    /// complete step, as a serialized buffer or a lowered value.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_blocked_users",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_blocked_users(
        ulong ptr
    );

    /// <summary>
    /// roomId is the only input besides the handle. The permission answer is not available when
    /// this call returns, only after the future completes.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_can_moderate_messages",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_can_moderate_messages(
        ulong ptr,
        RustBuffer roomId
    );

    /// <summary>
    /// Has the same shape as can_moderate_messages: a handle and a roomId buffer. Keep the two
    /// argument orders identical when editing either one.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_can_pin_messages",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_can_pin_messages(
        ulong ptr,
        RustBuffer roomId
    );

    /// <summary>
    /// One of three lifetime-related entries. This query takes only roomId, while
    /// set_message_lifetime adds a serialized seconds value and message_lifetime reads the current
    /// setting.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_can_set_message_lifetime",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_can_set_message_lifetime(
        ulong ptr,
        RustBuffer roomId
    );

    /// <summary>
    /// Two string buffers are followed by a boolean lowered to sbyte, where 1 means true and 0
    /// means false. Passing any other byte value breaks that convention. For example, signOutOthers
    /// = 1 requests the true case.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_change_password",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_change_password(
        ulong ptr,
        RustBuffer current,
        RustBuffer newPassword,
        sbyte signOutOthers
    );

    /// <summary>
    /// A single passphrase buffer. Like every RustBuffer argument here, it is moved into native
    /// code, so a managed copy holding the secret is the caller's to clear.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_change_recovery_passphrase",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_change_recovery_passphrase(
        ulong ptr,
        RustBuffer passphrase
    );

    /// <summary>
    /// Takes no payload. The future still has to be polled, completed and freed even though the
    /// operation carries no data back.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_clear_status",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_clear_status(
        ulong ptr
    );

    /// <summary>
    /// name and members are separate buffers. members is a serialized collection rather than a
    /// single string, so it has to be encoded with the sequence serializer the native side expects.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_create_group",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_create_group(
        ulong ptr,
        RustBuffer name,
        RustBuffer members
    );

    /// <summary>
    /// Mirrors accept_invite: a handle plus one roomId buffer.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_decline_invite",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_decline_invite(
        ulong ptr,
        RustBuffer roomId
    );

    /// <summary>
    /// The password buffer is the only argument. As with any async entry here, a rejected password
    /// surfaces as an error status at the complete step, not as a failure of this call.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_delete_account",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_delete_account(
        ulong ptr,
        RustBuffer password
    );

    /// <summary>
    /// Handle only. Any device list comes back through the future's result.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_devices",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_devices(
        ulong ptr
    );

    /// <summary>
    /// Reads the signed-in account's own name and takes only the handle. user_display_name is the
    /// variant that takes a userId.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_display_name",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_display_name(
        ulong ptr
    );

    /// <summary>
    /// password and passphrase are two distinct buffers and their order matters. Swapping them
    /// still type-checks, because both are RustBuffer.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_enable_recovery",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_enable_recovery(
        ulong ptr,
        RustBuffer password,
        RustBuffer passphrase
    );

    /// <summary>
    /// Handle only. observe_encryption is the synchronous, listener-based counterpart for receiving
    /// ongoing updates.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_encryption_status",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_encryption_status(
        ulong ptr
    );

    /// <summary>
    /// nowMs is a plain 64-bit integer supplied by the caller, not a serialized buffer, so the time
    /// value reaches native code without any encoding step.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_expire_status",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_expire_status(
        ulong ptr,
        ulong nowMs
    );

    /// <summary>
    /// Handle only. Pairs with set_feed_room, which changes membership of whatever set this
    /// returns.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_feed_rooms",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_feed_rooms(
        ulong ptr
    );

    /// <summary>
    /// spaceId buffer plus an sbyte flag (1 for true, 0 for false), so one entry covers both
    /// directions of the toggle.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_follow_space",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_follow_space(
        ulong ptr,
        RustBuffer spaceId,
        sbyte enabled
    );

    /// <summary>
    /// Three buffers in order fromRoom, eventId, toRoom. All share the RustBuffer type, so the
    /// compiler will not catch a transposed source and destination.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_forward_message",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_forward_message(
        ulong ptr,
        RustBuffer fromRoom,
        RustBuffer eventId,
        RustBuffer toRoom
    );

    /// <summary>
    /// Takes a roomId buffer, in the same form as accept_invite and decline_invite.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_invite_info",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_invite_info(
        ulong ptr,
        RustBuffer roomId
    );

    /// <summary>
    /// roomId is a single string, while userIds is a serialized sequence; both are moved into
    /// native code.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_invite_people",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_invite_people(
        ulong ptr,
        RustBuffer roomId,
        RustBuffer userIds
    );

    /// <summary>
    /// The sbyte follow flag uses the 0/1 boolean lowering. For example, passing 1 asks for the
    /// true case.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_join_channel",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_join_channel(
        ulong ptr,
        RustBuffer roomId,
        sbyte follow
    );

    /// <summary>
    /// Handle only. space_children takes a spaceId for drilling into one space.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_joined_spaces",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_joined_spaces(
        ulong ptr
    );

    /// <summary>
    /// One roomId buffer, like the other per-room calls.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_leave_room",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_leave_room(
        ulong ptr,
        RustBuffer roomId
    );

    /// <summary>
    /// source is a serialized value, while width and height are plain 32-bit unsigned integers
    /// passed by value. For example, 320 and 240 go across unchanged and need no buffer.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_load_media",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_load_media(
        ulong ptr,
        RustBuffer source,
        uint width,
        uint height
    );

    /// <summary>
    /// Three string buffers in order username, password, deviceName. register takes the same
    /// leading pair plus an invite code.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_login",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_login(
        ulong ptr,
        RustBuffer username,
        RustBuffer password,
        RustBuffer deviceName
    );

    /// <summary>
    /// Handle only. The handle stays valid after logout until it is released through the free
    /// function; completing the future does not release the object.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_logout",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_logout(
        ulong ptr
    );

    /// <summary>
    /// Handle only. The result is read at the complete step like any other future.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_logout_warning",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_logout_warning(
        ulong ptr
    );

    /// <summary>
    /// Client-level read marker keyed by roomId. roomtimeline_mark_as_read is the equivalent that
    /// works on an opened timeline object instead.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_mark_room_read",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_mark_room_read(
        ulong ptr,
        RustBuffer roomId
    );

    /// <summary>
    /// Handle only. The size value is known only after completion.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_max_upload_size",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_max_upload_size(
        ulong ptr
    );

    /// <summary>
    /// Reads the setting for one roomId. The setter counterpart passes seconds as a serialized
    /// buffer.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_message_lifetime",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_message_lifetime(
        ulong ptr,
        RustBuffer roomId
    );

    /// <summary>
    /// Takes a roomId and an eventId, both as owned buffers, in that order.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_notification",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_notification(
        ulong ptr,
        RustBuffer roomId,
        RustBuffer eventId
    );

    /// <summary>
    /// Unlike most observe entries, this one is asynchronous. listener is a handle to a managed
    /// callback object, which native code reaches through the vtable registered by
    /// uniffi_zenlerio_ffi_fn_init_callback_vtable_roomlistlistener; that vtable must therefore be
    /// installed first.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_observe_rooms",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_observe_rooms(
        ulong ptr,
        ulong listener
    );

    /// <summary>
    /// Also asynchronous, with a listener handle. Calls into it go through the syncstatuslistener
    /// vtable, which has to be registered before the native side can invoke it.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_observe_sync_status",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_observe_sync_status(
        ulong ptr,
        ulong listener
    );

    /// <summary>
    /// A single userId buffer.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_open_direct_chat",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_open_direct_chat(
        ulong ptr,
        RustBuffer userId
    );

    /// <summary>
    /// roomIds is a serialized sequence rather than one string.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_open_feed",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_open_feed(
        ulong ptr,
        RustBuffer roomIds
    );

    /// <summary>
    /// Handle only. It lists the account's own live shares, as opposed to observe_live_locations,
    /// which streams updates through a listener.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_own_live_locations",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_own_live_locations(
        ulong ptr
    );

    /// <summary>
    /// Handle only. The observe_own_status entry delivers later changes through a listener.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_own_status",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_own_status(
        ulong ptr
    );

    /// <summary>
    /// roomId and eventId, both buffers. unpin_message takes the identical pair.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_pin_message",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_pin_message(
        ulong ptr,
        RustBuffer roomId,
        RustBuffer eventId
    );

    /// <summary>
    /// One roomId. This read pairs with pin_message and unpin_message.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_pinned_messages",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_pinned_messages(
        ulong ptr,
        RustBuffer roomId
    );

    /// <summary>
    /// Handle only. save_preferences takes back one serialized preferences buffer.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_preferences",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_preferences(
        ulong ptr
    );

    /// <summary>
    /// One userId buffer.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_presence",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_presence(
        ulong ptr,
        RustBuffer userId
    );

    /// <summary>
    /// key is a buffer holding the recovery secret. Ownership moves to native code with the call.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_recover",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_recover(
        ulong ptr,
        RustBuffer key
    );

    /// <summary>
    /// Four string buffers: username, password, inviteCode, deviceName. Their order is fixed by the
    /// native signature and is not checked at compile time.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_register",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_register(
        ulong ptr,
        RustBuffer username,
        RustBuffer password,
        RustBuffer inviteCode,
        RustBuffer deviceName
    );

    /// <summary>
    /// Three buffers: pushKey, deviceName, lang. unregister_pusher needs only pushKey to undo it.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_register_pusher",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_register_pusher(
        ulong ptr,
        RustBuffer pushKey,
        RustBuffer deviceName,
        RustBuffer lang
    );

    /// <summary>
    /// Handle only. set_avatar supplies the replacement bytes.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_remove_avatar",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_remove_avatar(
        ulong ptr
    );

    /// <summary>
    /// roomId then userId, both buffers.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_remove_member",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_remove_member(
        ulong ptr,
        RustBuffer roomId,
        RustBuffer userId
    );

    /// <summary>
    /// Three buffers: roomId, eventId, reason. reason is still a RustBuffer even when its content
    /// is empty.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_report_message",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_report_message(
        ulong ptr,
        RustBuffer roomId,
        RustBuffer eventId,
        RustBuffer reason
    );

    /// <summary>
    /// Handle only. Whatever verification object results is obtained at completion and driven
    /// through the verification_* entries.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_request_self_verification",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_request_self_verification(
        ulong ptr
    );

    /// <summary>
    /// Same as request_self_verification but targeted at one userId buffer.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_request_user_verification",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_request_user_verification(
        ulong ptr,
        RustBuffer userId
    );

    /// <summary>
    /// password and passphrase are separate buffers in the same order as enable_recovery.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_reset_identity",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_reset_identity(
        ulong ptr,
        RustBuffer password,
        RustBuffer passphrase
    );

    /// <summary>
    /// One roomId. This is the client-level history read, separate from timeline, which yields a
    /// roomtimeline handle.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_room_history",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_room_history(
        ulong ptr,
        RustBuffer roomId
    );

    /// <summary>
    /// One roomId buffer.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_room_info",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_room_info(
        ulong ptr,
        RustBuffer roomId
    );

    /// <summary>
    /// One roomId buffer.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_room_media",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_room_media(
        ulong ptr,
        RustBuffer roomId
    );

    /// <summary>
    /// preferences is one serialized record buffer, the counterpart of what the preferences call
    /// returns.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_save_preferences",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_save_preferences(
        ulong ptr,
        RustBuffer preferences
    );

    /// <summary>
    /// query and since are both buffers. since being a buffer rather than a number lets it carry an
    /// absent or opaque paging value.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_search_channels",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_search_channels(
        ulong ptr,
        RustBuffer query,
        RustBuffer since
    );

    /// <summary>
    /// query and roomId are buffers and limit is a plain uint. For example, a limit of 20 passes
    /// straight through as the integer 20.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_search_messages",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_search_messages(
        ulong ptr,
        RustBuffer query,
        RustBuffer roomId,
        uint limit
    );

    /// <summary>
    /// One term buffer.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_search_people",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_search_people(
        ulong ptr,
        RustBuffer term
    );

    /// <summary>
    /// roomId, location and area are three buffers. location and area are serialized records, and
    /// they are the same pair that blur_location and roomtimeline_send_location accept.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_send_live_location",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_send_live_location(
        ulong ptr,
        RustBuffer roomId,
        RustBuffer location,
        RustBuffer area
    );

    /// <summary>
    /// Client-level send keyed by roomId. roomtimeline_send_text does the same through an opened
    /// timeline handle.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_send_text_to_room",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_send_text_to_room(
        ulong ptr,
        RustBuffer roomId,
        RustBuffer text
    );

    /// <summary>
    /// roomId buffer plus a 0/1 sbyte, so starting and stopping the typing notice use one entry
    /// with typing = 1 or 0.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_send_typing",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_send_typing(
        ulong ptr,
        RustBuffer roomId,
        sbyte typing
    );

    /// <summary>
    /// bytes is the raw image data moved into a RustBuffer. Large images mean a native allocation
    /// of the same size before the call.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_set_avatar",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_set_avatar(
        ulong ptr,
        RustBuffer bytes
    );

    /// <summary>
    /// One name buffer.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_set_display_name",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_set_display_name(
        ulong ptr,
        RustBuffer name
    );

    /// <summary>
    /// roomId plus a 0/1 sbyte toggle.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_set_favourite",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_set_favourite(
        ulong ptr,
        RustBuffer roomId,
        sbyte favourite
    );

    /// <summary>
    /// roomId plus an enabled flag, lowered as 0/1.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_set_feed_room",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_set_feed_room(
        ulong ptr,
        RustBuffer roomId,
        sbyte enabled
    );

    /// <summary>
    /// seconds is a RustBuffer, not an integer. It is a serialized value, which lets it represent
    /// more than a bare count, whereas expire_status takes its time as a plain ulong.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_set_message_lifetime",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_set_message_lifetime(
        ulong ptr,
        RustBuffer roomId,
        RustBuffer seconds
    );

    /// <summary>
    /// roomId plus a 0/1 muted flag.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_set_muted",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_set_muted(
        ulong ptr,
        RustBuffer roomId,
        sbyte muted
    );

    /// <summary>
    /// roomId followed by raw image bytes, both as buffers.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_set_room_avatar",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_set_room_avatar(
        ulong ptr,
        RustBuffer roomId,
        RustBuffer bytes
    );

    /// <summary>
    /// roomId then name.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_set_room_name",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_set_room_name(
        ulong ptr,
        RustBuffer roomId,
        RustBuffer name
    );

    /// <summary>
    /// roomId then topic.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_set_room_topic",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_set_room_topic(
        ulong ptr,
        RustBuffer roomId,
        RustBuffer topic
    );

    /// <summary>
    /// text plus untilMs. untilMs is a serialized buffer rather than a plain ulong, so it can carry
    /// a value that a bare integer could not, such as an absent one.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_set_status",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_set_status(
        ulong ptr,
        RustBuffer text,
        RustBuffer untilMs
    );

    /// <summary>
    /// deviceId and password, both buffers.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_sign_out_device",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_sign_out_device(
        ulong ptr,
        RustBuffer deviceId,
        RustBuffer password
    );

    /// <summary>
    /// One spaceId buffer. It pairs with joined_spaces for listing the top level.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_space_children",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_space_children(
        ulong ptr,
        RustBuffer spaceId
    );

    /// <summary>
    /// length is a serialized value in a RustBuffer, not a number of milliseconds.
    /// uniffi_zenlerio_ffi_fn_func_live_length_ms converts the same kind of value into milliseconds.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_start_live_location",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_start_live_location(
        ulong ptr,
        RustBuffer roomId,
        RustBuffer length
    );

    /// <summary>
    /// Handle only. It pairs with stop_sync, and sync progress is reported through the listener
    /// given to observe_sync_status.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_start_sync",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_start_sync(
        ulong ptr
    );

    /// <summary>
    /// One roomId buffer. It ends what start_live_location began for that room.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_stop_live_location",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_stop_live_location(
        ulong ptr,
        RustBuffer roomId
    );

    /// <summary>
    /// Handle only.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_stop_sync",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_stop_sync(
        ulong ptr
    );

    /// <summary>
    /// One roomId. The completed result is the way to obtain a roomtimeline handle, which the
    /// roomtimeline_* entries then take as ptr.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_timeline",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_timeline(
        ulong ptr,
        RustBuffer roomId
    );

    /// <summary>
    /// One userId buffer, the inverse of block_user.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_unblock_user",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_unblock_user(
        ulong ptr,
        RustBuffer userId
    );

    /// <summary>
    /// roomId then eventId, the same pair as pin_message.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_unpin_message",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_unpin_message(
        ulong ptr,
        RustBuffer roomId,
        RustBuffer eventId
    );

    /// <summary>
    /// One pushKey buffer, matching the first argument given to register_pusher.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_unregister_pusher",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_unregister_pusher(
        ulong ptr,
        RustBuffer pushKey
    );

    /// <summary>
    /// Per-user name lookup keyed by a userId buffer.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_user_display_name",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_user_display_name(
        ulong ptr,
        RustBuffer userId
    );

    /// <summary>
    /// One userId buffer.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_user_trust",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_user_trust(
        ulong ptr,
        RustBuffer userId
    );

    /// <summary>
    /// Handle only. It reads the app-lock configuration.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_app_lock",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_app_lock(
        ulong ptr
    );

    /// <summary>
    /// One pin buffer.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_disable_app_lock",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_disable_app_lock(
        ulong ptr,
        RustBuffer pin
    );

    /// <summary>
    /// pin buffer, biometrics as a 0/1 sbyte, and timeoutSeconds as a plain uint. For example, 300
    /// stands for five minutes and needs no encoding.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_enable_app_lock",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_enable_app_lock(
        ulong ptr,
        RustBuffer pin,
        sbyte biometrics,
        uint timeoutSeconds
    );

    /// <summary>
    /// A single 0/1 sbyte. The attempt count it relates to is exposed separately through
    /// uniffi_zenlerio_ffi_fn_func_app_lock_wipe_attempts.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_set_app_lock_wipe",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_set_app_lock_wipe(
        ulong ptr,
        sbyte wipe
    );

    /// <summary>
    /// One pin buffer.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_unlock_app",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_unlock_app(
        ulong ptr,
        RustBuffer pin
    );

    /// <summary>
    /// Handle only. Any biometric check happens outside this call.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_unlock_app_with_biometrics",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_unlock_app_with_biometrics(
        ulong ptr
    );

    /// <summary>
    /// The same biometrics flag and timeoutSeconds as enable_app_lock, but without a pin.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_update_app_lock",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_update_app_lock(
        ulong ptr,
        sbyte biometrics,
        uint timeoutSeconds
    );

    /// <summary>
    /// ptr here is a postfeed handle, not a pockyclient handle. The two handle spaces must not be
    /// mixed, even though both are ulong.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_postfeed_comments",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_postfeed_comments(
        ulong ptr,
        RustBuffer roomId,
        RustBuffer postId
    );

    /// <summary>
    /// postfeed handle, then roomId, itemKey, text. itemKey identifies the item to change.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_postfeed_edit",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_postfeed_edit(
        ulong ptr,
        RustBuffer roomId,
        RustBuffer itemKey,
        RustBuffer text
    );

    /// <summary>
    /// postfeed handle only. The older posts arrive at completion or through the feed listener.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_postfeed_load_older",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_postfeed_load_older(
        ulong ptr
    );

    /// <summary>
    /// roomId then itemKey on a postfeed handle.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_postfeed_redact",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_postfeed_redact(
        ulong ptr,
        RustBuffer roomId,
        RustBuffer itemKey
    );

    /// <summary>
    /// roomId, raw image bytes and caption as buffers, then fullQuality as a 0/1 sbyte.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_postfeed_send_image",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_postfeed_send_image(
        ulong ptr,
        RustBuffer roomId,
        RustBuffer bytes,
        RustBuffer caption,
        sbyte fullQuality
    );

    /// <summary>
    /// roomId then text on a postfeed handle.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_postfeed_send_text",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_postfeed_send_text(
        ulong ptr,
        RustBuffer roomId,
        RustBuffer text
    );

    /// <summary>
    /// roomId, itemKey and key. key is the reaction value, itemKey the target.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_postfeed_toggle_reaction",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_postfeed_toggle_reaction(
        ulong ptr,
        RustBuffer roomId,
        RustBuffer itemKey,
        RustBuffer key
    );

    /// <summary>
    /// ptr is a roomtimeline handle. itemKey selects the pending send to cancel.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_roomtimeline_cancel_send",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_roomtimeline_cancel_send(
        ulong ptr,
        RustBuffer itemKey
    );

    /// <summary>
    /// itemKey then new text. The postfeed version additionally needs roomId, because a timeline is
    /// already bound to one room.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_roomtimeline_edit",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_roomtimeline_edit(
        ulong ptr,
        RustBuffer itemKey,
        RustBuffer text
    );

    /// <summary>
    /// Timeline handle only; no room argument is needed.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_roomtimeline_mark_as_read",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_roomtimeline_mark_as_read(
        ulong ptr
    );

    /// <summary>
    /// Timeline handle only. Each completed call asks for an earlier page.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_roomtimeline_paginate_backwards",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_roomtimeline_paginate_backwards(
        ulong ptr
    );

    /// <summary>
    /// One itemKey buffer.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_roomtimeline_redact",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_roomtimeline_redact(
        ulong ptr,
        RustBuffer itemKey
    );

    /// <summary>
    /// One itemKey buffer, naming the same kind of pending item as cancel_send.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_roomtimeline_retry_send",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_roomtimeline_retry_send(
        ulong ptr,
        RustBuffer itemKey
    );

    /// <summary>
    /// bytes, filename and mime as three buffers.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_roomtimeline_send_file",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_roomtimeline_send_file(
        ulong ptr,
        RustBuffer bytes,
        RustBuffer filename,
        RustBuffer mime
    );

    /// <summary>
    /// bytes and caption buffers, then a 0/1 fullQuality flag. This is the timeline-bound twin of
    /// postfeed_send_image.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_roomtimeline_send_image",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_roomtimeline_send_image(
        ulong ptr,
        RustBuffer bytes,
        RustBuffer caption,
        sbyte fullQuality
    );

    /// <summary>
    /// location and area records, as in send_live_location, without a roomId.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_roomtimeline_send_location",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_roomtimeline_send_location(
        ulong ptr,
        RustBuffer location,
        RustBuffer area
    );

    /// <summary>
    /// text then inReplyTo, both buffers.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_roomtimeline_send_reply",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_roomtimeline_send_reply(
        ulong ptr,
        RustBuffer text,
        RustBuffer inReplyTo
    );

    /// <summary>
    /// One text buffer.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_roomtimeline_send_text",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_roomtimeline_send_text(
        ulong ptr,
        RustBuffer text
    );

    /// <summary>
    /// text plus the userId to mention.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_roomtimeline_send_text_mentioning",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_roomtimeline_send_text_mentioning(
        ulong ptr,
        RustBuffer text,
        RustBuffer userId
    );

    /// <summary>
    /// clip is a serialized buffer rather than raw bytes plus mime, and caption follows.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_roomtimeline_send_video",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_roomtimeline_send_video(
        ulong ptr,
        RustBuffer clip,
        RustBuffer caption
    );

    /// <summary>
    /// bytes and mime are buffers, durationMs is a plain ulong, and levels is a serialized buffer.
    /// For example, a 4.5-second recording passes durationMs = 4500.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_roomtimeline_send_voice",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_roomtimeline_send_voice(
        ulong ptr,
        RustBuffer bytes,
        RustBuffer mime,
        ulong durationMs,
        RustBuffer levels
    );

    /// <summary>
    /// itemKey and reaction key buffers.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_roomtimeline_toggle_reaction",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_roomtimeline_toggle_reaction(
        ulong ptr,
        RustBuffer itemKey,
        RustBuffer key
    );

    /// <summary>
    /// ptr is a verification handle. The four control calls (accept, cancel, confirm, mismatch)
    /// take nothing else.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_verification_accept",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_verification_accept(
        ulong ptr
    );

    /// <summary>
    /// Verification handle only.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_verification_cancel",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_verification_cancel(
        ulong ptr
    );

    /// <summary>
    /// Verification handle only.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_verification_confirm",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_verification_confirm(
        ulong ptr
    );

    /// <summary>
    /// Verification handle only.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_verification_mismatch",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_method_verification_mismatch(
        ulong ptr
    );

    /// <summary>
    /// Installs the table of native-callable function pointers used for encryptionlistener handles.
    /// The memory behind vtable, and every delegate it points to, must stay valid and unmoved for
    /// as long as native code may call through it. A collected delegate would leave a dangling
    /// function pointer.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_init_callback_vtable_encryptionlistener",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void uniffi_zenlerio_ffi_fn_init_callback_vtable_encryptionlistener(
        IntPtr vtable
    );

    /// <summary>
    /// Same requirement for feedlistener. The postfeed_observe listener handles are serviced
    /// through this table.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_init_callback_vtable_feedlistener",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void uniffi_zenlerio_ffi_fn_init_callback_vtable_feedlistener(
        IntPtr vtable
    );

    /// <summary>
    /// vtable for livelocationlistener. It must be installed before any listener handle of this
    /// kind is passed to observe_live_locations.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_init_callback_vtable_livelocationlistener",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void uniffi_zenlerio_ffi_fn_init_callback_vtable_livelocationlistener(
        IntPtr vtable
    );

    /// <summary>
    /// vtable for ownstatuslistener, used by observe_own_status.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_init_callback_vtable_ownstatuslistener",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void uniffi_zenlerio_ffi_fn_init_callback_vtable_ownstatuslistener(
        IntPtr vtable
    );

    /// <summary>
    /// vtable for typinglistener, used by observe_typing.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_init_callback_vtable_typinglistener",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void uniffi_zenlerio_ffi_fn_init_callback_vtable_typinglistener(
        IntPtr vtable
    );

    /// <summary>
    /// vtable for roomlistlistener. observe_rooms relies on it being registered first.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_init_callback_vtable_roomlistlistener",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void uniffi_zenlerio_ffi_fn_init_callback_vtable_roomlistlistener(
        IntPtr vtable
    );

    /// <summary>
    /// vtable for syncstatuslistener, which observe_sync_status calls through.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_init_callback_vtable_syncstatuslistener",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void uniffi_zenlerio_ffi_fn_init_callback_vtable_syncstatuslistener(
        IntPtr vtable
    );

    /// <summary>
    /// vtable for timelinelistener, the listener kind given to roomtimeline_observe.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_init_callback_vtable_timelinelistener",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void uniffi_zenlerio_ffi_fn_init_callback_vtable_timelinelistener(
        IntPtr vtable
    );

    /// <summary>
    /// vtable for identitychangelistener, used by observe_identity_changes.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_init_callback_vtable_identitychangelistener",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void uniffi_zenlerio_ffi_fn_init_callback_vtable_identitychangelistener(
        IntPtr vtable
    );

    /// <summary>
    /// vtable for downloadlistener, whose handles are passed to download_app_update.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_init_callback_vtable_downloadlistener",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void uniffi_zenlerio_ffi_fn_init_callback_vtable_downloadlistener(
        IntPtr vtable
    );

    /// <summary>
    /// vtable for verificationlistener, used by verification_observe.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_init_callback_vtable_verificationlistener",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void uniffi_zenlerio_ffi_fn_init_callback_vtable_verificationlistener(
        IntPtr vtable
    );

    /// <summary>
    /// vtable for verificationrequestlistener, used by observe_verification_requests.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_init_callback_vtable_verificationrequestlistener",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void uniffi_zenlerio_ffi_fn_init_callback_vtable_verificationrequestlistener(
        IntPtr vtable
    );

    /// <summary>
    /// A free function with no object handle: one server buffer in, a future handle out.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_func_check_server",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_func_check_server(
        RustBuffer server
    );

    /// <summary>
    /// dataDir, passphrase and server are buffers in that order. The completed result is how a
    /// pockyclient handle is first obtained.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_func_create_client",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_func_create_client(
        RustBuffer dataDir,
        RustBuffer passphrase,
        RustBuffer server
    );

    /// <summary>
    /// session comes first, before dataDir and passphrase, unlike create_client. session is a
    /// serialized value of the kind export_session produces.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_func_restore_client",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_func_restore_client(
        RustBuffer session,
        RustBuffer dataDir,
        RustBuffer passphrase
    );

    /// <summary>
    /// dir locates storage and id selects the article. Most news_* entries take dir first.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_func_news_article",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_func_news_article(
        RustBuffer dir,
        RustBuffer id
    );

    /// <summary>
    /// One dir buffer.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_func_news_clear",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_func_news_clear(
        RustBuffer dir
    );

    /// <summary>
    /// dir, baseUrl, publicKey and file are four buffers, and news_refresh takes the same baseUrl
    /// and publicKey pair.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_func_news_fetch_image",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_func_news_fetch_image(
        RustBuffer dir,
        RustBuffer baseUrl,
        RustBuffer publicKey,
        RustBuffer file
    );

    /// <summary>
    /// dir and file, the local-path counterpart to news_fetch_image's download.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_func_news_image_path",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_func_news_image_path(
        RustBuffer dir,
        RustBuffer file
    );

    /// <summary>
    /// dir plus a serialized settings buffer.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_func_news_load",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_func_news_load(
        RustBuffer dir,
        RustBuffer settings
    );

    /// <summary>
    /// One dir buffer. The settings it yields are what news_load, news_read_full and news_refresh
    /// expect as their settings argument.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_func_news_load_settings",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_func_news_load_settings(
        RustBuffer dir
    );

    /// <summary>
    /// dir and id.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_func_news_mark_read",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_func_news_mark_read(
        RustBuffer dir,
        RustBuffer id
    );

    /// <summary>
    /// dir, id and settings.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_func_news_read_full",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_func_news_read_full(
        RustBuffer dir,
        RustBuffer id,
        RustBuffer settings
    );

    /// <summary>
    /// One dir buffer.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_func_news_read_ids",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_func_news_read_ids(
        RustBuffer dir
    );

    /// <summary>
    /// dir, baseUrl, publicKey and settings as four buffers.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_func_news_refresh",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_func_news_refresh(
        RustBuffer dir,
        RustBuffer baseUrl,
        RustBuffer publicKey,
        RustBuffer settings
    );

    /// <summary>
    /// dir plus the settings buffer to persist.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_func_news_save_settings",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_func_news_save_settings(
        RustBuffer dir,
        RustBuffer settings
    );

    /// <summary>
    /// One dir buffer.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_func_news_saved",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_func_news_saved(
        RustBuffer dir
    );

    /// <summary>
    /// dir and id. Calling it twice on the same id is a toggle in both directions.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_func_news_toggle_saved",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_func_news_toggle_saved(
        RustBuffer dir,
        RustBuffer id
    );

    /// <summary>
    /// currentCode and sdk are plain uint values passed by value, and lang is a buffer.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_func_check_for_update",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_func_check_for_update(
        uint currentCode,
        uint sdk,
        RustBuffer lang
    );

    /// <summary>
    /// Like check_for_update without the sdk argument.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_func_check_for_windows_update",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_func_check_for_windows_update(
        uint currentCode,
        RustBuffer lang
    );

    /// <summary>
    /// update and target are buffers, and listener is a downloadlistener handle that progress is
    /// reported through. The downloadlistener vtable must therefore be registered before this call.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_func_download_app_update",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_func_download_app_update(
        RustBuffer update,
        RustBuffer target,
        ulong listener
    );

    /// <summary>
    /// update and path buffers, where path points at what download_app_update wrote.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_func_verify_app_update",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ulong uniffi_zenlerio_ffi_fn_func_verify_app_update(
        RustBuffer update,
        RustBuffer path
    );

    /// <summary>
    /// Continues a future whose native result is an unsigned byte. callback is an unmanaged
    /// function pointer, and callbackData comes back to it unchanged, so the managed side can find
    /// which pending await to resume. A poll that does not report ready has to be repeated when the
    /// callback fires.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rust_future_poll_u8",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void ffi_zenlerio_ffi_rust_future_poll_u8(
        ulong handle,
        IntPtr callback,
        ulong callbackData
    );

    /// <summary>
    /// Requests cancellation of a u8 future. The handle still needs free_u8 afterwards; cancelling
    /// does not release it.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rust_future_cancel_u8",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void ffi_zenlerio_ffi_rust_future_cancel_u8(
        ulong handle
    );

    /// <summary>
    /// Releases a u8 future handle. After this the handle must not be polled, completed or
    /// cancelled again.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rust_future_free_u8",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void ffi_zenlerio_ffi_rust_future_free_u8(
        ulong handle
    );

    /// <summary>
    /// Poll for futures whose native result is a signed byte, the lowering used for booleans. The
    /// callback pointer must stay alive until it has been invoked.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rust_future_poll_i8",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void ffi_zenlerio_ffi_rust_future_poll_i8(
        ulong handle,
        IntPtr callback,
        ulong callbackData
    );

    /// <summary>
    /// Cancellation for i8 futures. It must be matched by free_i8.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rust_future_cancel_i8",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void ffi_zenlerio_ffi_rust_future_cancel_i8(
        ulong handle
    );

    /// <summary>
    /// Final release of an i8 future handle.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rust_future_free_i8",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void ffi_zenlerio_ffi_rust_future_free_i8(
        ulong handle
    );

    /// <summary>
    /// Poll for u16-result futures. A handle must only be driven through the family that matches
    /// its native result type.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rust_future_poll_u16",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void ffi_zenlerio_ffi_rust_future_poll_u16(
        ulong handle,
        IntPtr callback,
        ulong callbackData
    );

    /// <summary>
    /// Cancellation for u16 futures.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rust_future_cancel_u16",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void ffi_zenlerio_ffi_rust_future_cancel_u16(
        ulong handle
    );

    /// <summary>
    /// Release for u16 futures.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rust_future_free_u16",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void ffi_zenlerio_ffi_rust_future_free_u16(
        ulong handle
    );

    /// <summary>
    /// Poll for i16-result futures.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rust_future_poll_i16",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void ffi_zenlerio_ffi_rust_future_poll_i16(
        ulong handle,
        IntPtr callback,
        ulong callbackData
    );

    /// <summary>
    /// Cancellation for i16 futures.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rust_future_cancel_i16",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void ffi_zenlerio_ffi_rust_future_cancel_i16(
        ulong handle
    );

    /// <summary>
    /// Release for i16 futures.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rust_future_free_i16",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void ffi_zenlerio_ffi_rust_future_free_i16(
        ulong handle
    );

    /// <summary>
    /// Poll for u32-result futures.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rust_future_poll_u32",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void ffi_zenlerio_ffi_rust_future_poll_u32(
        ulong handle,
        IntPtr callback,
        ulong callbackData
    );

    /// <summary>
    /// Cancellation for u32 futures.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rust_future_cancel_u32",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void ffi_zenlerio_ffi_rust_future_cancel_u32(
        ulong handle
    );

    /// <summary>
    /// Release for u32 futures.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rust_future_free_u32",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void ffi_zenlerio_ffi_rust_future_free_u32(
        ulong handle
    );

    /// <summary>
    /// Poll for i32-result futures.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rust_future_poll_i32",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void ffi_zenlerio_ffi_rust_future_poll_i32(
        ulong handle,
        IntPtr callback,
        ulong callbackData
    );

    /// <summary>
    /// Cancellation for i32 futures.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rust_future_cancel_i32",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void ffi_zenlerio_ffi_rust_future_cancel_i32(
        ulong handle
    );

    /// <summary>
    /// Release for i32 futures.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rust_future_free_i32",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void ffi_zenlerio_ffi_rust_future_free_i32(
        ulong handle
    );

    /// <summary>
    /// Poll for u64-result futures, which is also the family whose result is itself a 64-bit handle
    /// value.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rust_future_poll_u64",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void ffi_zenlerio_ffi_rust_future_poll_u64(
        ulong handle,
        IntPtr callback,
        ulong callbackData
    );

    /// <summary>
    /// Cancellation for u64 futures.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rust_future_cancel_u64",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void ffi_zenlerio_ffi_rust_future_cancel_u64(
        ulong handle
    );

    /// <summary>
    /// Release for u64 futures.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rust_future_free_u64",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void ffi_zenlerio_ffi_rust_future_free_u64(
        ulong handle
    );

    /// <summary>
    /// Poll for i64-result futures.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rust_future_poll_i64",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void ffi_zenlerio_ffi_rust_future_poll_i64(
        ulong handle,
        IntPtr callback,
        ulong callbackData
    );

    /// <summary>
    /// Cancellation for i64 futures.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rust_future_cancel_i64",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void ffi_zenlerio_ffi_rust_future_cancel_i64(
        ulong handle
    );

    /// <summary>
    /// Release for i64 futures.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rust_future_free_i64",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void ffi_zenlerio_ffi_rust_future_free_i64(
        ulong handle
    );

    /// <summary>
    /// Poll for f32-result futures.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rust_future_poll_f32",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void ffi_zenlerio_ffi_rust_future_poll_f32(
        ulong handle,
        IntPtr callback,
        ulong callbackData
    );

    /// <summary>
    /// Cancellation for f32 futures.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rust_future_cancel_f32",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void ffi_zenlerio_ffi_rust_future_cancel_f32(
        ulong handle
    );

    /// <summary>
    /// Release for f32 futures.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rust_future_free_f32",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void ffi_zenlerio_ffi_rust_future_free_f32(
        ulong handle
    );

    /// <summary>
    /// Poll for f64-result futures.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rust_future_poll_f64",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void ffi_zenlerio_ffi_rust_future_poll_f64(
        ulong handle,
        IntPtr callback,
        ulong callbackData
    );

    /// <summary>
    /// Cancellation for f64 futures.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rust_future_cancel_f64",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void ffi_zenlerio_ffi_rust_future_cancel_f64(
        ulong handle
    );

    /// <summary>
    /// Release for f64 futures.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rust_future_free_f64",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void ffi_zenlerio_ffi_rust_future_free_f64(
        ulong handle
    );

    /// <summary>
    /// Poll for futures whose result is a RustBuffer, which covers strings and serialized records.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rust_future_poll_rust_buffer",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void ffi_zenlerio_ffi_rust_future_poll_rust_buffer(
        ulong handle,
        IntPtr callback,
        ulong callbackData
    );

    /// <summary>
    /// Cancellation for RustBuffer futures. Any buffer already produced is released together with
    /// the future by free_rust_buffer, not by the caller.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rust_future_cancel_rust_buffer",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void ffi_zenlerio_ffi_rust_future_cancel_rust_buffer(
        ulong handle
    );

    /// <summary>
    /// Release for RustBuffer futures. A buffer obtained earlier from complete_rust_buffer is
    /// separate, and it still needs ffi_zenlerio_ffi_rustbuffer_free.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rust_future_free_rust_buffer",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void ffi_zenlerio_ffi_rust_future_free_rust_buffer(
        ulong handle
    );

    /// <summary>
    /// Poll for futures with no result value; completion reports only success or error.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rust_future_poll_void",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void ffi_zenlerio_ffi_rust_future_poll_void(
        ulong handle,
        IntPtr callback,
        ulong callbackData
    );

    /// <summary>
    /// Cancellation for void futures.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rust_future_cancel_void",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void ffi_zenlerio_ffi_rust_future_cancel_void(
        ulong handle
    );

    /// <summary>
    /// Release for void futures. It is needed even when completion reported an error.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rust_future_free_void",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern void ffi_zenlerio_ffi_rust_future_free_void(
        ulong handle
    );

    /// <summary>
    /// Returns a 16-bit checksum of check_server's native signature. On its own the value means
    /// nothing; it is useful only compared with the value these declarations were written against,
    /// and a difference means the argument or return layout no longer matches.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_func_check_server",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_func_check_server(
    );

    /// <summary>
    /// Checksum for core_version, a synchronous function that returns a RustBuffer.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_func_core_version",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_func_core_version(
    );

    /// <summary>
    /// Checksum for create_client's three-buffer signature.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_func_create_client",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_func_create_client(
    );

    /// <summary>
    /// Checksum for default_server.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_func_default_server",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_func_default_server(
    );

    /// <summary>
    /// Checksum for restore_client. Since its argument order differs from create_client, a mismatch
    /// here is the kind of drift this check catches.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_func_restore_client",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_func_restore_client(
    );

    /// <summary>
    /// Checksum for app_lock_pin_allowed.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_func_app_lock_pin_allowed",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_func_app_lock_pin_allowed(
    );

    /// <summary>
    /// Checksum for app_lock_pin_length.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_func_app_lock_pin_length",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_func_app_lock_pin_length(
    );

    /// <summary>
    /// Checksum for app_lock_wipe_attempts.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_func_app_lock_wipe_attempts",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_func_app_lock_wipe_attempts(
    );

    /// <summary>
    /// Checksum for changelog, which takes a lang buffer and a uint.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_func_changelog",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_func_changelog(
    );

    /// <summary>
    /// Checksum for min_passphrase_chars.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_func_min_passphrase_chars",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_func_min_passphrase_chars(
    );

    /// <summary>
    /// Checksum for passphrase_strength.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_func_passphrase_strength",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_func_passphrase_strength(
    );

    /// <summary>
    /// Checksum for recommended_passphrase_chars.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_func_recommended_passphrase_chars",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_func_recommended_passphrase_chars(
    );

    /// <summary>
    /// Checksum for check_link.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_func_check_link",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_func_check_link(
    );

    /// <summary>
    /// Checksum for blur_location.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_func_blur_location",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_func_blur_location(
    );

    /// <summary>
    /// Checksum for live_length_ms.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_func_live_length_ms",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_func_live_length_ms(
    );

    /// <summary>
    /// Checksum for parse_geo_uri.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_func_parse_geo_uri",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_func_parse_geo_uri(
    );

    /// <summary>
    /// Checksum for should_send_live_location, the only one of these functions that mixes three
    /// buffers with a uint count.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_func_should_send_live_location",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_func_should_send_live_location(
    );

    /// <summary>
    /// Checksum for news_add_custom_feed.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_func_news_add_custom_feed",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_func_news_add_custom_feed(
    );

    /// <summary>
    /// Checksum for news_article.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_func_news_article",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_func_news_article(
    );

    /// <summary>
    /// Checksum for news_clear.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_func_news_clear",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_func_news_clear(
    );

    /// <summary>
    /// Checksum for news_custom_feeds_available.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_func_news_custom_feeds_available",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_func_news_custom_feeds_available(
    );

    /// <summary>
    /// Checksum for news_fetch_image.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_func_news_fetch_image",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_func_news_fetch_image(
    );

    /// <summary>
    /// Checksum for news_image_path.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_func_news_image_path",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_func_news_image_path(
    );

    /// <summary>
    /// Checksum for news_load.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_func_news_load",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_func_news_load(
    );

    /// <summary>
    /// Checksum for news_load_settings.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_func_news_load_settings",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_func_news_load_settings(
    );

    /// <summary>
    /// Checksum for news_mark_read.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_func_news_mark_read",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_func_news_mark_read(
    );

    /// <summary>
    /// Checksum for news_read_full.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_func_news_read_full",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_func_news_read_full(
    );

    /// <summary>
    /// Checksum for news_read_ids.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_func_news_read_ids",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_func_news_read_ids(
    );

    /// <summary>
    /// Checksum for news_refresh.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_func_news_refresh",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_func_news_refresh(
    );

    /// <summary>
    /// Checksum for news_remove_custom_feed.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_func_news_remove_custom_feed",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_func_news_remove_custom_feed(
    );

    /// <summary>
    /// Checksum for news_save_settings.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_func_news_save_settings",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_func_news_save_settings(
    );

    /// <summary>
    /// Checksum for news_saved.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_func_news_saved",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_func_news_saved(
    );

    /// <summary>
    /// Checksum for news_toggle_saved.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_func_news_toggle_saved",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_func_news_toggle_saved(
    );

    /// <summary>
    /// Checksum for check_for_update.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_func_check_for_update",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_func_check_for_update(
    );

    /// <summary>
    /// Checksum for check_for_windows_update.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_func_check_for_windows_update",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_func_check_for_windows_update(
    );

    /// <summary>
    /// Checksum for download_app_update, including its listener argument.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_func_download_app_update",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_func_download_app_update(
    );

    /// <summary>
    /// Checksum for verify_app_update.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_func_verify_app_update",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_func_verify_app_update(
    );

    /// <summary>
    /// Method checksums start here. Each one covers a pockyclient method's signature, beginning
    /// with accept_invite.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_accept_invite",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_accept_invite(
    );

    /// <summary>
    /// Checksum for acknowledge_identity.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_acknowledge_identity",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_acknowledge_identity(
    );

    /// <summary>
    /// Checksum for avatar_url.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_avatar_url",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_avatar_url(
    );

    /// <summary>
    /// Checksum for block_user.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_block_user",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_block_user(
    );

    /// <summary>
    /// Checksum for blocked_users.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_blocked_users",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_blocked_users(
    );

    /// <summary>
    /// Checksum for can_moderate_messages.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_can_moderate_messages",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_can_moderate_messages(
    );

    /// <summary>
    /// Checksum for can_pin_messages.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_can_pin_messages",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_can_pin_messages(
    );

    /// <summary>
    /// Checksum for can_set_message_lifetime.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_can_set_message_lifetime",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_can_set_message_lifetime(
    );

    /// <summary>
    /// Checksum for change_password, which covers the trailing sbyte flag.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_change_password",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_change_password(
    );

    /// <summary>
    /// Checksum for change_recovery_passphrase.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_change_recovery_passphrase",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_change_recovery_passphrase(
    );

    /// <summary>
    /// Checksum for clear_status.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_clear_status",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_clear_status(
    );

    /// <summary>
    /// Checksum for create_group.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_create_group",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_create_group(
    );

    /// <summary>
    /// Checksum for decline_invite.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_decline_invite",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_decline_invite(
    );

    /// <summary>
    /// Checksum for delete_account.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_delete_account",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_delete_account(
    );

    /// <summary>
    /// Checksum for devices.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_devices",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_devices(
    );

    /// <summary>
    /// Checksum for display_name.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_display_name",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_display_name(
    );

    /// <summary>
    /// Checksum for enable_recovery.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_enable_recovery",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_enable_recovery(
    );

    /// <summary>
    /// Checksum for encryption_status.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_encryption_status",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_encryption_status(
    );

    /// <summary>
    /// Checksum for expire_status.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_expire_status",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_expire_status(
    );

    /// <summary>
    /// Checksum for export_session, the synchronous method whose buffer the caller frees.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_export_session",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_export_session(
    );

    /// <summary>
    /// Checksum for feed_rooms.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_feed_rooms",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_feed_rooms(
    );

    /// <summary>
    /// Checksum for follow_space.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_follow_space",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_follow_space(
    );

    /// <summary>
    /// Checksum for forward_message.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_forward_message",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_forward_message(
    );

    /// <summary>
    /// Checksum for homeserver.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_homeserver",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_homeserver(
    );

    /// <summary>
    /// Checksum for invite_info.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_invite_info",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_invite_info(
    );

    /// <summary>
    /// Checksum for invite_people.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_invite_people",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_invite_people(
    );

    /// <summary>
    /// Checksum for is_logged_in.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_is_logged_in",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_is_logged_in(
    );

    /// <summary>
    /// Checksum for join_channel.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_join_channel",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_join_channel(
    );

    /// <summary>
    /// Checksum for joined_spaces.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_joined_spaces",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_joined_spaces(
    );

    /// <summary>
    /// Checksum for leave_room.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_leave_room",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_leave_room(
    );

    /// <summary>
    /// Checksum for load_media.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_load_media",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_load_media(
    );

    /// <summary>
    /// Checksum for login.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_login",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_login(
    );

    /// <summary>
    /// Checksum for logout.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_logout",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_logout(
    );

    /// <summary>
    /// Checksum for logout_warning.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_logout_warning",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_logout_warning(
    );

    /// <summary>
    /// Checksum for mark_room_read.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_mark_room_read",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_mark_room_read(
    );

    /// <summary>
    /// Checksum for max_upload_size.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_max_upload_size",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_max_upload_size(
    );

    /// <summary>
    /// Checksum for message_lifetime.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_message_lifetime",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_message_lifetime(
    );

    /// <summary>
    /// Checksum for notification.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_notification",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_notification(
    );

    /// <summary>
    /// Checksum for observe_encryption.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_observe_encryption",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_observe_encryption(
    );

    /// <summary>
    /// Checksum for observe_identity_changes.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_observe_identity_changes",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_observe_identity_changes(
    );

    /// <summary>
    /// Checksum for observe_live_locations.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_observe_live_locations",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_observe_live_locations(
    );

    /// <summary>
    /// Checksum for observe_own_status.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_observe_own_status",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_observe_own_status(
    );

    /// <summary>
    /// Checksum for observe_rooms.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_observe_rooms",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_observe_rooms(
    );

    /// <summary>
    /// Checksum for observe_sync_status.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_observe_sync_status",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_observe_sync_status(
    );

    /// <summary>
    /// Checksum for observe_typing.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_observe_typing",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_observe_typing(
    );

    /// <summary>
    /// Checksum for observe_verification_requests.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_observe_verification_requests",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_observe_verification_requests(
    );

    /// <summary>
    /// Checksum for open_direct_chat.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_open_direct_chat",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_open_direct_chat(
    );

    /// <summary>
    /// Checksum for open_feed.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_open_feed",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_open_feed(
    );

    /// <summary>
    /// Checksum for own_live_locations.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_own_live_locations",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_own_live_locations(
    );

    /// <summary>
    /// Checksum for own_status.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_own_status",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_own_status(
    );

    /// <summary>
    /// Checksum for pin_message.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_pin_message",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_pin_message(
    );

    /// <summary>
    /// Checksum for pinned_messages.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_pinned_messages",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_pinned_messages(
    );

    /// <summary>
    /// Checksum for preferences.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_preferences",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_preferences(
    );

    /// <summary>
    /// Checksum for presence.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_presence",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_presence(
    );

    /// <summary>
    /// Checksum for recover.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_recover",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_recover(
    );

    /// <summary>
    /// Checksum for register.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_register",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_register(
    );

    /// <summary>
    /// Checksum for register_pusher.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_register_pusher",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_register_pusher(
    );

    /// <summary>
    /// Checksum for remove_avatar.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_remove_avatar",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_remove_avatar(
    );

    /// <summary>
    /// Checksum for remove_member.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_remove_member",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_remove_member(
    );

    /// <summary>
    /// Checksum for report_message.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_report_message",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_report_message(
    );

    /// <summary>
    /// Checksum for request_self_verification.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_request_self_verification",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_request_self_verification(
    );

    /// <summary>
    /// Checksum for request_user_verification.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_request_user_verification",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_request_user_verification(
    );

    /// <summary>
    /// Checksum for reset_identity.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_reset_identity",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_reset_identity(
    );

    /// <summary>
    /// Checksum for room_history.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_room_history",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_room_history(
    );

    /// <summary>
    /// Checksum for room_info.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_room_info",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_room_info(
    );

    /// <summary>
    /// Checksum for room_media.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_room_media",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_room_media(
    );

    /// <summary>
    /// Checksum for save_preferences.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_save_preferences",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_save_preferences(
    );

    /// <summary>
    /// Checksum for search_channels.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_search_channels",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_search_channels(
    );

    /// <summary>
    /// Checksum for search_messages.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_search_messages",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_search_messages(
    );

    /// <summary>
    /// Checksum for search_people.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_search_people",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_search_people(
    );

    /// <summary>
    /// Checksum for send_live_location.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_send_live_location",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_send_live_location(
    );

    /// <summary>
    /// Checksum for send_text_to_room.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_send_text_to_room",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_send_text_to_room(
    );

    /// <summary>
    /// Checksum for send_typing.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_send_typing",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_send_typing(
    );

    /// <summary>
    /// Checksum for set_avatar.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_set_avatar",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_set_avatar(
    );

    /// <summary>
    /// Checksum for set_display_name.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_set_display_name",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_set_display_name(
    );

    /// <summary>
    /// Checksum for set_favourite.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_set_favourite",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_set_favourite(
    );

    /// <summary>
    /// Checksum for set_feed_room.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_set_feed_room",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_set_feed_room(
    );

    /// <summary>
    /// Checksum for set_message_lifetime.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_set_message_lifetime",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_set_message_lifetime(
    );

    /// <summary>
    /// Checksum for set_muted.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_set_muted",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_set_muted(
    );

    /// <summary>
    /// Checksum for set_room_avatar.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_set_room_avatar",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_set_room_avatar(
    );

    /// <summary>
    /// Checksum for set_room_name.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_set_room_name",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_set_room_name(
    );

    /// <summary>
    /// Checksum for set_room_topic.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_set_room_topic",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_set_room_topic(
    );

    /// <summary>
    /// Checksum for set_status.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_set_status",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_set_status(
    );

    /// <summary>
    /// Checksum for sign_out_device.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_sign_out_device",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_sign_out_device(
    );

    /// <summary>
    /// Checksum for space_children.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_space_children",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_space_children(
    );

    /// <summary>
    /// Checksum for start_live_location.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_start_live_location",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_start_live_location(
    );

    /// <summary>
    /// Checksum for start_sync.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_start_sync",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_start_sync(
    );

    /// <summary>
    /// Checksum for stop_live_location.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_stop_live_location",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_stop_live_location(
    );

    /// <summary>
    /// Checksum for stop_sync.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_stop_sync",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_stop_sync(
    );

    /// <summary>
    /// Checksum for timeline.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_timeline",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_timeline(
    );

    /// <summary>
    /// Checksum for unblock_user.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_unblock_user",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_unblock_user(
    );

    /// <summary>
    /// Checksum for unpin_message.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_unpin_message",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_unpin_message(
    );

    /// <summary>
    /// Checksum for unregister_pusher.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_unregister_pusher",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_unregister_pusher(
    );

    /// <summary>
    /// Checksum for user_display_name.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_user_display_name",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_user_display_name(
    );

    /// <summary>
    /// Checksum for user_id.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_user_id",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_user_id(
    );

    /// <summary>
    /// Checksum for user_trust.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_user_trust",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_user_trust(
    );

    /// <summary>
    /// Checksum for app_lock.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_app_lock",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_app_lock(
    );

    /// <summary>
    /// Checksum for disable_app_lock.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_disable_app_lock",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_disable_app_lock(
    );

    /// <summary>
    /// Checksum for enable_app_lock.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_enable_app_lock",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_enable_app_lock(
    );

    /// <summary>
    /// Checksum for set_app_lock_wipe.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_set_app_lock_wipe",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_set_app_lock_wipe(
    );

    /// <summary>
    /// Checksum for unlock_app.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_unlock_app",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_unlock_app(
    );

    /// <summary>
    /// Checksum for unlock_app_with_biometrics.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_unlock_app_with_biometrics",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_unlock_app_with_biometrics(
    );

    /// <summary>
    /// Checksum for update_app_lock.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_pockyclient_update_app_lock",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_pockyclient_update_app_lock(
    );

    /// <summary>
    /// Checksums for postfeed methods start here, beginning with comments.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_postfeed_comments",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_postfeed_comments(
    );

    /// <summary>
    /// Checksum for postfeed edit.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_postfeed_edit",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_postfeed_edit(
    );

    /// <summary>
    /// Checksum for postfeed is_empty.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_postfeed_is_empty",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_postfeed_is_empty(
    );

    /// <summary>
    /// Checksum for postfeed load_older.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_postfeed_load_older",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_postfeed_load_older(
    );

    /// <summary>
    /// Checksum for postfeed observe.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_postfeed_observe",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_postfeed_observe(
    );

    /// <summary>
    /// Checksum for postfeed redact.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_postfeed_redact",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_postfeed_redact(
    );

    /// <summary>
    /// Checksum for postfeed send_image.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_postfeed_send_image",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_postfeed_send_image(
    );

    /// <summary>
    /// Checksum for postfeed send_text.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_postfeed_send_text",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_postfeed_send_text(
    );

    /// <summary>
    /// Checksum for postfeed toggle_reaction.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_postfeed_toggle_reaction",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_postfeed_toggle_reaction(
    );

    /// <summary>
    /// Checksum for taskhandle cancel.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_taskhandle_cancel",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_taskhandle_cancel(
    );

    /// <summary>
    /// Checksum for taskhandle is_finished.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_taskhandle_is_finished",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_taskhandle_is_finished(
    );

    /// <summary>
    /// Checksums for roomtimeline methods start here, beginning with cancel_send.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_roomtimeline_cancel_send",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_roomtimeline_cancel_send(
    );

    /// <summary>
    /// Checksum for roomtimeline edit.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_roomtimeline_edit",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_roomtimeline_edit(
    );

    /// <summary>
    /// Checksum for roomtimeline mark_as_read.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_roomtimeline_mark_as_read",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_roomtimeline_mark_as_read(
    );

    /// <summary>
    /// Checksum for roomtimeline observe.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_roomtimeline_observe",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_roomtimeline_observe(
    );

    /// <summary>
    /// Checksum for roomtimeline paginate_backwards.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_roomtimeline_paginate_backwards",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_roomtimeline_paginate_backwards(
    );

    /// <summary>
    /// Checksum for roomtimeline redact.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_roomtimeline_redact",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_roomtimeline_redact(
    );

    /// <summary>
    /// Checksum for roomtimeline retry_send.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_roomtimeline_retry_send",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_roomtimeline_retry_send(
    );

    /// <summary>
    /// Checksum for roomtimeline send_file.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_roomtimeline_send_file",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_roomtimeline_send_file(
    );

    /// <summary>
    /// Checksum for roomtimeline send_image.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_roomtimeline_send_image",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_roomtimeline_send_image(
    );

    /// <summary>
    /// Checksum for roomtimeline send_location.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_roomtimeline_send_location",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_roomtimeline_send_location(
    );

    /// <summary>
    /// Checksum for roomtimeline send_reply.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_roomtimeline_send_reply",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_roomtimeline_send_reply(
    );

    /// <summary>
    /// Checksum for roomtimeline send_text.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_roomtimeline_send_text",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_roomtimeline_send_text(
    );

    /// <summary>
    /// Checksum for roomtimeline send_text_mentioning.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_roomtimeline_send_text_mentioning",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_roomtimeline_send_text_mentioning(
    );

    /// <summary>
    /// Checksum for roomtimeline send_video.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_roomtimeline_send_video",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_roomtimeline_send_video(
    );

    /// <summary>
    /// Checksum for roomtimeline send_voice.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_roomtimeline_send_voice",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_roomtimeline_send_voice(
    );

    /// <summary>
    /// Checksum for roomtimeline toggle_reaction.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_roomtimeline_toggle_reaction",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_roomtimeline_toggle_reaction(
    );

    /// <summary>
    /// Checksums for verification methods start here, beginning with accept.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_verification_accept",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_verification_accept(
    );

    /// <summary>
    /// Checksum for verification cancel.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_verification_cancel",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_verification_cancel(
    );

    /// <summary>
    /// Checksum for verification confirm.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_verification_confirm",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_verification_confirm(
    );

    /// <summary>
    /// Checksum for verification flow_id.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_verification_flow_id",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_verification_flow_id(
    );

    /// <summary>
    /// Checksum for verification is_incoming.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_verification_is_incoming",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_verification_is_incoming(
    );

    /// <summary>
    /// Checksum for verification is_self_verification.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_verification_is_self_verification",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_verification_is_self_verification(
    );

    /// <summary>
    /// Checksum for verification mismatch.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_verification_mismatch",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_verification_mismatch(
    );

    /// <summary>
    /// Checksum for verification observe.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_verification_observe",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_verification_observe(
    );

    /// <summary>
    /// Checksum for verification other_user_id.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_verification_other_user_id",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_verification_other_user_id(
    );

    /// <summary>
    /// Listener checksums cover the callback methods that native code invokes through the vtables,
    /// so a mismatch here affects calls going into managed code. This one is for encryptionlistener
    /// on_update.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_encryptionlistener_on_update",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_encryptionlistener_on_update(
    );

    /// <summary>
    /// Checksum for feedlistener on_posts, the method the feedlistener vtable slot must match.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_feedlistener_on_posts",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_feedlistener_on_posts(
    );

    /// <summary>
    /// Checksum for livelocationlistener on_update.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_livelocationlistener_on_update",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_livelocationlistener_on_update(
    );

    /// <summary>
    /// Checksum for ownstatuslistener on_update.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_ownstatuslistener_on_update",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_ownstatuslistener_on_update(
    );

    /// <summary>
    /// Checksum for typinglistener on_update.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_typinglistener_on_update",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_typinglistener_on_update(
    );

    /// <summary>
    /// Checksum for roomlistlistener on_update.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_roomlistlistener_on_update",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_roomlistlistener_on_update(
    );

    /// <summary>
    /// Checksum for syncstatuslistener on_update.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_syncstatuslistener_on_update",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_syncstatuslistener_on_update(
    );

    /// <summary>
    /// Checksum for timelinelistener on_changes.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_timelinelistener_on_changes",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_timelinelistener_on_changes(
    );

    /// <summary>
    /// Checksum for identitychangelistener on_update.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_identitychangelistener_on_update",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_identitychangelistener_on_update(
    );

    /// <summary>
    /// Checksum for downloadlistener on_progress.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_downloadlistener_on_progress",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_downloadlistener_on_progress(
    );

    /// <summary>
    /// Checksum for verificationlistener on_step.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_verificationlistener_on_step",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_verificationlistener_on_step(
    );

    /// <summary>
    /// Checksum for verificationrequestlistener on_request.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_checksum_method_verificationrequestlistener_on_request",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern ushort uniffi_zenlerio_ffi_checksum_method_verificationrequestlistener_on_request(
    );

    /// <summary>
    /// Returns the version of the calling contract the library was built for, covering the layout
    /// of RustBuffer, call status and futures. If it differs from the version these declarations
    /// assume, no other entry can be relied on, whatever the individual checksums say.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_uniffi_contract_version",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    public static extern uint ffi_zenlerio_ffi_uniffi_contract_version(
    );

    /// <summary>
    /// Declarations from here on are internal and end with a UniffiRustCallStatus passed by
    /// reference, which the native side fills in on every call. The caller must check its code
    /// before trusting the return value. This entry returns a second handle to the same
    /// pockyclient, and each handle obtained this way needs its own free call.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_clone_pockyclient",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern ulong uniffi_zenlerio_ffi_fn_clone_pockyclient(
        ulong handle, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// Releases one pockyclient handle. Once freed, the handle must not be passed as ptr to any
    /// method again; other handles obtained through clone stay valid until they are freed too.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_free_pockyclient",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern void uniffi_zenlerio_ffi_fn_free_pockyclient(
        ulong handle, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// A returned RustBuffer belongs to the caller. Read it, then release it through
    /// ffi_zenlerio_ffi_rustbuffer_free, or the native allocation leaks.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_export_session",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern RustBuffer uniffi_zenlerio_ffi_fn_method_pockyclient_export_session(
        ulong ptr, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// Returns the value in a RustBuffer that the caller must free after reading. If outError
    /// reports a failure, the returned buffer must not be read.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_homeserver",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern RustBuffer uniffi_zenlerio_ffi_fn_method_pockyclient_homeserver(
        ulong ptr, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// The sbyte result follows the 0/1 boolean lowering, so a result of 1 means true. It is
    /// meaningful only when outError reports success.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_is_logged_in",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern sbyte uniffi_zenlerio_ffi_fn_method_pockyclient_is_logged_in(
        ulong ptr, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// Synchronous, unlike observe_rooms. The returned ulong is a handle, not a future, and
    /// listener is an encryptionlistener handle that requires its vtable to be registered.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_observe_encryption",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_observe_encryption(
        ulong ptr, ulong listener, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// Takes a roomId buffer between the client handle and the listener handle, and is the only
    /// synchronous observe entry with a room argument.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_observe_identity_changes",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_observe_identity_changes(
        ulong ptr, RustBuffer roomId, ulong listener, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// listener is a livelocationlistener handle. The returned ulong handle must be released by
    /// whatever free function matches its native type.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_observe_live_locations",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_observe_live_locations(
        ulong ptr, ulong listener, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// Same shape as observe_encryption, with an ownstatuslistener handle.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_observe_own_status",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_observe_own_status(
        ulong ptr, ulong listener, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// Same shape, with a typinglistener handle.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_observe_typing",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_observe_typing(
        ulong ptr, ulong listener, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// Same shape, with a verificationrequestlistener handle.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_observe_verification_requests",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern ulong uniffi_zenlerio_ffi_fn_method_pockyclient_observe_verification_requests(
        ulong ptr, ulong listener, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// Returns a RustBuffer that the caller owns and must free after decoding.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_pockyclient_user_id",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern RustBuffer uniffi_zenlerio_ffi_fn_method_pockyclient_user_id(
        ulong ptr, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// Duplicates a postfeed handle. Each result needs its own
    /// uniffi_zenlerio_ffi_fn_free_postfeed.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_clone_postfeed",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern ulong uniffi_zenlerio_ffi_fn_clone_postfeed(
        ulong handle, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// Releases one postfeed handle.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_free_postfeed",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern void uniffi_zenlerio_ffi_fn_free_postfeed(
        ulong handle, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// Synchronous check on a postfeed handle, with the 0/1 sbyte boolean lowering in the result.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_postfeed_is_empty",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern sbyte uniffi_zenlerio_ffi_fn_method_postfeed_is_empty(
        ulong ptr, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// listener is a feedlistener handle. Calls reach managed code through the feedlistener vtable.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_postfeed_observe",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern ulong uniffi_zenlerio_ffi_fn_method_postfeed_observe(
        ulong ptr, ulong listener, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// Duplicates a taskhandle handle.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_clone_taskhandle",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern ulong uniffi_zenlerio_ffi_fn_clone_taskhandle(
        ulong handle, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// Releases one taskhandle handle. Releasing it is separate from cancelling the task it refers
    /// to.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_free_taskhandle",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern void uniffi_zenlerio_ffi_fn_free_taskhandle(
        ulong handle, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// Requests cancellation through a taskhandle and returns nothing but outError. The handle
    /// still has to be freed.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_taskhandle_cancel",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern void uniffi_zenlerio_ffi_fn_method_taskhandle_cancel(
        ulong ptr, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// Reports through a 0/1 sbyte whether the task has finished, so it can be polled without
    /// blocking.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_taskhandle_is_finished",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern sbyte uniffi_zenlerio_ffi_fn_method_taskhandle_is_finished(
        ulong ptr, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// Duplicates a roomtimeline handle.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_clone_roomtimeline",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern ulong uniffi_zenlerio_ffi_fn_clone_roomtimeline(
        ulong handle, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// Releases one roomtimeline handle.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_free_roomtimeline",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern void uniffi_zenlerio_ffi_fn_free_roomtimeline(
        ulong handle, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// listener is a timelinelistener handle and the returned ulong is a separate handle from ptr.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_roomtimeline_observe",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern ulong uniffi_zenlerio_ffi_fn_method_roomtimeline_observe(
        ulong ptr, ulong listener, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// Duplicates a verification handle.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_clone_verification",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern ulong uniffi_zenlerio_ffi_fn_clone_verification(
        ulong handle, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// Releases one verification handle.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_free_verification",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern void uniffi_zenlerio_ffi_fn_free_verification(
        ulong handle, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// Returns a RustBuffer that the caller must free.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_verification_flow_id",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern RustBuffer uniffi_zenlerio_ffi_fn_method_verification_flow_id(
        ulong ptr, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// Result uses the 0/1 boolean lowering.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_verification_is_incoming",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern sbyte uniffi_zenlerio_ffi_fn_method_verification_is_incoming(
        ulong ptr, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// Result uses the 0/1 boolean lowering.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_verification_is_self_verification",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern sbyte uniffi_zenlerio_ffi_fn_method_verification_is_self_verification(
        ulong ptr, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// listener is a verificationlistener handle.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_verification_observe",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern ulong uniffi_zenlerio_ffi_fn_method_verification_observe(
        ulong ptr, ulong listener, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// Returns a RustBuffer that the caller must free.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_method_verification_other_user_id",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern RustBuffer uniffi_zenlerio_ffi_fn_method_verification_other_user_id(
        ulong ptr, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// A free function with only the status argument, returning a buffer that the caller frees.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_func_core_version",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern RustBuffer uniffi_zenlerio_ffi_fn_func_core_version(
        ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// Like core_version: no input, and an owned RustBuffer result.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_func_default_server",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern RustBuffer uniffi_zenlerio_ffi_fn_func_default_server(
        ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// Takes a pin buffer and answers with a 0/1 sbyte. It is synchronous, unlike unlock_app.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_func_app_lock_pin_allowed",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern sbyte uniffi_zenlerio_ffi_fn_func_app_lock_pin_allowed(
        RustBuffer pin, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// Returns a plain uint by value, so there is no buffer to free.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_func_app_lock_pin_length",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern uint uniffi_zenlerio_ffi_fn_func_app_lock_pin_length(
        ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// Returns a plain uint by value.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_func_app_lock_wipe_attempts",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern uint uniffi_zenlerio_ffi_fn_func_app_lock_wipe_attempts(
        ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// lang is a buffer and upToVersionCode is a plain uint; the text comes back in an owned
    /// RustBuffer.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_func_changelog",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern RustBuffer uniffi_zenlerio_ffi_fn_func_changelog(
        RustBuffer lang, uint upToVersionCode, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// Returns a plain uint by value.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_func_min_passphrase_chars",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern uint uniffi_zenlerio_ffi_fn_func_min_passphrase_chars(
        ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// The passphrase goes in as an owned buffer, and the rating comes back as a serialized
    /// RustBuffer that needs freeing.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_func_passphrase_strength",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern RustBuffer uniffi_zenlerio_ffi_fn_func_passphrase_strength(
        RustBuffer passphrase, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// Returns a plain uint by value.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_func_recommended_passphrase_chars",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern uint uniffi_zenlerio_ffi_fn_func_recommended_passphrase_chars(
        ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// label and url buffers in; the verdict comes back as a serialized buffer.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_func_check_link",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern RustBuffer uniffi_zenlerio_ffi_fn_func_check_link(
        RustBuffer label, RustBuffer url, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// location and area in, with a serialized location coming back. These are the same record
    /// shapes used by the send_location calls.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_func_blur_location",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern RustBuffer uniffi_zenlerio_ffi_fn_func_blur_location(
        RustBuffer location, RustBuffer area, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// Converts a serialized length into a plain ulong of milliseconds that needs no freeing.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_func_live_length_ms",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern ulong uniffi_zenlerio_ffi_fn_func_live_length_ms(
        RustBuffer length, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// uri string in, and a serialized result buffer out.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_func_parse_geo_uri",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern RustBuffer uniffi_zenlerio_ffi_fn_func_parse_geo_uri(
        RustBuffer uri, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// last, fix and area are buffers and rooms is a plain uint. For example, 3 is passed directly
    /// as 3. The answer is a 0/1 sbyte.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_func_should_send_live_location",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern sbyte uniffi_zenlerio_ffi_fn_func_should_send_live_location(
        RustBuffer last, RustBuffer fix, RustBuffer area, uint rooms, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// Takes settings and url and returns an updated settings buffer; the input buffer is consumed
    /// by the call.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_func_news_add_custom_feed",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern RustBuffer uniffi_zenlerio_ffi_fn_func_news_add_custom_feed(
        RustBuffer settings, RustBuffer url, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// No input; answers with a 0/1 sbyte.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_func_news_custom_feeds_available",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern sbyte uniffi_zenlerio_ffi_fn_func_news_custom_feeds_available(
        ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// Counterpart of news_add_custom_feed with the same settings and url arguments and an updated
    /// settings buffer returned.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "uniffi_zenlerio_ffi_fn_func_news_remove_custom_feed",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern RustBuffer uniffi_zenlerio_ffi_fn_func_news_remove_custom_feed(
        RustBuffer settings, RustBuffer url, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// Allocates a native buffer of size bytes for the managed side to fill. Its capacity and data
    /// pointer then belong to the caller until the buffer is handed to a call or freed.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rustbuffer_alloc",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern RustBuffer ffi_zenlerio_ffi_rustbuffer_alloc(
        ulong size, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// Copies a ForeignBytes view of managed memory into a new native buffer. The managed memory
    /// must stay pinned only for the duration of this call.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rustbuffer_from_bytes",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern RustBuffer ffi_zenlerio_ffi_rustbuffer_from_bytes(
        ForeignBytes bytes, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// Releases a RustBuffer returned by native code. It must be called exactly once per buffer and
    /// never on one already passed into a call as an argument.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rustbuffer_free",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ffi_zenlerio_ffi_rustbuffer_free(
        RustBuffer buf, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// Grows buf by at least additional bytes and returns the buffer to use from then on. The
    /// argument may have been moved, so only the returned value is valid afterwards.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rustbuffer_reserve",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern RustBuffer ffi_zenlerio_ffi_rustbuffer_reserve(
        RustBuffer buf, ulong additional, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// Reads the u8 result once polling has reported ready. Errors and cancellation appear in
    /// outError, and free_u8 is still required afterwards.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rust_future_complete_u8",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern byte ffi_zenlerio_ffi_rust_future_complete_u8(
        ulong handle, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// Reads an i8 result, which is where async booleans arrive as 0 or 1.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rust_future_complete_i8",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern sbyte ffi_zenlerio_ffi_rust_future_complete_i8(
        ulong handle, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// Reads a u16 result.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rust_future_complete_u16",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern ushort ffi_zenlerio_ffi_rust_future_complete_u16(
        ulong handle, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// Reads an i16 result.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rust_future_complete_i16",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern short ffi_zenlerio_ffi_rust_future_complete_i16(
        ulong handle, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// Reads a u32 result.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rust_future_complete_u32",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern uint ffi_zenlerio_ffi_rust_future_complete_u32(
        ulong handle, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// Reads an i32 result.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rust_future_complete_i32",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern int ffi_zenlerio_ffi_rust_future_complete_i32(
        ulong handle, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// Reads a u64 result. When the async call produced an object, this value is its handle and
    /// needs that object's free function.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rust_future_complete_u64",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern ulong ffi_zenlerio_ffi_rust_future_complete_u64(
        ulong handle, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// Reads an i64 result.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rust_future_complete_i64",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern long ffi_zenlerio_ffi_rust_future_complete_i64(
        ulong handle, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// Reads an f32 result.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rust_future_complete_f32",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern float ffi_zenlerio_ffi_rust_future_complete_f32(
        ulong handle, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// Reads an f64 result.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rust_future_complete_f64",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern double ffi_zenlerio_ffi_rust_future_complete_f64(
        ulong handle, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// Reads a RustBuffer result. The buffer is the caller's to free, independently of freeing the
    /// future.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rust_future_complete_rust_buffer",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern RustBuffer ffi_zenlerio_ffi_rust_future_complete_rust_buffer(
        ulong handle, ref UniffiRustCallStatus outError
    );
    /// <summary>
    /// Finishes a future that carries no value; outError is the only outcome to inspect.
    /// </summary>
    [DllImport("zenlerio_ffi",
        EntryPoint = "ffi_zenlerio_ffi_rust_future_complete_void",
        ExactSpelling = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ffi_zenlerio_ffi_rust_future_complete_void(
        ulong handle, ref UniffiRustCallStatus outError
    );
}
