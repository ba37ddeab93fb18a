/*
 * Runs one verification in a single content dialog whose text, emoji grid and buttons are redrawn
 * from the current step. Steps come from the core through a Watcher and are queued onto the
 * dialog's thread. There Render stores the step, asks Describe for the wording, the buttons and
 * whether the walk is over, and redraws. Button presses go through Act, which runs one call on the
 * Verification and then redraws from whatever step is current. Closing the dialog before the walk
 * is over cancels the verification, and the finally block stops observing and clears IsActive.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using uniffi.zenlerio_ffi;

namespace SyreVik;

/// <summary>
/// Walks one verification with another device or person: accept the request, compare the emoji,
/// confirm or report a mismatch. Only one runs at a time; while it is open, other requests are
/// declined (EncryptionModel asks IsActive).
/// </summary>
internal static class VerificationDialog
{
    /// <summary>
    /// Set and cleared only by Show; StartSelf and Show both return at once while it is true, so a
    /// second verification never opens a second dialog.
    /// </summary>
    public static bool IsActive { get; private set; }

    /// <summary>Asks this account's other devices to verify this one, then walks the request.</summary>
    public static async Task StartSelf(XamlRoot root, ZenlerioClient client)
    {
        if (IsActive) return;
        Verification verification;
        try
        {
            // The request is made before any dialog exists, so a failure gets its own close-only
            // dialog and Show is never reached.
            verification = await client.RequestSelfVerification();
        }
        catch (ZenlerioException error)
        {
            await Dialogs.Create(root, Loc.T("Ověření zařízení", "Verify device"), AppModel.ErrorText(error), null,
                Loc.T("Zavřít", "Close")).ShowQueued();
            return;
        }
        await Show(root, verification, null, new VerificationStep.Requested());
    }

    /// <summary>What a step says, what the primary button does, and whether the walk is over.</summary>
    internal static (string Text, string? Primary, bool Finished) Describe(VerificationStep step, string? who)
    {
        var other = who ?? Loc.T("druhém zařízení", "the other device");
        // Arms are tried in order, so Cancelled with ByUs true must stay above the general
        // Cancelled arm; a cancel from the other side with reason x falls to the second arm and
        // names x. Only Incoming and Emojis get a primary button, and only Done and the two
        // Cancelled arms end the walk; any other step gets empty text and keeps it open.
        return step switch
        {
            VerificationStep.Requested => (Loc.T(
                $"Čekám, až žádost přijmeš na {other}.",
                $"Waiting for the request to be accepted on {other}."), null, false),
            VerificationStep.Incoming => (who is null
                ? Loc.T("Jiné tvoje zařízení chce ověřit toto zařízení.", "Another of your devices wants to verify this one.")
                : Loc.T($"{who} tě chce ověřit.", $"{who} wants to verify you."),
                Loc.T("Přijmout", "Accept"), false),
            VerificationStep.Ready or VerificationStep.Starting => (Loc.T("Připravuji porovnání…", "Preparing the comparison…"), null, false),
            VerificationStep.Emojis => (Loc.T(
                "Zkontroluj, že druhá strana vidí stejné obrázky ve stejném pořadí.",
                "Check that the other side shows the same pictures in the same order."),
                Loc.T("Shodují se", "They match"), false),
            VerificationStep.Confirmed => (Loc.T("Čekám na potvrzení druhé strany…", "Waiting for the other side to confirm…"), null, false),
            VerificationStep.Done => (Loc.T("Ověřeno. Šifrované zprávy jsou teď dostupné.", "Verified. Encrypted messages are now available."), null, true),
            VerificationStep.Cancelled { ByUs: true } => (Loc.T("Ověření bylo zrušeno.", "The verification was cancelled."), null, true),
            VerificationStep.Cancelled cancelled => (Loc.T(
                $"Druhá strana ověření zrušila ({cancelled.Reason}).",
                $"The other side cancelled the verification ({cancelled.Reason})."), null, true),
            _ => ("", null, false),
        };
    }

    /// <summary>Walks a verification from the given step until it is done or cancelled.</summary>
    public static async Task Show(XamlRoot root, Verification verification, string? who, VerificationStep initial)
    {
        if (IsActive) return;
        IsActive = true;
        var text = new TextBlock { TextWrapping = TextWrapping.Wrap };
        var emoji = new VariableSizedWrapGrid { Orientation = Orientation.Horizontal, MaximumRowsOrColumns = 4, ItemWidth = 100 };
        var content = new StackPanel { Spacing = 12, Width = 420 };
        content.Children.Add(text);
        content.Children.Add(emoji);
        var dialog = Dialogs.Create(root, Loc.T("Ověření", "Verification"), content, null);
        VerificationStep step = initial;
        bool finished = false, busy = false;

        void Render(VerificationStep next)
        {
            step = next;
            var (line, primary, over) = Describe(next, who);
            finished = over;
            text.Text = line;
            emoji.Children.Clear();
            if (next is VerificationStep.Emojis shown)
                foreach (var e in shown.EmojisValue)
                {
                    var cell = new StackPanel { Margin = new Thickness(4) };
                    cell.Children.Add(new TextBlock { Text = e.Symbol, FontSize = 32, HorizontalAlignment = HorizontalAlignment.Center });
                    cell.Children.Add(new TextBlock { Text = e.Description, FontSize = 12, HorizontalAlignment = HorizontalAlignment.Center });
                    emoji.Children.Add(cell);
                }
            // An empty text hides the button, so steps without a primary action show none at all.
            dialog.PrimaryButtonText = primary ?? "";
            // busy keeps the button disabled while a call from Act runs, even if a new step is
            // rendered meanwhile.
            dialog.IsPrimaryButtonEnabled = primary is not null && !busy;
            dialog.SecondaryButtonText = next is VerificationStep.Emojis ? Loc.T("Neshodují se", "They don't match") : "";
            dialog.CloseButtonText = over ? Loc.T("Zavřít", "Close") : Loc.T("Zrušit", "Cancel");
            // Started without waiting. Render can run more than once for Done, for example again
            // at the end of Act, and each time starts another Refresh.
            if (next is VerificationStep.Done && verification.IsSelfVerification()) _ = Refresh();
        }

        // Each press runs one call; the dialog stays open for the steps that follow.
        async Task Act(ContentDialogButtonClickEventArgs args, Func<Task> action)
        {
            args.Cancel = true;
            // The deferral makes the dialog wait for the call before acting on the press, and
            // Cancel stays true, so the press never closes it.
            var deferral = args.GetDeferral();
            busy = true;
            dialog.IsPrimaryButtonEnabled = false;
            string? problem = null;
            // Only ZenlerioException becomes text; its message replaces the step text after the
            // redraw below.
            try { await action(); }
            catch (ZenlerioException error) { problem = AppModel.ErrorText(error); }
            busy = false;
            // The step now (which may have come while busy) decides the buttons again.
            Render(step);
            if (problem is not null) text.Text = problem;
            deferral.Complete();
        }

        // Only Incoming and Emojis enable the primary button, so any other step here means the
        // emoji were confirmed.
        dialog.PrimaryButtonClick += async (_, args) => await Act(args, () =>
            step is VerificationStep.Incoming ? verification.Accept() : verification.Confirm());
        dialog.SecondaryButtonClick += async (_, args) => await Act(args, verification.Mismatch);

        // Steps are queued onto the dialog's thread instead of being rendered inside the listener
        // call. Queued work runs only after this method yields, so Render(initial) goes first and
        // any step already reported then replaces it.
        var handle = verification.Observe(new Watcher(step => dialog.DispatcherQueue.TryEnqueue(() => Render(step))));
        Render(initial);
        try
        {
            await dialog.ShowQueued();
            // finished is still false when the user closed with Cancel before Done or Cancelled;
            // the core is then told to cancel, and an error from that is ignored.
            if (!finished)
            {
                try { await verification.Cancel(); }
                catch (ZenlerioException) { /* already over */ }
            }
        }
        finally
        {
            // Runs even when ShowQueued or Cancel throws, so the listener is stopped and IsActive
            // cleared in every case.
            handle.Cancel();
            IsActive = false;
        }
    }

    /// <summary>After verifying this device, the banner asking for it goes away.</summary>
    static async Task Refresh()
    {
        // With no client nothing happens; otherwise the fetched status replaces the model's, and a
        // failed query leaves the old one in place.
        if (App.Model.Client is not { } client) return;
        try { App.Model.Encryption.Set(await client.EncryptionStatus()); }
        catch (ZenlerioException) { }
    }

    /// <summary>
    /// Adapts a delegate to VerificationListener so Show can pass a lambda to Observe.
    /// </summary>
    sealed class Watcher(Action<VerificationStep> step) : VerificationListener
    {
        public void OnStep(VerificationStep next) => step(next);
    }
}
