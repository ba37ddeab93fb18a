/*
 * Exposes the native zenlerio_ffi library to C# as static methods that cover the server and client
 * setup, app-lock and passphrase limits, location helpers, the news reader and app updates. Each
 * method lowers its arguments through FfiConverter instances and then calls one _UniFFILib entry
 * point. Synchronous methods wrap that call in _UniffiHelpers.RustCall and lift the value it
 * returns. Async methods pass the future-starting call, together with a poll, complete and free
 * trio, to _UniFFIAsync.UniffiRustCallAsync. They end with either FfiConverterTypeZenlerioError,
 * which turns failures into ZenlerioError, or NullCallStatusErrorHandler.
 */
namespace uniffi.zenlerio_ffi;

using System;
using System.Buffers;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

/// <summary>
/// Holds no fields or state, so the methods can be called in any order. Only the NewsSettings
/// values that callers pass from one news call to the next link them, and that threading is up to
/// the caller.
/// </summary>
static class ZenlerioFfiMethods {
    /// <summary>
    /// The server string is lowered before the native call starts the future. The ServerInfo record
    /// then comes back in a RustBuffer, so this uses the rust_buffer trio and a ServerInfo lift.
    /// </summary>
    public static async Task<ServerInfo> CheckServer(String server) {
            // The first argument only starts the native future and yields its handle. The next
            // three delegates must match the future's result type, and so must the lift. Changing
            // the return type therefore means changing all four together, or the result bytes are
            // read wrongly.
            return await _UniFFIAsync.UniffiRustCallAsync(
            _UniFFILib.uniffi_zenlerio_ffi_fn_func_check_server(
        FfiConverterString.INSTANCE.Lower(server)),
        (future, callback, continuation) => _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_rust_buffer(future, callback, continuation),
        (future, ref status) => _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_rust_buffer(future, ref status),
        _UniFFILib.ffi_zenlerio_ffi_rust_future_free_rust_buffer,
        (result) => FfiConverterTypeServerInfo.INSTANCE.Lift(result),
        FfiConverterTypeZenlerioError.INSTANCE);
    }
    /// <summary>
    /// Plain RustCall gets no error converter, so this version string has no ZenlerioError path.
    /// The call takes no arguments, so only the status is passed by ref.
    /// </summary>
    public static String CoreVersion() {
            return FfiConverterString.INSTANCE.Lift(
            _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) =>
        _UniFFILib.uniffi_zenlerio_ffi_fn_func_core_version(ref _status)));
    }
    /// <summary>
    /// The client handle comes back from the future as a u64 and is lifted into a ZenlerioClient. That
    /// is why this uses the u64 poll, complete and free trio, not the rust_buffer one. Null
    /// passphrase or server are sent as absent optionals, not as empty strings.
    /// </summary>
    public static async Task<ZenlerioClient> CreateClient(String dataDir, String? passphrase, String? server) {
            // The lift here turns the returned u64 into a ZenlerioClient object. Swapping in a
            // rust_buffer lift would misread that number as buffer data.
            return await _UniFFIAsync.UniffiRustCallAsync(
            _UniFFILib.uniffi_zenlerio_ffi_fn_func_create_client(
        FfiConverterString.INSTANCE.Lower(dataDir),FfiConverterOptionalString.INSTANCE.Lower(passphrase),FfiConverterOptionalString.INSTANCE.Lower(server)),
        (future, callback, continuation) => _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_u64(future, callback, continuation),
        (future, ref status) => _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_u64(future, ref status),
        _UniFFILib.ffi_zenlerio_ffi_rust_future_free_u64,
        (result) => FfiConverterTypeZenlerioClient.INSTANCE.Lift(result),
        FfiConverterTypeZenlerioError.INSTANCE);
    }
    /// <summary>
    /// Same shape as CoreVersion: no input is lowered, and the native string is lifted from the
    /// RustCall result.
    /// </summary>
    public static String DefaultServer() {
            return FfiConverterString.INSTANCE.Lift(
            _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) =>
        _UniFFILib.uniffi_zenlerio_ffi_fn_func_default_server(ref _status)));
    }
    /// <summary>
    /// Uses the same u64 trio and client lift as CreateClient, so both return the same kind of
    /// ZenlerioClient. Here session and dataDir are required strings and only passphrase is
    /// optional. A null passphrase is lowered as an absent optional.
    /// </summary>
    public static async Task<ZenlerioClient> RestoreClient(String session, String dataDir, String? passphrase) {
            return await _UniFFIAsync.UniffiRustCallAsync(
            _UniFFILib.uniffi_zenlerio_ffi_fn_func_restore_client(
        FfiConverterString.INSTANCE.Lower(session),FfiConverterString.INSTANCE.Lower(dataDir),FfiConverterOptionalString.INSTANCE.Lower(passphrase)),
        (future, callback, continuation) => _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_u64(future, callback, continuation),
        (future, ref status) => _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_u64(future, ref status),
        _UniFFILib.ffi_zenlerio_ffi_rust_future_free_u64,
        (result) => FfiConverterTypeZenlerioClient.INSTANCE.Lift(result),
        FfiConverterTypeZenlerioError.INSTANCE);
    }
    /// <summary>
    /// The pin is lowered as a string, and the allow or deny rule lives entirely on the native
    /// side. Because this uses plain RustCall, a rejected pin shows up as false, never as
    /// ZenlerioError.
    /// </summary>
    public static Boolean AppLockPinAllowed(String pin) {
            return FfiConverterBoolean.INSTANCE.Lift(
            _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) =>
        _UniFFILib.uniffi_zenlerio_ffi_fn_func_app_lock_pin_allowed(FfiConverterString.INSTANCE.Lower(pin), ref _status)));
    }
    /// <summary>
    /// One of several parameterless constant getters. Reading the limit at runtime keeps UI hints
    /// tied to the number the native library reports, rather than to a copy in C#.
    /// </summary>
    public static UInt32 AppLockPinLength() {
            return FfiConverterUInt32.INSTANCE.Lift(
            _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) =>
        _UniFFILib.uniffi_zenlerio_ffi_fn_func_app_lock_pin_length(ref _status)));
    }
    /// <summary>
    /// Another parameterless UInt32 getter lifted through FfiConverterUInt32. It has no
    /// ZenlerioError path because it uses plain RustCall.
    /// </summary>
    public static UInt32 AppLockWipeAttempts() {
            return FfiConverterUInt32.INSTANCE.Lift(
            _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) =>
        _UniFFILib.uniffi_zenlerio_ffi_fn_func_app_lock_wipe_attempts(ref _status)));
    }
    /// <summary>
    /// Both the language tag and the version ceiling are lowered before the call. The returned
    /// sequence is lifted into a ReleaseNotes array, which is empty when the native side returns no
    /// entries.
    /// </summary>
    public static ReleaseNotes[] Changelog(String lang, UInt32 upToVersionCode) {
            return FfiConverterSequenceTypeReleaseNotes.INSTANCE.Lift(
            _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) =>
        _UniFFILib.uniffi_zenlerio_ffi_fn_func_changelog(FfiConverterString.INSTANCE.Lower(lang),FfiConverterUInt32.INSTANCE.Lower(upToVersionCode), ref _status)));
    }
    /// <summary>
    /// Pair this minimum with RecommendedPassphraseChars: the first is the floor, the second the
    /// suggested length, and both come from the native side.
    /// </summary>
    public static UInt32 MinPassphraseChars() {
            return FfiConverterUInt32.INSTANCE.Lift(
            _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) =>
        _UniFFILib.uniffi_zenlerio_ffi_fn_func_min_passphrase_chars(ref _status)));
    }
    /// <summary>
    /// The method shares its name with its return type, but the return type still refers to the
    /// PassphraseStrength type. The strength rating is computed natively from the lowered
    /// passphrase.
    /// </summary>
    public static PassphraseStrength PassphraseStrength(String passphrase) {
            return FfiConverterTypePassphraseStrength.INSTANCE.Lift(
            _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) =>
        _UniFFILib.uniffi_zenlerio_ffi_fn_func_passphrase_strength(FfiConverterString.INSTANCE.Lower(passphrase), ref _status)));
    }
    /// <summary>
    /// Parameterless UInt32 getter, the companion of MinPassphraseChars. It uses plain RustCall, so
    /// it has no typed error.
    /// </summary>
    public static UInt32 RecommendedPassphraseChars() {
            return FfiConverterUInt32.INSTANCE.Lift(
            _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) =>
        _UniFFILib.uniffi_zenlerio_ffi_fn_func_recommended_passphrase_chars(ref _status)));
    }
    /// <summary>
    /// The label and the url are both sent to the native side. An absent optional from native code
    /// lifts to null, so callers must handle null as "no LinkCheck result".
    /// </summary>
    public static LinkCheck? CheckLink(String label, String url) {
            return FfiConverterOptionalTypeLinkCheck.INSTANCE.Lift(
            _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) =>
        _UniFFILib.uniffi_zenlerio_ffi_fn_func_check_link(FfiConverterString.INSTANCE.Lower(label),FfiConverterString.INSTANCE.Lower(url), ref _status)));
    }
    /// <summary>
    /// The location and the area are both lowered, and a new GeoLocation is lifted from the result.
    /// Use the returned value, not the argument, as the blurred location.
    /// </summary>
    public static GeoLocation BlurLocation(GeoLocation location, LocationArea area) {
            return FfiConverterTypeGeoLocation.INSTANCE.Lift(
            _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) =>
        _UniFFILib.uniffi_zenlerio_ffi_fn_func_blur_location(FfiConverterTypeGeoLocation.INSTANCE.Lower(location),FfiConverterTypeLocationArea.INSTANCE.Lower(area), ref _status)));
    }
    /// <summary>
    /// Turns a LiveLength value into a duration in milliseconds. UInt64 is used so long durations
    /// do not overflow a 32-bit count.
    /// </summary>
    public static UInt64 LiveLengthMs(LiveLength length) {
            return FfiConverterUInt64.INSTANCE.Lift(
            _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) =>
        _UniFFILib.uniffi_zenlerio_ffi_fn_func_live_length_ms(FfiConverterTypeLiveLength.INSTANCE.Lower(length), ref _status)));
    }
    /// <summary>
    /// A URI that yields no location comes back as an absent optional and lifts to null, not as an
    /// exception. The reason is that this is a plain RustCall with no error converter.
    /// </summary>
    public static GeoLocation? ParseGeoUri(String uri) {
            return FfiConverterOptionalTypeGeoLocation.INSTANCE.Lift(
            _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) =>
        _UniFFILib.uniffi_zenlerio_ffi_fn_func_parse_geo_uri(FfiConverterString.INSTANCE.Lower(uri), ref _status)));
    }
    /// <summary>
    /// The optional converter lowers a null last as an absent fix, so the first fix can be checked
    /// before any earlier one exists. The send-or-skip decision is made natively from both fixes,
    /// the area and the room count.
    /// </summary>
    public static Boolean ShouldSendLiveLocation(LocationFix? last, LocationFix fix, LocationArea area, UInt32 rooms) {
            return FfiConverterBoolean.INSTANCE.Lift(
            _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) =>
        _UniFFILib.uniffi_zenlerio_ffi_fn_func_should_send_live_location(FfiConverterOptionalTypeLocationFix.INSTANCE.Lower(last),FfiConverterTypeLocationFix.INSTANCE.Lower(fix),FfiConverterTypeLocationArea.INSTANCE.Lower(area),FfiConverterUInt32.INSTANCE.Lower(rooms), ref _status)));
    }
    /// <summary>
    /// The only synchronous call here built with RustCallWithError, so it can throw ZenlerioError.
    /// NewsRemoveCustomFeed uses plain RustCall and cannot. Both return a new NewsSettings; persist
    /// it with NewsSaveSettings for the change to be stored.
    /// </summary>
    public static NewsSettings NewsAddCustomFeed(NewsSettings settings, String url) {
            // RustCallWithError takes the error converter before the call delegate. A failing
            // status throws while the argument to Lift is being evaluated, so no NewsSettings is
            // lifted in that case.
            return FfiConverterTypeNewsSettings.INSTANCE.Lift(
            _UniffiHelpers.RustCallWithError(FfiConverterTypeZenlerioError.INSTANCE,
        (ref UniffiRustCallStatus _status) =>
    _UniFFILib.uniffi_zenlerio_ffi_fn_func_news_add_custom_feed(FfiConverterTypeNewsSettings.INSTANCE.Lower(settings),FfiConverterString.INSTANCE.Lower(url), ref _status)));
    }
    /// <summary>
    /// A missing article comes back as an absent optional and lifts to null. Other failures still
    /// surface as ZenlerioError through the converter.
    /// </summary>
    public static async Task<NewsArticleItem?> NewsArticle(String dir, String id) {
            return await _UniFFIAsync.UniffiRustCallAsync(
            _UniFFILib.uniffi_zenlerio_ffi_fn_func_news_article(
        FfiConverterString.INSTANCE.Lower(dir),FfiConverterString.INSTANCE.Lower(id)),
        (future, callback, continuation) => _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_rust_buffer(future, callback, continuation),
        (future, ref status) => _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_rust_buffer(future, ref status),
        _UniFFILib.ffi_zenlerio_ffi_rust_future_free_rust_buffer,
        (result) => FfiConverterOptionalTypeNewsArticleItem.INSTANCE.Lift(result),
        FfiConverterTypeZenlerioError.INSTANCE);
    }
    /// <summary>
    /// The future yields no value, so this uses the void trio and the overload without a lift
    /// delegate. Only completion or a ZenlerioError reaches the caller.
    /// </summary>
    public static async Task NewsClear(String dir) {
            await _UniFFIAsync.UniffiRustCallAsync(
            _UniFFILib.uniffi_zenlerio_ffi_fn_func_news_clear(
        FfiConverterString.INSTANCE.Lower(dir)),
        (future, callback, continuation) => _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(future, callback, continuation),
        (future, ref status) => _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(future, ref status),
        _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void,
        FfiConverterTypeZenlerioError.INSTANCE);
    }
    /// <summary>
    /// Synchronous and parameterless, with no ZenlerioError path because it is a plain RustCall.
    /// </summary>
    public static Boolean NewsCustomFeedsAvailable() {
            return FfiConverterBoolean.INSTANCE.Lift(
            _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) =>
        _UniFFILib.uniffi_zenlerio_ffi_fn_func_news_custom_feeds_available(ref _status)));
    }
    /// <summary>
    /// Native failures here go to NullCallStatusErrorHandler rather than the ZenlerioError converter,
    /// so a failed image fetch does not surface as a typed ZenlerioError. Callers should branch on the
    /// returned Boolean instead of catching ZenlerioError.
    /// </summary>
    public static async Task<Boolean> NewsFetchImage(String dir, String baseUrl, String publicKey, String file) {
            // A Boolean crosses the boundary as an i8, which is why the i8 poll, complete and free
            // trio is paired with the Boolean lift. The baseUrl and publicKey pair matches the one
            // NewsRefresh takes.
            return await _UniFFIAsync.UniffiRustCallAsync(
            _UniFFILib.uniffi_zenlerio_ffi_fn_func_news_fetch_image(
        FfiConverterString.INSTANCE.Lower(dir),FfiConverterString.INSTANCE.Lower(baseUrl),FfiConverterString.INSTANCE.Lower(publicKey),FfiConverterString.INSTANCE.Lower(file)),
        (future, callback, continuation) => _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_i8(future, callback, continuation),
        (future, ref status) => _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_i8(future, ref status),
        _UniFFILib.ffi_zenlerio_ffi_rust_future_free_i8,
        (result) => FfiConverterBoolean.INSTANCE.Lift(result),
        NullCallStatusErrorHandler.INSTANCE);
    }
    /// <summary>
    /// Null means no cached image path was returned for this file. Errors use
    /// NullCallStatusErrorHandler, so this does not raise ZenlerioError either.
    /// </summary>
    public static async Task<String?> NewsImagePath(String dir, String file) {
            // The optional string is serialised in a RustBuffer, so this uses the rust_buffer trio
            // even though the C# result is a nullable string.
            return await _UniFFIAsync.UniffiRustCallAsync(
            _UniFFILib.uniffi_zenlerio_ffi_fn_func_news_image_path(
        FfiConverterString.INSTANCE.Lower(dir),FfiConverterString.INSTANCE.Lower(file)),
        (future, callback, continuation) => _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_rust_buffer(future, callback, continuation),
        (future, ref status) => _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_rust_buffer(future, ref status),
        _UniFFILib.ffi_zenlerio_ffi_rust_future_free_rust_buffer,
        (result) => FfiConverterOptionalString.INSTANCE.Lift(result),
        NullCallStatusErrorHandler.INSTANCE);
    }
    /// <summary>
    /// Takes the current NewsSettings along with the directory. A failed load throws ZenlerioError
    /// through the converter rather than returning empty data.
    /// </summary>
    public static async Task<NewsFeedData> NewsLoad(String dir, NewsSettings settings) {
            return await _UniFFIAsync.UniffiRustCallAsync(
            _UniFFILib.uniffi_zenlerio_ffi_fn_func_news_load(
        FfiConverterString.INSTANCE.Lower(dir),FfiConverterTypeNewsSettings.INSTANCE.Lower(settings)),
        (future, callback, continuation) => _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_rust_buffer(future, callback, continuation),
        (future, ref status) => _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_rust_buffer(future, ref status),
        _UniFFILib.ffi_zenlerio_ffi_rust_future_free_rust_buffer,
        (result) => FfiConverterTypeNewsFeedData.INSTANCE.Lift(result),
        FfiConverterTypeZenlerioError.INSTANCE);
    }
    /// <summary>
    /// Uses NullCallStatusErrorHandler, so loading settings does not surface ZenlerioError to the
    /// caller, unlike NewsLoad and NewsSaveSettings.
    /// </summary>
    public static async Task<NewsSettings> NewsLoadSettings(String dir) {
            // The NewsSettings lifted here is what NewsLoad, NewsReadFull, NewsRefresh and the
            // custom-feed helpers expect as their settings argument.
            return await _UniFFIAsync.UniffiRustCallAsync(
            _UniFFILib.uniffi_zenlerio_ffi_fn_func_news_load_settings(
        FfiConverterString.INSTANCE.Lower(dir)),
        (future, callback, continuation) => _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_rust_buffer(future, callback, continuation),
        (future, ref status) => _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_rust_buffer(future, ref status),
        _UniFFILib.ffi_zenlerio_ffi_rust_future_free_rust_buffer,
        (result) => FfiConverterTypeNewsSettings.INSTANCE.Lift(result),
        NullCallStatusErrorHandler.INSTANCE);
    }
    /// <summary>
    /// Completes with no value through the void trio. A failure throws ZenlerioError, unlike
    /// NewsReadIds, which reads the ids with no typed error.
    /// </summary>
    public static async Task NewsMarkRead(String dir, String id) {
            await _UniFFIAsync.UniffiRustCallAsync(
            _UniFFILib.uniffi_zenlerio_ffi_fn_func_news_mark_read(
        FfiConverterString.INSTANCE.Lower(dir),FfiConverterString.INSTANCE.Lower(id)),
        (future, callback, continuation) => _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(future, callback, continuation),
        (future, ref status) => _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(future, ref status),
        _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void,
        FfiConverterTypeZenlerioError.INSTANCE);
    }
    /// <summary>
    /// The id picks the article, and settings travel with it. The result is lifted as a sequence,
    /// so an article with no blocks yields an empty array, not null.
    /// </summary>
    public static async Task<NewsBlockItem[]> NewsReadFull(String dir, String id, NewsSettings settings) {
            return await _UniFFIAsync.UniffiRustCallAsync(
            _UniFFILib.uniffi_zenlerio_ffi_fn_func_news_read_full(
        FfiConverterString.INSTANCE.Lower(dir),FfiConverterString.INSTANCE.Lower(id),FfiConverterTypeNewsSettings.INSTANCE.Lower(settings)),
        (future, callback, continuation) => _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_rust_buffer(future, callback, continuation),
        (future, ref status) => _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_rust_buffer(future, ref status),
        _UniFFILib.ffi_zenlerio_ffi_rust_future_free_rust_buffer,
        (result) => FfiConverterSequenceTypeNewsBlockItem.INSTANCE.Lift(result),
        FfiConverterTypeZenlerioError.INSTANCE);
    }
    /// <summary>
    /// Another call using NullCallStatusErrorHandler; it returns the read ids without a ZenlerioError
    /// path.
    /// </summary>
    public static async Task<String[]> NewsReadIds(String dir) {
            // The returned array comes from FfiConverterSequenceString; no read ids gives an empty
            // array.
            return await _UniFFIAsync.UniffiRustCallAsync(
            _UniFFILib.uniffi_zenlerio_ffi_fn_func_news_read_ids(
        FfiConverterString.INSTANCE.Lower(dir)),
        (future, callback, continuation) => _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_rust_buffer(future, callback, continuation),
        (future, ref status) => _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_rust_buffer(future, ref status),
        _UniFFILib.ffi_zenlerio_ffi_rust_future_free_rust_buffer,
        (result) => FfiConverterSequenceString.INSTANCE.Lift(result),
        NullCallStatusErrorHandler.INSTANCE);
    }
    /// <summary>
    /// The baseUrl and publicKey are the same pair that NewsFetchImage takes, and the settings are
    /// lowered as a whole record. A failure throws ZenlerioError instead of producing a
    /// NewsRefreshResult.
    /// </summary>
    public static async Task<NewsRefreshResult> NewsRefresh(String dir, String baseUrl, String publicKey, NewsSettings settings) {
            return await _UniFFIAsync.UniffiRustCallAsync(
            _UniFFILib.uniffi_zenlerio_ffi_fn_func_news_refresh(
        FfiConverterString.INSTANCE.Lower(dir),FfiConverterString.INSTANCE.Lower(baseUrl),FfiConverterString.INSTANCE.Lower(publicKey),FfiConverterTypeNewsSettings.INSTANCE.Lower(settings)),
        (future, callback, continuation) => _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_rust_buffer(future, callback, continuation),
        (future, ref status) => _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_rust_buffer(future, ref status),
        _UniFFILib.ffi_zenlerio_ffi_rust_future_free_rust_buffer,
        (result) => FfiConverterTypeNewsRefreshResult.INSTANCE.Lift(result),
        FfiConverterTypeZenlerioError.INSTANCE);
    }
    /// <summary>
    /// Plain RustCall: no ZenlerioError is decoded here. The returned settings must still be passed to
    /// NewsSaveSettings to be stored.
    /// </summary>
    public static NewsSettings NewsRemoveCustomFeed(NewsSettings settings, String url) {
            return FfiConverterTypeNewsSettings.INSTANCE.Lift(
            _UniffiHelpers.RustCall((ref UniffiRustCallStatus _status) =>
        _UniFFILib.uniffi_zenlerio_ffi_fn_func_news_remove_custom_feed(FfiConverterTypeNewsSettings.INSTANCE.Lower(settings),FfiConverterString.INSTANCE.Lower(url), ref _status)));
    }
    /// <summary>
    /// Completes with no value. The only sign of a failed save is the ZenlerioError that the
    /// converter raises, so callers that need to know must catch it.
    /// </summary>
    public static async Task NewsSaveSettings(String dir, NewsSettings settings) {
            await _UniFFIAsync.UniffiRustCallAsync(
            _UniFFILib.uniffi_zenlerio_ffi_fn_func_news_save_settings(
        FfiConverterString.INSTANCE.Lower(dir),FfiConverterTypeNewsSettings.INSTANCE.Lower(settings)),
        (future, callback, continuation) => _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(future, callback, continuation),
        (future, ref status) => _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(future, ref status),
        _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void,
        FfiConverterTypeZenlerioError.INSTANCE);
    }
    /// <summary>
    /// Uses NullCallStatusErrorHandler, so listing saved articles does not raise ZenlerioError.
    /// </summary>
    public static async Task<NewsArticleItem[]> NewsSaved(String dir) {
            // The saved articles are lifted as a sequence, so an empty list comes back as an empty
            // array.
            return await _UniFFIAsync.UniffiRustCallAsync(
            _UniFFILib.uniffi_zenlerio_ffi_fn_func_news_saved(
        FfiConverterString.INSTANCE.Lower(dir)),
        (future, callback, continuation) => _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_rust_buffer(future, callback, continuation),
        (future, ref status) => _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_rust_buffer(future, ref status),
        _UniFFILib.ffi_zenlerio_ffi_rust_future_free_rust_buffer,
        (result) => FfiConverterSequenceTypeNewsArticleItem.INSTANCE.Lift(result),
        NullCallStatusErrorHandler.INSTANCE);
    }
    public static async Task<Boolean> NewsToggleSaved(String dir, String id) {
            // Returns a Boolean through the i8 trio. Unlike NewsSaved, failures here are decoded
            // into ZenlerioError.
            return await _UniFFIAsync.UniffiRustCallAsync(
            _UniFFILib.uniffi_zenlerio_ffi_fn_func_news_toggle_saved(
        FfiConverterString.INSTANCE.Lower(dir),FfiConverterString.INSTANCE.Lower(id)),
        (future, callback, continuation) => _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_i8(future, callback, continuation),
        (future, ref status) => _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_i8(future, ref status),
        _UniFFILib.ffi_zenlerio_ffi_rust_future_free_i8,
        (result) => FfiConverterBoolean.INSTANCE.Lift(result),
        FfiConverterTypeZenlerioError.INSTANCE);
    }
    /// <summary>
    /// No available update comes back as an absent optional and lifts to null. Both codes are
    /// lowered as UInt32, alongside the language tag.
    /// </summary>
    public static async Task<AppUpdate?> CheckForUpdate(UInt32 currentCode, UInt32 sdk, String lang) {
            return await _UniFFIAsync.UniffiRustCallAsync(
            _UniFFILib.uniffi_zenlerio_ffi_fn_func_check_for_update(
        FfiConverterUInt32.INSTANCE.Lower(currentCode),FfiConverterUInt32.INSTANCE.Lower(sdk),FfiConverterString.INSTANCE.Lower(lang)),
        (future, callback, continuation) => _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_rust_buffer(future, callback, continuation),
        (future, ref status) => _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_rust_buffer(future, ref status),
        _UniFFILib.ffi_zenlerio_ffi_rust_future_free_rust_buffer,
        (result) => FfiConverterOptionalTypeAppUpdate.INSTANCE.Lift(result),
        FfiConverterTypeZenlerioError.INSTANCE);
    }
    /// <summary>
    /// Same result handling as CheckForUpdate, but it takes no sdk argument; null again means no
    /// update.
    /// </summary>
    public static async Task<AppUpdate?> CheckForWindowsUpdate(UInt32 currentCode, String lang) {
            return await _UniFFIAsync.UniffiRustCallAsync(
            _UniFFILib.uniffi_zenlerio_ffi_fn_func_check_for_windows_update(
        FfiConverterUInt32.INSTANCE.Lower(currentCode),FfiConverterString.INSTANCE.Lower(lang)),
        (future, callback, continuation) => _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_rust_buffer(future, callback, continuation),
        (future, ref status) => _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_rust_buffer(future, ref status),
        _UniFFILib.ffi_zenlerio_ffi_rust_future_free_rust_buffer,
        (result) => FfiConverterOptionalTypeAppUpdate.INSTANCE.Lift(result),
        FfiConverterTypeZenlerioError.INSTANCE);
    }
    /// <summary>
    /// The listener is lowered through its own converter, so the native download can call back into
    /// it while the task runs. The task itself yields no value, only completion or ZenlerioError.
    /// </summary>
    public static async Task DownloadAppUpdate(AppUpdate update, String target, DownloadListener listener) {
            await _UniFFIAsync.UniffiRustCallAsync(
            _UniFFILib.uniffi_zenlerio_ffi_fn_func_download_app_update(
        FfiConverterTypeAppUpdate.INSTANCE.Lower(update),FfiConverterString.INSTANCE.Lower(target),FfiConverterTypeDownloadListener.INSTANCE.Lower(listener)),
        (future, callback, continuation) => _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_void(future, callback, continuation),
        (future, ref status) => _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_void(future, ref status),
        _UniFFILib.ffi_zenlerio_ffi_rust_future_free_void,
        FfiConverterTypeZenlerioError.INSTANCE);
    }
    /// <summary>
    /// The check result crosses as an i8 and is lifted to a Boolean. A false result differs from a
    /// thrown ZenlerioError, so callers must handle both outcomes.
    /// </summary>
    public static async Task<Boolean> VerifyAppUpdate(AppUpdate update, String path) {
            return await _UniFFIAsync.UniffiRustCallAsync(
            _UniFFILib.uniffi_zenlerio_ffi_fn_func_verify_app_update(
        FfiConverterTypeAppUpdate.INSTANCE.Lower(update),FfiConverterString.INSTANCE.Lower(path)),
        (future, callback, continuation) => _UniFFILib.ffi_zenlerio_ffi_rust_future_poll_i8(future, callback, continuation),
        (future, ref status) => _UniFFILib.ffi_zenlerio_ffi_rust_future_complete_i8(future, ref status),
        _UniFFILib.ffi_zenlerio_ffi_rust_future_free_i8,
        (result) => FfiConverterBoolean.INSTANCE.Lift(result),
        FfiConverterTypeZenlerioError.INSTANCE);
    }

}
