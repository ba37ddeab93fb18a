/*
 * Builds the app-lock dialogs on top of AppLockController. Enable collects a PIN twice, an
 * optional Windows Hello choice and a lock timeout, checks them locally and only then hands them
 * to the controller. Confirm asks for the current PIN, passes it to a caller-supplied action and
 * reports the returned outcome inside the dialog. ChangePin chains the two, so a new PIN is asked
 * for only after the old one has turned the lock off. Both dialogs stay open while their async
 * primary click runs and close themselves only on success or wipe.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using System;
using System.Linq;
using System.Threading.Tasks;
using uniffi.zenlerio_ffi;
using Windows.UI;

namespace SyreVik;

/// <summary>
/// Dialogy zámku aplikace: zapnutí s volbou, potvrzení PINem a změna PINu
/// (vypnout a zapnout znova). Všechno ovládá schránka.
/// </summary>
internal static class AppLockDialogs
{
    /// <summary>
    /// Kept in the same order as the combo box items added in Enable, so SelectedIndex maps
    /// straight to seconds; 0 makes the controller lock as soon as the window leaves the
    /// foreground.
    /// </summary>
    public static readonly uint[] Timeouts = [0, 60, 300, 900];

    /// <summary>
    /// Values outside the list fall through to plain seconds, for example 120 gives "120 s".
    /// </summary>
    public static string TimeoutLabel(uint seconds) => seconds switch
    {
        0 => Loc.T("Hned po odchodu", "Right after leaving"),
        60 => Loc.T("1 minutě", "1 minute"),
        300 => Loc.T("5 minutách", "5 minutes"),
        900 => Loc.T("15 minutách", "15 minutes"),
        _ => $"{seconds} s",
    };

    public static async Task Enable(XamlRoot root, AppLockController lockController)
    {
        // The PIN length comes from the library, so the prompt text, each box's MaxLength and the
        // Check condition all use the same number.
        var len = (int)ZenlerioFfiMethods.AppLockPinLength();
        var pin = Digits(Loc.T($"Zvol si {len}místný PIN", $"Choose a {len}-digit PIN"), len);
        var repeat = Digits(Loc.T("Zadej PIN ještě jednou", "Enter the PIN again"), len);
        // Starts collapsed and is shown only once Hello.Available returns true, so a hidden box
        // stays unchecked and sends false.
        var hello = new CheckBox { Content = Loc.T("Odemykat pomocí Windows Hello", "Unlock with Windows Hello"), Visibility = Visibility.Collapsed };
        var timeout = new ComboBox { MinWidth = 200 };
        foreach (var t in Timeouts)
            timeout.Items.Add(TimeoutLabel(t));
        // Index 1 preselects 60 seconds.
        timeout.SelectedIndex = 1;
        var problem = new TextBlock
        {
            TextWrapping = TextWrapping.Wrap,
            Foreground = new SolidColorBrush(Color.FromArgb(0xFF, 0xEF, 0x44, 0x44)),
            FontSize = 12,
            Visibility = Visibility.Collapsed,
        };
        var body = new StackPanel { Spacing = 8, Width = 380 };
        body.Children.Add(SecurityDialogs.Note(Loc.T(
            $"SyreVik se zamkne {len}místným PINem. Při zamčení nebude vidět obsah aplikace a oznámení neukážou text zpráv.",
            $"SyreVik will lock with a {len}-digit PIN. While locked, the app content is hidden and notifications do not show message text.")));
        body.Children.Add(pin);
        body.Children.Add(repeat);
        body.Children.Add(hello);
        body.Children.Add(SecurityDialogs.Heading(Loc.T("Zamknout po", "Lock after")));
        body.Children.Add(timeout);
        body.Children.Add(problem);

        var dialog = Dialogs.Create(root, Loc.T("Zámek aplikace", "App lock"), body, Loc.T("Zapnout zámek", "Turn on lock"));
        // Stays disabled until Check sees both boxes at full length; because Digits strips
        // non-digits, full length means len digits.
        dialog.IsPrimaryButtonEnabled = false;
        if (await Hello.Available()) hello.Visibility = Visibility.Visible;

        void Check() => dialog.IsPrimaryButtonEnabled =
            pin.Password.Length == len && repeat.Password.Length == len;
        pin.PasswordChanged += (_, _) => Check();
        repeat.PasswordChanged += (_, _) => Check();

        dialog.PrimaryButtonClick += async (_, args) =>
        {
            // The deferral plus Cancel keeps the dialog open while the awaits run, so a mismatch,
            // weak PIN or library error leaves the typed values in place; only the explicit Hide
            // after a successful Enable closes it.
            var deferral = args.GetDeferral();
            args.Cancel = true;
            problem.Visibility = Visibility.Collapsed;
            // Match first, then strength, then the controller call, so only input that passes both
            // local checks reaches stored state.
            if (pin.Password != repeat.Password)
            {
                problem.Text = Loc.T("PINy se neshodují, zkus to znovu.", "The PINs do not match, try again.");
                problem.Visibility = Visibility.Visible;
            }
            else if (!ZenlerioFfiMethods.AppLockPinAllowed(pin.Password))
            {
                problem.Text = Loc.T("Tenhle PIN je moc jednoduchý.", "This PIN is too simple.");
                problem.Visibility = Visibility.Visible;
            }
            else
            {
                try
                {
                    // Math.Max turns a SelectedIndex of -1 into index 0, which means 0 seconds
                    // instead of an out-of-range read.
                    await lockController.Enable(pin.Password, hello.IsChecked == true, Timeouts[Math.Max(0, timeout.SelectedIndex)]);
                    dialog.Hide();
                }
                catch (ZenlerioException e)
                {
                    problem.Text = AppModel.ErrorText(e);
                    problem.Visibility = Visibility.Visible;
                }
            }
            deferral.Complete();
        };
        await Dialogs.ShowQueued(dialog);
    }

    /// <summary>Potvrdí aktuálním PINem (pro vypnutí nebo otevření nastavení). False při zrušení.</summary>
    public static async Task<bool> Confirm(XamlRoot root, AppLockController lockController, string title, string primary,
        Func<string, Task<UnlockOutcome>> action)
    {
        var len = (int)ZenlerioFfiMethods.AppLockPinLength();
        var pin = Digits(Loc.T("Zadej současný PIN", "Enter the current PIN"), len);
        var problem = new TextBlock
        {
            TextWrapping = TextWrapping.Wrap,
            Foreground = new SolidColorBrush(Color.FromArgb(0xFF, 0xEF, 0x44, 0x44)),
            FontSize = 12,
            Visibility = Visibility.Collapsed,
        };
        var body = new StackPanel { Spacing = 8, Width = 340 };
        body.Children.Add(pin);
        body.Children.Add(problem);

        var dialog = Dialogs.Create(root, title, body, primary);
        dialog.IsPrimaryButtonEnabled = false;
        pin.PasswordChanged += (_, _) => dialog.IsPrimaryButtonEnabled = pin.Password.Length == len;
        // Set only on Unlocked, so cancelling, a block or a wipe all make Confirm return false.
        var done = false;
        dialog.PrimaryButtonClick += async (_, args) =>
        {
            var deferral = args.GetDeferral();
            args.Cancel = true;
            try
            {
                switch (await action(pin.Password))
                {
                    case UnlockOutcome.Unlocked:
                        done = true;
                        dialog.Hide();
                        break;
                    // Clearing the box also disables the primary button again through the
                    // PasswordChanged handler until a full PIN is typed.
                    case UnlockOutcome.WrongPin w:
                        problem.Text = Loc.T($"Špatný PIN. Zbývá pokusů: {w.AttemptsLeft}.", $"Wrong PIN. Attempts left: {w.AttemptsLeft}.");
                        problem.Visibility = Visibility.Visible;
                        pin.Password = "";
                        break;
                    case UnlockOutcome.Blocked:
                        problem.Text = Loc.T("Moc pokusů. Zkus to znovu později.", "Too many attempts. Try again later.");
                        problem.Visibility = Visibility.Visible;
                        break;
                    // With lockController.Disable as the action, the controller has already raised
                    // WipeRequested, so the dialog just closes.
                    case UnlockOutcome.Wipe:
                        dialog.Hide();
                        break;
                }
            }
            catch (ZenlerioException e)
            {
                problem.Text = AppModel.ErrorText(e);
                problem.Visibility = Visibility.Visible;
            }
            deferral.Complete();
        };
        await Dialogs.ShowQueued(dialog);
        return done;
    }

    /// <summary>Změna PINu = vypnout a zapnout znova s novým PINem.</summary>
    public static async Task ChangePin(XamlRoot root, AppLockController lockController)
    {
        // The old PIN turns the lock off through Disable; if Enable is then cancelled, the lock
        // stays off.
        if (await Confirm(root, lockController, Loc.T("Změnit PIN", "Change PIN"), Loc.T("Pokračovat", "Continue"),
            lockController.Disable))
            await Enable(root, lockController);
    }

    private static PasswordBox Digits(string placeholder, int length)
    {
        var box = new PasswordBox
        {
            PlaceholderText = placeholder,
            MaxLength = length,
            InputScope = new InputScope { Names = { new InputScopeName(InputScopeNameValue.NumericPin) } },
        };
        // PasswordBox sám nepropouští jen číslice, proto se ostatní znaky odfiltrují.
        box.PasswordChanged += (_, _) =>
        {
            // A pasted "12a4" becomes "124"; the reassignment raises PasswordChanged again, where
            // the text already matches and nothing changes.
            var filtered = new string(box.Password.Where(char.IsAsciiDigit).ToArray());
            if (filtered != box.Password)
                box.Password = filtered;
        };
        return box;
    }
}
