/*
 * Builds WinUI dialogs in code for account security: recovering keys on this device, turning on
 * key backup, resetting the encryption identity, changing the security phrase or the account
 * password, and signing out other devices. Each form registers Submit on its primary button.
 * Submit keeps the dialog open, runs the client call, and on a ZenlerioException shows Problem's
 * text in the form's error block; on success the action swaps the dialog's content for a result
 * view. Backup, ResetIdentity and ChangePassphrase share Form, which passes the returned key to
 * ShowKey; ShowKey tags the dialog "key" so Submit's handler stops intercepting and the Done click
 * closes it. Recover reports a RecoveryChoice that VerifyDevice turns into device verification or
 * an identity reset, and every dialog is shown through Dialogs.ShowQueued.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.UI.Text;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Navigation;
using uniffi.zenlerio_ffi;

namespace SyreVik;

/// <summary>How the recovery dialog ended.</summary>
internal enum RecoveryChoice
{
    /// <summary>
    /// Recover starts with this value and returns it unchanged when the dialog closes without a
    /// successful submit or a link click.
    /// </summary>
    Cancelled,
    /// <summary>
    /// Recover sets this only after client.Recover succeeds and its result has been passed to
    /// EncryptionModel.Set.
    /// </summary>
    Done,
    /// <summary>
    /// Set when the "verify with another device" link closes the dialog; that link exists only when
    /// the encryption info reports CanVerifyWithDevice.
    /// </summary>
    WithDevice,
    /// <summary>
    /// Set by the "no key and no other device" link, which is always offered; VerifyDevice answers
    /// it by opening ResetIdentity.
    /// </summary>
    Reset,
}

/// <summary>
/// Dialogy pro bezpečnost účtu: vytvoření zálohy, obnova, změna hesla,
/// zrušení identity a správa zařízení. Zobrazují se z bezpečnostního
/// banneru a z nastavení.
/// </summary>
internal static class SecurityDialogs
{
    /// <summary>
    /// Maps the ZenlerioException cases a user can fix by retyping to specific bilingual sentences.
    /// Every other error, including other ZenlerioException cases, falls through to
    /// AppModel.ErrorText. Submit uses it for the inline error text under each form.
    /// </summary>
    public static string Problem(Exception error) => error switch
    {
        ZenlerioException.InvalidRecoveryKey => Loc.T("Klíč nebo fráze nesedí. Zkontroluj ho a zkus to znovu.", "The key or phrase does not match. Check it and try again."),
        ZenlerioException.WeakPassphrase => Loc.T("Fráze je moc slabá nebo stejná jako heslo k účtu.", "The phrase is too weak or the same as your account password."),
        ZenlerioException.WeakPassword => Loc.T("Nové heslo je moc krátké nebo stejné jako současné.", "The new password is too short or the same as the current one."),
        ZenlerioException.InvalidCredentials => Loc.T("Heslo nesouhlasí.", "The password is wrong."),
        _ => AppModel.ErrorText(error),
    };

    /// <summary>
    /// Rychlá cesta přes banner: pokus obnovit klíče, případně nabídka zařízení nebo
    /// resetu.
    /// </summary>
    internal static async Task VerifyDevice(XamlRoot root, ZenlerioClient client, EncryptionModel encryption)
    {
        // Recover's dialog has fully closed before the follow-up opens, so the verification or
        // reset dialog appears on its own. Done and Cancelled need no further step and fall
        // through the switch.
        switch (await Recover(root, client, encryption))
        {
            case RecoveryChoice.WithDevice:
                await VerificationDialog.StartSelf(root, client);
                break;
            case RecoveryChoice.Reset:
                await ResetIdentity(root, client);
                break;
        }
    }

    /// <summary>Obnova záloh: klíč nebo fráze, případně ověření z druhého zařízení</summary>
    public static async Task<RecoveryChoice> Recover(XamlRoot root, ZenlerioClient client, EncryptionModel encryption)
    {
        // Read once when the dialog is built; when it is null, the device link is left out.
        var info = encryption.Info;
        // The link handlers and the submit action both capture this, so whichever writes it last
        // before the dialog closes decides the return value.
        var choice = RecoveryChoice.Cancelled;
        // AcceptsReturn is off so the key stays on one line; spell check and prediction are off so
        // suggestions do not interfere with the typed key.
        var key = new TextBox
        {
            PlaceholderText = Loc.T("Klíč pro obnovení nebo fráze", "Recovery key or phrase"),
            AcceptsReturn = false,
            IsSpellCheckEnabled = false,
            IsTextPredictionEnabled = false,
        };
        // Stays collapsed until Submit catches a ZenlerioException and writes the message into it.
        var error = Error();
        var content = new StackPanel { Spacing = 10, Width = 460 };
        content.Children.Add(Note(Loc.T("Zadej klíč pro obnovení nebo bezpečnostní frázi svého účtu. Toto zařízení se ověří a získá přístup k šifrovaným zprávám.", "Enter your recovery key or security phrase. This device will be verified and gain access to encrypted messages.")));
        content.Children.Add(Note(Loc.T("Klíč sis uložil při nastavení zálohy, například v Elementu. Má 48 znaků ve skupinách po čtyřech.", "You saved the key when you set up the backup, for example in Element. It has 48 characters in groups of four.")));
        content.Children.Add(key);
        content.Children.Add(error);
        var links = new StackPanel { Spacing = 2 };
        content.Children.Add(links);
        var dialog = Dialogs.Create(root, Loc.T("Ověření zařízení", "Verify device"), content, Loc.T("Ověřit", "Verify"));
        // Starts disabled because the box is empty; the TextChanged handler enables it once the
        // trimmed text is non-empty, so whitespace alone never submits.
        dialog.IsPrimaryButtonEnabled = false;
        key.TextChanged += (_, _) =>
            dialog.IsPrimaryButtonEnabled = key.Text.Trim().Length > 0;

        // Comparing with true treats a null info the same as false, which hides the device link.
        if (info?.CanVerifyWithDevice == true)
        {
            links.Children.Add(Link(Loc.T("Ověřit jiným zařízením", "Verify with another device"), () =>
            {
                choice = RecoveryChoice.WithDevice;
                // Hiding through a link bypasses Submit, so choice keeps the value set just above.
                dialog.Hide();
            }));
        }
        links.Children.Add(Link(Loc.T("Nemám klíč ani jiné zařízení", "I have no key and no other device"), () =>
        {
            choice = RecoveryChoice.Reset;
            dialog.Hide();
        }));

        // Submit keeps the dialog open while this runs. A bad key surfaces as a ZenlerioException
        // that Submit turns into error text; choice stays Cancelled and the user can retry.
        Submit(dialog, error, async () =>
        {
            // The same trimmed text that enabled the button is sent, so spaces around a pasted key
            // do not matter.
            var result = await client.Recover(key.Text.Trim());
            encryption.Set(result);
            choice = RecoveryChoice.Done;
            // Replacing the children drops the key box, links and error block. Clearing
            // PrimaryButtonText hides the Verify button, so the renamed Close button ends the
            // dialog and Recover returns Done.
            content.Children.Clear();
            content.Children.Add(Note(Loc.T("Zařízení je ověřené. Šifrované zprávy se teď postupně dešifrují.", "The device is verified. Encrypted messages will now be decrypted gradually.")));
            dialog.PrimaryButtonText = "";
            dialog.CloseButtonText = Loc.T("Pokračovat", "Continue");
        });
        // Returns only after the dialog has closed by any route, so choice is final here.
        await Dialogs.ShowQueued(dialog);
        return choice;
    }

    /// <summary>Nová záloha klíčů: bezpečnostní fráze a klíč pro obnovení</summary>
    public static Task Backup(XamlRoot root, ZenlerioClient client)
    {
        // On success Form shows the generated recovery key through ShowKey; the lambda passes the
        // account password, which the server asks for here.
        return Form(root, client, Loc.T("Záloha klíčů", "Key backup"),
            Loc.T("Klíče k šifrovaným zprávám se zašifrují a uloží na server. Na novém zařízení je odemkneš bezpečnostní frází, kterou si teď zvolíš, nebo klíčem pro obnovení.", "The keys for encrypted messages are encrypted and stored on the server. On a new device you unlock them with the security phrase you choose now, or with the recovery key."),
            Loc.T("Zapnout zálohu", "Turn on backup"), withPassword: true, warnings: [],
            action: (password, phrase) => client.EnableRecovery(password, phrase));
    }

    /// <summary>Nová šifrovací identita, když chybí klíč i jiné ověřené zařízení</summary>
    public static Task ResetIdentity(XamlRoot root, ZenlerioClient client)
    {
        return Form(root, client, Loc.T("Nová šifrovací identita", "New encryption identity"),
            Loc.T("Bez klíče pro obnovení a bez jiného ověřeného zařízení jde začít znovu s novou šifrovací identitou. Pokud je klíč někde uložený, třeba ve správci hesel nebo v Elementu, je lepší ho použít.", "Without a recovery key and without another verified device you can start over with a new encryption identity. If the key is saved somewhere, such as a password manager or Element, it is better to use it."),
            Loc.T("Vytvořit novou identitu", "Create new identity"), withPassword: true, warnings:
            [
                Loc.T("Starší šifrované zprávy už v tomto zařízení nepůjde přečíst.", "Older encrypted messages can no longer be read on this device."),
                Loc.T("Ostatní přihlášená zařízení bude potřeba ověřit znovu.", "Your other signed-in devices will need to be verified again."),
                Loc.T("Lidé v chatech uvidí, že se šifrovací identita změnila.", "People in your chats will see that your encryption identity changed."),
            ],
            action: (password, phrase) => client.ResetIdentity(password, phrase));
    }

    /// <summary>Změna bezpečnostní fráze: stará fráze i klíč přestanou platit</summary>
    public static Task ChangePassphrase(XamlRoot root, ZenlerioClient client)
    {
        // With withPassword false, the password box stays out of the form and out of the enable
        // check; its empty value reaches the lambda, which ignores it.
        return Form(root, client, Loc.T("Bezpečnostní fráze", "Security phrase"),
            Loc.T("Nová fráze odemkne zálohu klíčů na dalších zařízeních. Zároveň vznikne nový klíč pro obnovení, starý klíč i stará fráze přestanou platit.", "The new phrase unlocks the key backup on other devices. A new recovery key is created at the same time, and the old key and phrase stop working."),
            Loc.T("Uložit novou frázi", "Save new phrase"), withPassword: false, warnings: [],
            action: (_, phrase) => client.ChangeRecoveryPassphrase(phrase));
    }

    /// <summary>Formulář s bezpečnostní frází: zakládání zálohy i obnova identity</summary>
    private static async Task Form(XamlRoot root, ZenlerioClient client, string title, string intro, string submit, bool withPassword, string[] warnings, Func<string, string, Task<string>> action)
    {
        var content = new StackPanel { Spacing = 8, Width = 460 };
        var error = Error();
        var password = Secret(Loc.T("Heslo k účtu", "Account password"));
        var phrase = Secret(Loc.T("Bezpečnostní fráze", "Security phrase"));
        var repeat = Secret(Loc.T("Fráze ještě jednou", "Repeat the phrase"));
        // Starts empty; Recheck writes either the strength label or the mismatch message into it.
        var strength = Note("");
        // Always created but added to the panel only when there are warnings; Recheck likewise
        // ignores it when warnings is empty.
        var understood = new CheckBox { Content = Loc.T("Rozumím a chci začít znovu", "I understand and want to start over") };

        content.Children.Add(Note(intro));
        foreach (var warning in warnings)
        {
            content.Children.Add(new TextBlock
            {
                Text = "• " + warning,
                TextWrapping = TextWrapping.Wrap,
                Foreground = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 245, 158, 11)),
            });
        }
        if (warnings.Length != 0) content.Children.Add(understood);
        if (withPassword)
        {
            content.Children.Add(password);
            content.Children.Add(Note(Loc.T("Server ho vyžaduje kvůli založení šifrovací identity.", "The server asks for it to set up the encryption identity.")));
        }
        content.Children.Add(phrase);
        content.Children.Add(repeat);
        content.Children.Add(strength);
        // The character counts come from the FFI functions, so the hint quotes the same limits
        // that PassphraseStrength applies.
        content.Children.Add(Note(Loc.T($"Aspoň {ZenlerioFfiMethods.MinPassphraseChars()} znaků a aspoň jeden znak jako ! ? - _ #. Doporučuji {ZenlerioFfiMethods.RecommendedPassphraseChars()} a víc: 3 až 4 slova spojená znaky. Nesmí být stejná jako heslo k účtu.", $"At least {ZenlerioFfiMethods.MinPassphraseChars()} characters and at least one symbol such as ! ? - _ #. {ZenlerioFfiMethods.RecommendedPassphraseChars()} or more is recommended: 3 or 4 words joined by symbols. It must differ from your account password.")));
        content.Children.Add(error);

        // Created after the panel is filled so that Recheck can capture both the dialog and the
        // controls.
        var dialog = Dialogs.Create(root, title, content, submit);
        // Hlídá tlačítko, jak se píše, zároveň zobrazuje sílu fráze.
        void Recheck()
        {
            // The cast gives the conditional a nullable type, so an empty phrase yields null
            // instead of a rating. Null maps to an empty label and keeps the button disabled.
            var level = phrase.Password.Length == 0 ? (PassphraseStrength?)null : ZenlerioFfiMethods.PassphraseStrength(phrase.Password);
            strength.Text = level switch
            {
                PassphraseStrength.TooShort => Loc.T($"Aspoň {ZenlerioFfiMethods.MinPassphraseChars()} znaků", $"At least {ZenlerioFfiMethods.MinPassphraseChars()} characters"),
                PassphraseStrength.NoSymbol => Loc.T("Přidej aspoň jeden znak jako ! ? - _ #", "Add at least one symbol such as ! ? - _ #"),
                PassphraseStrength.Weak => Loc.T("Slabá, moc opakovaných znaků", "Weak, too many repeated characters"),
                PassphraseStrength.Fair => Loc.T("Dostatečná", "Fair"),
                PassphraseStrength.Strong => Loc.T("Silná", "Strong"),
                _ => "",
            };
            // A mismatch overwrites the strength label, but only once the repeat box has text, so
            // typing in the first box alone still shows the strength.
            if (repeat.Password.Length > 0 && repeat.Password != phrase.Password)
            {
                strength.Text = Loc.T("Fráze se neshodují.", "The phrases do not match.");
            }
            // Example: a phrase rated Fair, an identical repeat, and Backup with an empty password
            // box. The third term is false, so the button stays off until a password is typed.
            // TooShort and NoSymbol always disable it, while Weak is accepted.
            dialog.IsPrimaryButtonEnabled =
                level is not null and not PassphraseStrength.TooShort and not PassphraseStrength.NoSymbol &&
                repeat.Password == phrase.Password &&
                (!withPassword || password.Password.Length > 0) &&
                (warnings.Length == 0 || understood.IsChecked == true);
        }
        phrase.PasswordChanged += (_, _) => Recheck();
        repeat.PasswordChanged += (_, _) => Recheck();
        password.PasswordChanged += (_, _) => Recheck();
        // The checkbox has no PasswordChanged event, so Click triggers the check instead;
        // unticking re-runs it and disables the button again.
        understood.Click += (_, _) => Recheck();
        // Sets the initial state, because Recheck runs only after the first change.
        dialog.IsPrimaryButtonEnabled = false;

        Submit(dialog, error, async () =>
        {
            // The action resolves to the new recovery key, which goes to ShowKey. A
            // ZenlerioException here is shown by Submit, and the form stays for another try.
            string key = await action(password.Password, phrase.Password);
            ShowKey(dialog, content, key);
        });
        await Dialogs.ShowQueued(dialog);
    }

    /// <summary>Klíč pro obnovení k okamžitému zkopírování a uložení. Dialog se nezavře, dokud se to nepotvrdí</summary>
    private static void ShowKey(ContentDialog dialog, StackPanel content, string key)
    {
        // Replaces the form, including the password boxes and the error block, with the key view
        // inside the same dialog, which is still open.
        content.Children.Clear();
        content.Children.Add(Note(Loc.T("Tvůj klíč pro obnovení. Funguje místo fráze, když ji nebudeš mít po ruce. Ulož si ho na bezpečné místo, například do správce hesel. Zobrazí se jen teď a nikde jinde uložený není.", "Your recovery key. It works in place of the phrase when you do not have it at hand. Keep it somewhere safe, such as a password manager. It is shown only now and is not stored anywhere else.")));
        // A read-only monospace box keeps the key selectable for manual copying as well as through
        // the Copy button.
        var box = new TextBox
        {
            Text = key,
            IsReadOnly = true,
            TextWrapping = TextWrapping.Wrap,
            FontFamily = new FontFamily("Consolas"),
            FontSize = 16,
            IsSpellCheckEnabled = false,
            IsTextPredictionEnabled = false,
        };
        content.Children.Add(box);
        var copy = new Button { Content = Loc.T("Zkopírovat", "Copy") };
        // Only the button text changes, as feedback; the key stays in the box and can be copied
        // again.
        copy.Click += (_, _) => { SensitiveClipboard.Copy(key); copy.Content = Loc.T("Zkopírováno", "Copied"); };
        content.Children.Add(copy);
        var saved = new CheckBox { Content = Loc.T("Klíč mám bezpečně uložený", "I have saved the key safely") };
        content.Children.Add(saved);
        dialog.PrimaryButtonText = Loc.T("Hotovo", "Done");
        // An empty CloseButtonText removes the Close button, leaving Done, which stays disabled
        // until the checkbox below is ticked.
        dialog.CloseButtonText = "";
        dialog.IsPrimaryButtonEnabled = false;
        // Unticking the checkbox disables Done again.
        saved.Click += (_, _) => dialog.IsPrimaryButtonEnabled = saved.IsChecked == true;
        dialog.Tag = "key"; // Formulář se už neodesílá, tlačítko dialog zavře
    }

    /// <summary>Změna hesla k účtu: jen přihlášení, zprávy zůstanou dešifrovatelné</summary>
    public static async Task ChangePassword(XamlRoot root, ZenlerioClient client)
    {
        var current = Secret(Loc.T("Současné heslo", "Current password"));
        var next = Secret(Loc.T("Nové heslo", "New password"));
        var repeat = Secret(Loc.T("Nové heslo ještě jednou", "Repeat the new password"));
        var others = new CheckBox { Content = Loc.T("Odhlásit ostatní zařízení", "Sign out other devices") };
        // The 8-character minimum stated here matches the length test in Recheck, which is checked
        // before anything is sent.
        var hint = Note(Loc.T("Aspoň 8 znaků. Heslo slouží k přihlášení, zprávy chrání bezpečnostní fráze.", "At least 8 characters. The password is for signing in; messages are protected by the security phrase."));
        var error = Error();

        var content = new StackPanel { Spacing = 8, Width = 440 };
        content.Children.Add(current);
        content.Children.Add(next);
        content.Children.Add(repeat);
        content.Children.Add(hint);
        content.Children.Add(others);
        content.Children.Add(Note(Loc.T("Hodí se, když mohl heslo znát někdo další. Ostatní zařízení se pak přihlásí znovu.", "Useful if someone else might know the password. Other devices will have to sign in again.")));
        content.Children.Add(error);
        var dialog = Dialogs.Create(root, Loc.T("Heslo k účtu", "Account password"), content, Loc.T("Změnit heslo", "Change password"));
        void Recheck()
        {
            // A mismatch is reported only after the repeat box has text; otherwise the hint
            // returns to its default wording.
            bool mismatch = repeat.Password.Length > 0 && repeat.Password != next.Password;
            hint.Text = mismatch ? Loc.T("Hesla se neshodují.", "The passwords do not match.") : Loc.T("Aspoň 8 znaků. Heslo slouží k přihlášení, zprávy chrání bezpečnostní fráze.", "At least 8 characters. The password is for signing in; messages are protected by the security phrase.");
            // Example: a current password "x" and a new password "abcdefg" typed twice. Seven
            // characters fail the length test, so the button stays off until one more character is
            // added to both boxes.
            dialog.IsPrimaryButtonEnabled = current.Password.Length > 0 && next.Password.Length >= 8 && next.Password == repeat.Password;
        }
        current.PasswordChanged += (_, _) => Recheck();
        next.PasswordChanged += (_, _) => Recheck();
        repeat.PasswordChanged += (_, _) => Recheck();
        dialog.IsPrimaryButtonEnabled = false;
        Submit(dialog, error, async () =>
        {
            // The checkbox is read at submit time; when ticked, the call also asks for the other
            // devices to be signed out.
            await client.ChangePassword(current.Password, next.Password, others.IsChecked == true);
            // On success the form is swapped for a confirmation. Clearing the primary text hides
            // that button, and Close remains.
            content.Children.Clear();
            content.Children.Add(Note(Loc.T("Heslo je změněné.", "The password was changed.")));
            dialog.PrimaryButtonText = "";
            dialog.CloseButtonText = Loc.T("Zavřít", "Close");
        });
        await Dialogs.ShowQueued(dialog);
    }

    /// <summary>Seznam přihlášených zařízení s povolením je odhlásit</summary>
    public static async Task Devices(XamlRoot root, ZenlerioClient client)
    {
        var list = new StackPanel { Spacing = 8, Width = 500 };
        var scroll = new ScrollViewer { MaxHeight = 460, Content = list };
        // A null primary text leaves only the Close button; signing out goes through buttons
        // inside each row, not through Submit.
        var dialog = Dialogs.Create(root, Loc.T("Moje zařízení", "My devices"), scroll, null, Loc.T("Zavřít", "Close"));

        // Reload rebuilds the whole list and is called again after each sign-out. Only
        // ZenlerioException is caught, and any other exception escapes the discarded task.
        async Task Reload()
        {
            // Clearing first leaves the list empty while the request is in flight, and a reload
            // after a sign-out never duplicates rows.
            list.Children.Clear();
            try
            {
                var devices = await client.Devices();
                // Kept as a list, so the loop below renders however many devices the server marks
                // as current, including none.
                var current = devices.Where(d => d.IsCurrent).ToList();
                // Example: other devices last seen at 9000, null and 5000 ms are listed as 9000,
                // 5000, then the null one, because null sorts as 0.
                var others = devices.Where(d => !d.IsCurrent).OrderByDescending(d => d.LastSeenMs ?? 0).ToList();

                list.Children.Add(Heading(Loc.T("Toto zařízení", "This device")));
                foreach (var device in current)
                    list.Children.Add(Row(device, removable: false));

                list.Children.Add(Heading(Loc.T("Další zařízení", "Other devices")));
                if (others.Count == 0)
                    list.Children.Add(Note(Loc.T("Žádné další zařízení.", "No other devices.")));
                foreach (var device in others)
                    list.Children.Add(Row(device, removable: true));

                list.Children.Add(Note(Loc.T("Zařízení, které nepoznáváš nebo už nepoužíváš, raději odhlas. Neověřená zařízení nemusí vidět starší šifrované zprávy.", "Sign out any device you do not recognise or no longer use. Unverified devices may not see older encrypted messages.")));
            }
            catch (ZenlerioException)
            {
                // A failure in client.Devices happens before any row is added, so in that case
                // this note stands alone in the list.
                list.Children.Add(Note(Loc.T("Seznam zařízení se nepodařilo načíst.", "The device list could not be loaded.")));
            }
        }

        FrameworkElement Row(AccountDevice device, bool removable)
        {
            var panel = new StackPanel { Spacing = 6 };
            var grid = new Grid { ColumnSpacing = 10 };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var info = new StackPanel();
            info.Children.Add(new TextBlock
            {
                Text = (string.IsNullOrEmpty(device.Name) ? device.DeviceId : device.Name)
                     + (device.Verified ? "  ✔" : ""),
                FontWeight = FontWeights.SemiBold,
                TextTrimming = TextTrimming.CharacterEllipsis,
            });
            // The current device and any device without a timestamp read "Active now". Otherwise
            // the Unix time in milliseconds is cast to long for FromUnixTimeMilliseconds and shown
            // in local time in the short "g" format.
            info.Children.Add(Note(device.IsCurrent || device.LastSeenMs is null
                ? Loc.T("Aktivní teď", "Active now")
                : Loc.T($"Naposledy aktivní: {DateTimeOffset.FromUnixTimeMilliseconds((long)device.LastSeenMs.Value).ToLocalTime():g}", $"Last active: {DateTimeOffset.FromUnixTimeMilliseconds((long)device.LastSeenMs.Value).ToLocalTime():g}")));
            grid.Children.Add(info);

            if (removable)
            {
                var toggle = new Button { Content = Loc.T("Odhlásit", "Sign out") };
                Grid.SetColumn(toggle, 1);
                grid.Children.Add(toggle);

                // The confirmation panel starts collapsed and the Sign out button toggles it, so a
                // sign-out takes a second click and the password.
                var confirm = new StackPanel { Spacing = 6, Visibility = Visibility.Collapsed };
                var password = Secret(Loc.T("Heslo k účtu", "Account password"));
                var problem = Error();
                var go = new Button { Content = Loc.T("Odhlásit zařízení", "Sign out device"), Style = (Microsoft.UI.Xaml.Style)Microsoft.UI.Xaml.Application.Current.Resources["AccentButtonStyle"] };
                confirm.Children.Add(Note(Loc.T("Zařízení přestane dostávat zprávy. Kvůli bezpečnosti zadej své heslo.", "The device will stop receiving messages. For security, enter your password.")));
                confirm.Children.Add(password);
                confirm.Children.Add(problem);
                confirm.Children.Add(go);
                toggle.Click += (_, _) => confirm.Visibility = confirm.Visibility == Visibility.Collapsed ? Visibility.Visible : Visibility.Collapsed;
                go.Click += async (_, _) =>
                {
                    // Disabled during the request so the same device cannot be signed out twice at
                    // once.
                    go.IsEnabled = false;
                    try
                    {
                        await client.SignOutDevice(device.DeviceId, password.Password);
                        // Reload rebuilds the whole list, so this row, with its password box and
                        // button, is discarded once the device is gone.
                        await Reload();
                    }
                    catch (ZenlerioException ex)
                    {
                        // A wrong password gets a short message, and other ZenlerioException cases
                        // use the shared error text. The button is re-enabled only on failure.
                        problem.Text = ex is ZenlerioException.InvalidCredentials ? Loc.T("Špatné heslo.", "Wrong password.") : AppModel.ErrorText(ex);
                        problem.Visibility = Visibility.Visible;
                        go.IsEnabled = true;
                    }
                };
                panel.Children.Add(grid);
                panel.Children.Add(confirm);
            }
            else
            {
                panel.Children.Add(grid);
            }
            // Every row, removable or not, is wrapped in the same padded, rounded card.
            return new Border
            {
                Child = panel,
                Padding = new Thickness(12),
                CornerRadius = new CornerRadius(8),
                Background = new SolidColorBrush(Windows.UI.Color.FromArgb(24, 128, 128, 128)),
            };
        }

        // Not awaited, so the dialog opens at once and fills in when the device list arrives.
        _ = Reload();
        await Dialogs.ShowQueued(dialog);
    }

    // MARK: - Pomocné prvky

    /// <summary>
    /// Odeslání formuláře. Při chybě tlačítko zůstane odemčené a chyba se ukáže v dialogu.
    /// </summary>
    private static void Submit(ContentDialog dialog, TextBlock error, Func<Task> action)
    {
        // Each call adds one handler, and each form calls Submit once for its dialog.
        dialog.PrimaryButtonClick += async (_, args) =>
        {
            // Dialog s klíčem už nic neodesílá, tlačítko ho jen zavře.
            if (dialog.Tag is string tag && tag == "key") return;
            // The deferral makes the dialog wait for the async action before it acts on
            // args.Cancel. With Cancel set, the dialog stays open whether the action succeeds or
            // fails.
            var deferral = args.GetDeferral();
            args.Cancel = true;
            // Disabling the button blocks a double submission. After a success it stays disabled,
            // and the action's result view supplies its own buttons.
            dialog.IsPrimaryButtonEnabled = false;
            // Hides any message left by an earlier failed attempt.
            error.Visibility = Visibility.Collapsed;
            try
            {
                await action();
            }
            catch (ZenlerioException ex)
            {
                // Problem picks the message, and the button is re-enabled so the user can correct
                // the input and try again.
                error.Text = Problem(ex);
                error.Visibility = Visibility.Visible;
                dialog.IsPrimaryButtonEnabled = true;
            }
            // Reached after both a success and a caught ZenlerioException, which releases the
            // dialog.
            deferral.Complete();
        };
    }

    /// <summary>Krátké vysvětlující vedlejší písmo</summary>
    public static TextBlock Note(string text) => new()
    {
        Text = text,
        TextWrapping = TextWrapping.Wrap,
        FontSize = 12,
        Opacity = 0.8,
    };

    /// <summary>Nadpisek oddílu</summary>
    public static TextBlock Heading(string text) => new()
    {
        Text = text,
        FontWeight = FontWeights.SemiBold,
        Margin = new Thickness(0, 6, 0, 0),
    };

    /// <summary>
    /// Collapsed when created. Callers fill Text and make it visible when a failure is reported,
    /// and Submit collapses it again before each attempt.
    /// </summary>
    private static TextBlock Error() => new()
    {
        Visibility = Visibility.Collapsed,
        TextWrapping = TextWrapping.Wrap,
        FontSize = 12,
        Foreground = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 239, 68, 68)),
    };

    /// <summary>
    /// Every secret field is a PasswordBox, so callers read Password and listen for PasswordChanged
    /// rather than TextChanged.
    /// </summary>
    private static PasswordBox Secret(string placeholder) => new() { PlaceholderText = placeholder };

    /// <summary>
    /// Wraps a plain Action in a Click handler; Recover uses it for the options that close the
    /// dialog with a choice.
    /// </summary>
    private static HyperlinkButton Link(string text, Action click)
    {
        var button = new HyperlinkButton { Content = text, Padding = new Thickness(0, 4, 0, 4) };
        button.Click += (_, _) => click();
        return button;
    }
}
