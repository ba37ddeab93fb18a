using System;
using System.Linq;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using uniffi.zenlerio_ffi;
using Windows.System;
using DispatcherQueueTimer = Microsoft.UI.Dispatching.DispatcherQueueTimer;

namespace SyreVik;

// The screen covering the window while SyreVik is locked (design-platform.md §9). There is no way to
// unlock SyreVik except from here.
public sealed partial class LockScreen : Microsoft.UI.Xaml.Controls.UserControl
{
    public LockScreen()
    {
        this.InitializeComponent();
        Title.Text = Loc.T("SyreVik je zamčená", "SyreVik is locked");
        Pin.PlaceholderText = Loc.T("Zadej PIN", "Enter PIN");
        HelloButton.Content = Loc.T("Použít Windows Hello", "Use Windows Hello");
        Forgot.Content = Loc.T("Nepamatuješ si PIN?", "Forgot your PIN?");
    }

    DispatcherQueueTimer? countdown;
    ulong blockedUntil;
    bool busy;

    readonly AppModel model = App.Model;

    internal async System.Threading.Tasks.Task Show()
    {
        Pin.Password = "";
        Problem.Visibility = Visibility.Collapsed;

        // Hello is offered only when the lock settings enable biometrics and the device reports it
        // available; null settings hide it.
        bool hello = model.Lock.Settings is { Biometrics: true } && await Hello.Available();
        HelloButton.Visibility = hello ? Visibility.Visible : Visibility.Collapsed;
        Pin.Focus(FocusState.Programmatic);

        // A blocked lock is reported first, with how long is left: typing is pointless until then.
        if (model.Lock.Settings is { } settings && settings.BlockedUntilMs > Now())
        {
            Block(settings.BlockedUntilMs);
        }
        else if (hello)
        {
            // With Windows Hello available, ask for it at once.
            await model.Lock.UnlockWithHello();
        }
    }

    /// <summary>
    /// Milliseconds since the Unix epoch in UTC, the same scale as BlockedUntilMs and UntilMs.
    /// </summary>
    static ulong Now() => (ulong)System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

    // Windows' password box has no numeric mode, so any other character is dropped here:
    // the whole content is replaced instead of editing at a position the control takes away anyway.
    void OnPinChanged(object sender, RoutedEventArgs args)
    {
        var digits = new string(Pin.Password.Where(char.IsAsciiDigit).ToArray());
        if (digits != Pin.Password)
        {
            // Setting the password raises PasswordChanged again, which then sees only digits and
            // may submit; returning here avoids submitting twice.
            Pin.Password = digits;
            return;
        }
        // A full-length PIN submits by itself; shorter PINs need Enter. The busy flag keeps a
        // second submission from starting while one is pending.
        if (digits.Length == ZenlerioFfiMethods.AppLockPinLength() && !busy) _ = Submit(digits);
    }

    void OnPinKey(object sender, Microsoft.UI.Xaml.Input.KeyRoutedEventArgs e)
    {
        if (e.Key != VirtualKey.Enter || Pin.Password.Length == 0) return;
        if (!busy) _ = Submit(Pin.Password);
    }

    async System.Threading.Tasks.Task Submit(string pin)
    {
        busy = true;
        Pin.IsEnabled = false;
        try
        {
            switch (await model.Lock.Unlock(pin))
            {
                // Returns before showing any text; the finally block still re-enables and clears
                // the box.
                case UnlockOutcome.Unlocked: return;
                case UnlockOutcome.WrongPin wrong:
                    Problem.Text = Loc.T(
                        wrong.AttemptsLeft == 1 ? "Špatný PIN. Zbývá 1 pokus." : $"Špatný PIN. Zbývají {wrong.AttemptsLeft} pokusy.",
                        wrong.AttemptsLeft == 1 ? "Wrong PIN. 1 attempt left." : $"Wrong PIN. {wrong.AttemptsLeft} attempts left.") + WipeWarning();
                    Problem.Visibility = Visibility.Visible;
                    break;
                case UnlockOutcome.Blocked blocked:
                    Block(blocked.UntilMs);
                    break;
                case UnlockOutcome.Wipe:
                    // The data is gone; AppModel leaves the screen from here.
                    break;
            }
        }
        catch (ZenlerioException e)
        {
            Problem.Text = AppModel.ErrorText(e);
            Problem.Visibility = Visibility.Visible;
        }
        finally
        {
            busy = false;
            // After a Blocked outcome the box stays disabled; OnTick enables it once the block has
            // run out.
            if (blockedUntil <= Now())
            {
                Pin.IsEnabled = true;
                Pin.Password = "";
                Pin.Focus(FocusState.Programmatic);
            }
        }
    }

    // Tells the owner how many more wrong PINs erase the data, when the lock is set to erase it.
    string WipeWarning() => model.Lock.WipeIn is { } left
        ? "\n" + Loc.T(
            left == 1 ? "Po dalším chybném PINu se data smažou." : $"Po dalších {left} chybných PINech se data smažou.",
            left == 1 ? "One more wrong PIN erases the data." : $"{left} more wrong PINs erase the data.")
        : "";

    void Block(ulong until)
    {
        blockedUntil = until;
        Pin.IsEnabled = false;
        Pin.Password = "";
        // One timer is reused across blocks, and the handler is removed before being added so
        // repeated blocks never attach it twice.
        countdown ??= DispatcherQueue.CreateTimer();
        countdown.Interval = TimeSpan.FromSeconds(1);
        countdown.Tick -= OnTick;
        countdown.Tick += OnTick;
        // Runs one tick at once so the message appears without waiting a second.
        OnTick(null, null);
        countdown.Start();
    }

    void OnTick(object? sender, object? args)
    {
        // The subtraction is unsigned; once Now passes blockedUntil it wraps, and the cast to long
        // turns it back into a negative value, so the check below still ends the block.
        var left = (long)(blockedUntil - Now());
        if (left <= 0)
        {
            countdown?.Stop();
            Problem.Visibility = Visibility.Collapsed;
            Pin.IsEnabled = true;
            Pin.Focus(FocusState.Programmatic);
            return;
        }
        var t = TimeSpan.FromMilliseconds(left);
        // For example 95 000 ms left shows "1:35", and 42 000 ms shows "42 s".
        var when = t.TotalMinutes >= 1 ? $"{(int)t.TotalMinutes}:{t.Seconds:00}" : $"{t.Seconds} s";
        Problem.Text = Loc.T($"Moc pokusů. Zkus to znovu za {when}.", $"Too many attempts. Try again in {when}.") + WipeWarning();
        Problem.Visibility = Visibility.Visible;
    }

    async void OnHello(object sender, RoutedEventArgs e) => await model.Lock.UnlockWithHello();

    // Forgotten PIN: there is no way to recover it (design-platform.md §9), the only route back in is through
    // sign-out and a fresh confirmation that says so.
    async void OnForgot(object sender, Microsoft.UI.Xaml.RoutedEventArgs e)
    {
        var dialog = Dialogs.Create(
            XamlRoot,
            Loc.T("Zapomenutý PIN", "Forgotten PIN"),
            SecurityDialogs.Note(Loc.T(
                "PIN se nedá obnovit, je uložený jen v tomhle zařízení. Zbývá odhlásit se a přihlásit znovu. Bez zálohy klíčů se starší šifrované zprávy v tomhle zařízení ztratí.",
                "The PIN cannot be recovered; it is stored only on this device. The only option is to sign out and sign in again. Without a key backup, older encrypted messages on this device will be lost.")),
            Loc.T("Odhlásit se", "Sign out"));
        // Only the primary button signs out; closing the dialog leaves the lock in place.
        if (await Dialogs.ShowQueued(dialog) == Microsoft.UI.Xaml.Controls.ContentDialogResult.Primary)
            await model.SignOut();
    }
}
