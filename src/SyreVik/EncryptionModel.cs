using Microsoft.UI.Dispatching;
using uniffi.zenlerio_ffi;

namespace SyreVik;

/// <summary>The cross-signing state of the session, plus incoming
/// verification requests, kept as observers so the session bar can
/// react the moment we sign in.</summary>
internal sealed class EncryptionModel
{
    ZenlerioClient? client;
    DispatcherQueue? dispatcher;
    TaskHandle? infoTask, requestTask;

    /// <summary>The last report from the SDK; <c>null</c> until it speaks.</summary>
    public EncryptionInfo? Info { get; private set; }

    /// <summary>Fires when <see cref="Info"/> changes.</summary>
    public event Action? Changed;

    /// <summary>Fires when another of our own devices asks to verify us.</summary>
    public event Action<Verification>? IncomingVerification;

    /// <summary>Starts watching <paramref name="owner"/>; call again when
    /// a new one replaces it.</summary>
    public void Attach(ZenlerioClient owner, DispatcherQueue queue)
    {
        // Cancels the previous client's observers first, so an old session's reports stop
        // arriving.
        Detach();
        client = owner;
        dispatcher = queue;
        try
        {
            // If either call throws, Info stays null; an infoTask started before the throw keeps
            // running.
            infoTask = owner.ObserveEncryption(new InfoWatcher(this));
            requestTask = owner.ObserveVerificationRequests(
                new RequestWatcher(this));
        }
        catch (ZenlerioException) { /* no session, no encryption */ }
    }

    /// <summary>Stops watching; the module was left behind.</summary>
    public void Detach()
    {
        infoTask?.Cancel();
        requestTask?.Cancel();
        infoTask = requestTask = null;
        client = null;
        Info = null;
        // Fires even when nothing was attached, so listeners always see Info reset to null.
        Changed?.Invoke();
    }

    /// <summary>Verifiable but not verified: the bar wears a badge.</summary>
    public bool NeedsVerification =>
        Info is { DeviceVerified: false } info
            && (info.CanRecover || info.CanVerifyWithDevice);

    /// <summary>Applies a report from any thread.</summary>
    public void Set(EncryptionInfo info)
    {
        // A report equal to Info by == is dropped without raising Changed.
        if (info == Info) return;
        Info = info;
        Changed?.Invoke();
    }

    /// <summary>
    /// SDK callbacks arrive off the UI thread; they are dropped until Attach has supplied a
    /// dispatcher.
    /// </summary>
    void Receive(EncryptionInfo info) =>
        dispatcher?.TryEnqueue(() => Set(info));

    void Request(Verification verification) =>
        dispatcher?.TryEnqueue(() =>
        {
            // Checked on the UI thread at delivery, so a request arriving during an open dialog is
            // declined, not queued.
            if (VerificationDialog.IsActive)
                _ = Decline(verification);    // one at a time
            else
                IncomingVerification?.Invoke(verification);
        });

    static async Task Decline(Verification verification)
    {
        // Cancel fails if the other side already ended the request.
        try { await verification.Cancel(); }
        catch (ZenlerioException) { /* already gone */ }
    }

    sealed class InfoWatcher(EncryptionModel model) : EncryptionListener
    {
        public void OnUpdate(EncryptionInfo info) => model.Receive(info);
    }

    sealed class RequestWatcher(EncryptionModel model)
        : VerificationRequestListener
    {
        public void OnRequest(Verification verification) =>
            model.Request(verification);
    }
}
