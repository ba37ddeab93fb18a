/*
 * Builds the settings pane in code and rebuilds it from the current state. Open links the pane to
 * a client and subscribes to change events on the shared model. Each Rebuild then clears Body and
 * recreates every section, using the Section, Card, Row, Toggle and Choice helpers. Button
 * handlers mostly go through Attempt, which turns a ZenlerioException or IOException into a notice
 * and rebuilds. Profile values are cached in fields and replaced by whatever the client returns.
 * Rebuild does nothing until Open has set the client, and Close unhooks the events and empties
 * Body.
 */
namespace SyreVik;

using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media.Imaging;
using uniffi.zenlerio_ffi;

public sealed partial class SettingsPane : UserControl
{
    /// <summary>
    /// Shared app model whose Encryption, Lock and PrefsChanged events drive rebuilds and whose
    /// Prefs back the privacy and notification rows.
    /// </summary>
    readonly AppModel model = App.Model;
    /// <summary>
    /// Null before Open and after Close; Rebuild, LoadProfile, Blocked and DeleteAccount return
    /// early while it is null.
    /// </summary>
    ZenlerioClient? client;
    /// <summary>
    /// Decides whether the Windows Hello toggle appears. It is set after the first Rebuild in Open,
    /// so the first rendering never shows that toggle.
    /// </summary>
    bool helloAvailable;
    string name = "";
    string? avatarUrl;
    Microsoft.UI.Xaml.Media.ImageSource? avatar;
    StatusMessage? status;
    /// <summary>
    /// Message shown under the title on every rebuild. It lasts across rebuilds and is only
    /// replaced by a newer message.
    /// </summary>
    string? notice;

    /// <summary>
    /// Looked up in the application resources on every access, so each rebuilt element gets the
    /// brush that is current at build time.
    /// </summary>
    static Microsoft.UI.Xaml.Media.Brush Ink => (Microsoft.UI.Xaml.Media.Brush)Microsoft.UI.Xaml.Application.Current.Resources["ZenlerioInkBrush"];
    static Microsoft.UI.Xaml.Media.Brush Muted => (Microsoft.UI.Xaml.Media.Brush)Microsoft.UI.Xaml.Application.Current.Resources["ZenlerioInkMutedBrush"];

    public SettingsPane() => InitializeComponent();

    /// <summary>
    /// Starts with Close so that reopening does not subscribe Rebuild twice. The first Rebuild
    /// shows the pane at once with cached values. The second Rebuild runs after the Hello check and
    /// the profile load, so the Hello row and fresh profile data appear.
    /// </summary>
    internal async Task Open(ZenlerioClient owner)
    {
        Close();
        client = owner;
        model.Encryption.Changed += Rebuild;
        model.Lock.Changed += Rebuild;
        model.PrefsChanged += Rebuild;
        Rebuild();
        helloAvailable = await Hello.Available();
        await LoadProfile();
        Rebuild();
    }

    /// <summary>
    /// After client is set to null, any late event or pending continuation that calls Rebuild
    /// returns without touching Body.
    /// </summary>
    internal void Close()
    {
        model.Encryption.Changed -= Rebuild;
        model.Lock.Changed -= Rebuild;
        model.PrefsChanged -= Rebuild;
        client = null;
        Body.Children.Clear();
    }

    /// <summary>
    /// Any field read before a ZenlerioException keeps its new value and the rest keep their old ones.
    /// The failure is swallowed, so the card shows whatever was loaded and no notice appears.
    /// </summary>
    async Task LoadProfile()
    {
        // Also reached when Close runs while Open is still awaiting the Hello check.
        if (client is null) return;
        try
        {
            name = await client.DisplayName();
            avatarUrl = await client.AvatarUrl();
            status = await client.OwnStatus();
            // With no avatar URL the cached image is cleared, so the picture falls back to the
            // initials from DisplayName.
            avatar = avatarUrl is not null ? await Avatars.Load(client, avatarUrl) : null;
        }
        catch (ZenlerioException) { }
    }

    /// <summary>
    /// Tears down and recreates the whole pane, so a text box's unsaved input is replaced by the
    /// cached value. Sections always appear in this fixed order after the title and the optional
    /// notice.
    /// </summary>
    void Rebuild()
    {
        if (client is null) return;
        Body.Children.Clear();
        Body.Children.Add(new TextBlock { Text = Loc.T("Nastavení", "Settings"), FontSize = 24,
            FontWeight = Microsoft.UI.Text.FontWeights.Bold, Foreground = Ink,
            Margin = new Microsoft.UI.Xaml.Thickness(0, 0, 0, 8) });
        if (notice is not null)
            Body.Children.Add(new TextBlock { Text = notice, TextWrapping = TextWrapping.Wrap, Foreground = Muted });
        Profile();
        Privacy();
        Appearance();
        Notifications();
        Security();
        Account();
        About();
    }

    // --- Sections --------------------------------------------------------

    void Profile()
    {
        Section(Loc.T("Profil", "Profile"));
        var card = Card();

        // The Auto column holds the picture and the Star column gives the name and picture
        // controls the remaining width.
        var row = new Grid { ColumnSpacing = 14 };
        row.ColumnDefinitions.Add(new() { Width = GridLength.Auto });
        row.ColumnDefinitions.Add(new() { Width = new GridLength(1, GridUnitType.Star) });

        row.Children.Add(new PersonPicture
        {
            Width = 72, Height = 72,
            DisplayName = name, ProfilePicture = avatar,
        });

        var fields = new StackPanel { Spacing = 8 };
        Grid.SetColumn(fields, 1);

        var nameBox = new TextBox { Text = name, PlaceholderText = Loc.T("Zobrazované jméno", "Display name") };
        var save = new Button { Content = Loc.T("Uložit jméno", "Save name") };
        save.Click += async (_, _) =>
        {
            // A blank or whitespace-only name is ignored without a notice. Otherwise the trimmed
            // name is sent and the value the client returns is cached.
            if (nameBox.Text.Trim().Length == 0) return;
            await Attempt(async () =>
            {
                name = await client!.SetDisplayName(nameBox.Text.Trim());
            });
        };

        var pictureRow = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 8 };
        var pick = new Button { Content = Loc.T("Změnit obrázek", "Change picture") };
        pick.Click += async (_, _) =>
        {
            // Only the first picked file is used, and cancelling the picker returns an empty list,
            // so nothing happens.
            var picked = await Files.Pick(".jpg", ".jpeg", ".png", ".webp");
            if (picked.Count == 0) return;
            await Attempt(async () =>
            {
                // The file is read fully into memory; a read error becomes the file notice through
                // Attempt's IOException branch.
                avatarUrl = await client!.SetAvatar(await File.ReadAllBytesAsync(picked[0].Path));
                // The image is loaded from the URL the client returned, not from the local file.
                avatar = await Avatars.Load(client, avatarUrl);
            });
        };
        pictureRow.Children.Add(pick);
        // The Remove button exists only while an avatar URL is cached, so it appears or disappears
        // on the rebuild that follows an upload or removal.
        if (avatarUrl is not null)
        {
            var remove = new Button { Content = Loc.T("Odstranit", "Remove") };
            remove.Click += async (_, _) =>
            {
                await Attempt(async () =>
                {
                    await client!.RemoveAvatar();
                    avatarUrl = null;
                    avatar = null;
                });
            };
            pictureRow.Children.Add(remove);
        }

        fields.Children.Add(nameBox);
        fields.Children.Add(save);
        fields.Children.Add(pictureRow);
        row.Children.Add(fields);
        card.Children.Add(row);

        card.Children.Add(new TextBlock { Text = Loc.T("Stav", "Status"), FontWeight = Microsoft.UI.Text.FontWeights.SemiBold,
            Foreground = Ink, Margin = new Microsoft.UI.Xaml.Thickness(0, 8, 0, 0) });
        // Starts with the current status text, and the status length is capped at 80 characters.
        var statusBox = new TextBox
        {
            Text = status?.Text ?? "",
            PlaceholderText = Loc.T("Co děláš?", "What are you up to?"),
            MaxLength = 80,
        };
        var length = new ComboBox { MinWidth = 180 };
        foreach (var option in new[]
        {
            Loc.T("Bez omezení", "No limit"),
            Loc.T("1 hodina", "1 hour"),
            Loc.T("4 hodiny", "4 hours"),
            Loc.T("Do půlnoci", "Until midnight"),
            Loc.T("24 hodin", "24 hours"),
        }) length.Items.Add(option);
        // The ComboBox indices 0 to 4 correspond, in order, to the cases in the switch in the Set
        // status handler.
        length.SelectedIndex = 0;
        var set = new Button { Content = Loc.T("Nastavit stav", "Set status") };
        set.Click += async (_, _) =>
        {
            var text = statusBox.Text.Trim();
            if (text.Length == 0) return;
            var now = DateTimeOffset.Now;
            // Converts the chosen duration into an absolute expiry in Unix milliseconds, and null
            // means no expiry. For "Until midnight" at 21:30 local time with offset +02:00, the
            // result is 00:00 of the next day at +02:00, which is 2.5 hours later.
            var until = length.SelectedIndex switch
            {
                1 => (ulong?)now.AddHours(1).ToUnixTimeMilliseconds(),
                2 => (ulong?)now.AddHours(4).ToUnixTimeMilliseconds(),
                3 => (ulong?)new DateTimeOffset(now.Date.AddDays(1), now.Offset).ToUnixTimeMilliseconds(),
                4 => (ulong?)now.AddHours(24).ToUnixTimeMilliseconds(),
                _ => (ulong?)null,
            };
            // The status the client returns is cached, so the Clear button appears after the
            // rebuild.
            await Attempt(async () => { status = await client!.SetStatus(text, until); });
        };
        var statusRow = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 8 };
        statusRow.Children.Add(length);
        statusRow.Children.Add(set);
        // Clear is offered only when a status is cached, and success sets the cache to null.
        if (status is not null)
        {
            var clear = new Button { Content = Loc.T("Smazat stav", "Clear status") };
            clear.Click += async (_, _) =>
            {
                await Attempt(async () =>
                {
                    await client!.ClearStatus();
                    status = null;
                });
            };
            statusRow.Children.Add(clear);
        }
        card.Children.Add(statusBox);
        card.Children.Add(statusRow);

        Body.Children.Add(card);
    }

    void Privacy()
    {
        Section(Loc.T("Soukromí", "Privacy"));
        var p = model.Prefs;
        // Until preferences are loaded, only the heading of this section appears.
        if (p is null) return;

        // Each callback returns the task from model.ChangePrefs, and the with-expression copies
        // the preferences with only one field changed.
        Toggle(Loc.T("Sdílet, že jsem online", "Share that I am online"), "", p.SharePresence,
            on => model.ChangePrefs(x => x with { SharePresence = on }));
        Toggle(Loc.T("Ukazovat, že píšu", "Show that I am typing"), "", p.ShareTyping,
            on => model.ChangePrefs(x => x with { ShareTyping = on }));
        Toggle(Loc.T("Potvrzení o přečtení", "Read receipts"),
            Loc.T("Po vypnutí už ostatní neuvidí, co čteš dál. Poslední potvrzení odeslané před vypnutím jim zůstane.",
                "After turning this off, others will not see what you read next. The last receipt sent before turning it off stays."),
            p.SendReadReceipts, on => model.ChangePrefs(x => x with { SendReadReceipts = on }));

        // Any precision other than Exact or Neighborhood is shown as City, and index 2 maps back
        // to City.
        Choice(Loc.T("Přesnost sdílené polohy", "Precision of shared location"),
            new[] { Loc.T("Přesně", "Exact"), Loc.T("Okolí", "Neighborhood"), Loc.T("Město", "City") },
            p.LocationPrecision switch { LocationArea.Exact => 0, LocationArea.Neighborhood => 1, _ => 2 },
            index => model.ChangePrefs(x => x with
            {
                LocationPrecision = index == 0 ? LocationArea.Exact : index == 1 ? LocationArea.Neighborhood : LocationArea.City,
            }));

        Toggle(Loc.T("Zakázat snímky obrazovky", "Block screenshots"),
            Loc.T("Okno SyreVik nepůjde vyfotit ani nahrát. Vzdálené zobrazení (přenos plochy na jiné zařízení) pak hlásí ochranu DRM a okno ukáže černé. " +
                  "Klíč pro obnovení, fráze a hesla jsou chráněné vždy.",
                  "The SyreVik window cannot be captured or recorded. A remote display (a desktop streamed to another device) then reports DRM protection and shows the window as black. " +
                  "Recovery keys, phrases and passwords are always protected."),
            AppSettings.BlockCapture,
            on =>
            {
                // A local setting that is stored and applied to the window immediately, without
                // going through the client.
                AppSettings.BlockCapture = on;
                Screenshots.Block(on);
                return Task.CompletedTask;
            });

        Row(Loc.T("Blokovaní lidé", "Blocked people"), "", Loc.T("Zobrazit", "Show"), async () => await Blocked());
    }

    void Appearance()
    {
        Section(Loc.T("Vzhled", "Appearance"));
        Choice(Loc.T("Motiv", "Theme"),
            new[] { Loc.T("Podle systému", "Use system setting"), Loc.T("Světlý", "Light"), Loc.T("Tmavý", "Dark") },
            (int)AppSettings.Theme, index =>
            {
                // The cast works only while the ThemeChoice order matches the option order:
                // system, light, dark.
                AppSettings.Theme = (ThemeChoice)index;
                return Task.CompletedTask;
            });
        Choice(Loc.T("Jazyk", "Language"),
            new[] { Loc.T("Podle systému", "Use system setting"), "Čeština", "English" },
            (int)AppSettings.Language, index =>
            {
                AppSettings.Language = (LanguageChoice)index;
                // The notice text uses the language that is active now, and Rebuild makes the
                // notice appear at once.
                notice = Loc.T("Jazyk se změní po restartu aplikace.", "The language changes after restarting the app.");
                Rebuild();
                return Task.CompletedTask;
            });
    }

    void Notifications()
    {
        Section(Loc.T("Oznámení a pozadí", "Notifications and background"));
        Toggle(Loc.T("Zobrazovat oznámení o zprávách", "Show message notifications"), "", AppSettings.Notifications, on =>
        {
            AppSettings.Notifications = on;
            return Task.CompletedTask;
        });
        Toggle(Loc.T("Zvuk při nové zprávě", "Sound for new messages"), "", AppSettings.Sound, on =>
        {
            AppSettings.Sound = on;
            // Turning sound on plays the chime immediately as a preview; turning it off plays
            // nothing.
            if (on) Chime.Play();
            return Task.CompletedTask;
        });

        // The preview choice is left out entirely while preferences are not loaded.
        var p = model.Prefs;
        if (p is not null)
            Choice(Loc.T("Text v oznámení", "Text in notifications"),
                new[]
                {
                    Loc.T("Vždy text zprávy", "Always show text"),
                    Loc.T("Po odemknutí", "When unlocked"),
                    Loc.T("Nikdy", "Never"),
                },
                p.NotificationPreview switch { NotificationText.Always => 0, NotificationText.WhenUnlocked => 1, _ => 2 },
                index => model.ChangePrefs(x => x with
                {
                    NotificationPreview = index == 0 ? NotificationText.Always :
                        index == 1 ? NotificationText.WhenUnlocked : NotificationText.Never,
                }));

        Toggle(Loc.T("Spouštět s Windows", "Start with Windows"),
            Loc.T("Aplikace se po přihlášení do Windows spustí na pozadí.", "The app starts in the background when you sign in to Windows."),
            Startup.Enabled, on =>
            {
                Startup.Set(on);
                return Task.CompletedTask;
            });
        Toggle(Loc.T("Po zavření okna běžet na pozadí", "Keep running in the background when the window is closed"),
            Loc.T("Aplikace zůstane v oznamovací oblasti a dál ukazuje oznámení.", "The app stays in the notification area and keeps showing notifications."),
            AppSettings.CloseToTray, on =>
            {
                AppSettings.CloseToTray = on;
                return Task.CompletedTask;
            });
    }

    void Security()
    {
        var info = model.Encryption.Info;
        // Resolved once here, not in every callback. By the time a dialog has
        // finished, the sheet it sat on may have changed its content.
        var owner = XamlRoot;

        Section(Loc.T("Zabezpečení", "Security"));
        // Counts as verified only when encryption info exists and reports it, and with no info the
        // status text is left empty.
        var verified = info?.DeviceVerified == true;
        // The Verify button appears only when the encryption state needs verification, because a
        // null action makes Row draw no button.
        Row(Loc.T("Toto zařízení", "This device"),
            info is null ? "" : verified ? Loc.T("Ověřené", "Verified") : Loc.T("Neověřené", "Unverified"),
            model.Encryption.NeedsVerification ? Loc.T("Ověřit", "Verify") : null,
            async () => await SecurityDialogs.VerifyDevice(owner, client!, model.Encryption));

        // With no info, or a value outside the three cases, the backup row has no status text.
        var recovery = info?.Recovery switch
        {
            Recovery.Enabled => Loc.T("Zapnutá", "On"),
            Recovery.Incomplete => Loc.T("Nedokončená", "Incomplete"),
            Recovery.Disabled => Loc.T("Vypnutá", "Off"),
            _ => "",
        };
        Row(Loc.T("Záloha klíčů", "Key backup"), recovery,
            info?.CanEnableRecovery == true ? Loc.T("Nastavit", "Set up") : null,
            async () => await SecurityDialogs.Backup(owner, client!));

        // Changing the phrase needs three things: info exists, backup is enabled, and the device
        // is verified. Otherwise the row shows why and offers no button.
        var passphraseAllowed = info is not null && info.Recovery == Recovery.Enabled && info.DeviceVerified;
        Row(Loc.T("Bezpečnostní fráze", "Security phrase"),
            passphraseAllowed ? "" : Loc.T("Jde změnit jen na ověřeném zařízení se zapnutou zálohou.", "Can only be changed on a verified device with backup turned on."),
            passphraseAllowed ? Loc.T("Změnit", "Change") : null,
            async () => await SecurityDialogs.ChangePassphrase(owner, client!));

        Row(Loc.T("Heslo k účtu", "Account password"), "", Loc.T("Změnit", "Change"),
            async () => await SecurityDialogs.ChangePassword(owner, client!));
        Row(Loc.T("Moje zařízení", "My devices"),
            info is null ? "" : Loc.T($"Další zařízení: {info.OtherDevices}", $"Other devices: {info.OtherDevices}"),
            Loc.T("Zobrazit", "Show"), async () => await SecurityDialogs.Devices(owner, client!));

        AppLockRows();
    }

    void AppLockRows()
    {
        // Resolved once for the lock dialogs, for the same reason as in Security.
        var owner = XamlRoot;
        var lockController = model.Lock;

        // When the lock is off, the only row offers to turn it on, and the timeout, Hello and wipe
        // rows are skipped.
        if (!lockController.Enabled)
        {
            Row(Loc.T("Zámek aplikace", "App lock"), Loc.T("Vypnutý", "Off"),
                Loc.T("Zapnout", "Turn on"), async () => await AppLockDialogs.Enable(owner, lockController));
            return;
        }

        Row(Loc.T("Zámek aplikace", "App lock"), Loc.T("Zapnutý", "On"),
            Loc.T("Změnit PIN", "Change PIN"), async () => await AppLockDialogs.ChangePin(owner, lockController));

        // Settings is assumed present whenever the lock is enabled.
        var settings = lockController.Settings!;
        // A stored timeout that is not in Timeouts gives IndexOf -1, which Math.Max turns into 0,
        // so the first option is shown. Choosing an option keeps the biometrics flag captured at
        // build time.
        Choice(Loc.T("Zamknout po", "Lock after"),
            AppLockDialogs.Timeouts.Select(AppLockDialogs.TimeoutLabel).ToArray(),
            Math.Max(0, Array.IndexOf(AppLockDialogs.Timeouts, settings.TimeoutSeconds)),
            index => lockController.Update(settings.Biometrics, AppLockDialogs.Timeouts[index]));

        if (helloAvailable)
            Toggle(Loc.T("Odemykat pomocí Windows Hello", "Unlock with Windows Hello"), "", settings.Biometrics,
                on => lockController.Update(on, settings.TimeoutSeconds));

        // The wrong-PIN limit comes from the core library, and the label shows that number.
        var wipeAfter = ZenlerioFfiMethods.AppLockWipeAttempts();
        // SetWipe is passed directly as the change callback, so its ZenlerioException becomes a
        // notice through Toggle.
        Toggle(Loc.T($"Smazat data po {wipeAfter} chybných PINech", $"Erase data after {wipeAfter} wrong PINs"),
            Loc.T("Aplikace se odhlásí a smaže z tohoto počítače zprávy i klíče. Staré zprávy pak obnovíš jen se zálohou klíčů.",
                  "The app signs out and erases messages and keys from this computer. Older messages can then only be restored with the key backup."),
            settings.WipeAfterFailures, lockController.SetWipe);

        // The empty title and value leave a row that holds only the Turn off button.
        Row("", "", Loc.T("Vypnout zámek", "Turn off lock"), async () =>
            await AppLockDialogs.Confirm(owner, lockController, Loc.T("Vypnout zámek", "Turn off lock"), Loc.T("Vypnout", "Turn off"), lockController.Disable));
    }

    void Account()
    {
        Section(Loc.T("Účet", "Account"));
        Row(Loc.T("Smazat účet", "Delete account"), Loc.T("Účet se trvale zruší. Nejde to vrátit.", "The account is permanently closed. This cannot be undone."),
            Loc.T("Smazat", "Delete"), async () => await DeleteAccount());
    }

    void About()
    {
        Section(Loc.T("O aplikaci", "About"));
        Row(Loc.T("Průvodce", "Guide"), Loc.T("Znovu projdi úvodní nastavení.", "Go through the first-run setup again."),
            Loc.T("Spustit", "Start"), () => { model.ShowOnboarding(); return Task.CompletedTask; });
        var v = AppVersion.Current;
        Row("SyreVik",
            Loc.T("Verze " + v + " · jádro " + ZenlerioFfiMethods.CoreVersion(), "Version " + v + " · core " + ZenlerioFfiMethods.CoreVersion()),
            Loc.T("Co je nového", "What's new"), async () => await ChangelogDialog.Show(XamlRoot, false));

        Toggle(Loc.T("Aktualizovat automaticky", "Update automatically"),
            Loc.T("Aplikace jednou za několik hodin zkontroluje novou verzi a nabídne ji.", "The app checks for a new version every few hours and offers it."),
            AppSettings.AutoUpdate, on =>
            {
                AppSettings.AutoUpdate = on;
                return Task.CompletedTask;
            });

        // When a newer version is already known, its name is shown; otherwise the row describes
        // the check.
        var available = Updater.Available;
        Row(Loc.T("Aktualizace", "Updates"),
            available is not null
                ? Loc.T("K dispozici je verze " + available.VersionName + ".", "Version " + available.VersionName + " is available.")
                : Loc.T("Zkontroluje, jestli je venku novější verze.", "Checks whether a newer version is out."),
            Loc.T("Zkontrolovat", "Check"), async () => await CheckForUpdate());
    }

    async Task Blocked()
    {
        if (client is null) return;
        // The dialog is built once around this panel, and Fill refills it in place.
        var list = new StackPanel { Spacing = 8, Width = 420 };
        var owner = XamlRoot;
        var dialog = Dialogs.Create(owner, Loc.T("Blokovaní lidé", "Blocked people"),
            new ScrollViewer { MaxHeight = 420, Content = list }, null, Loc.T("Zavřít", "Close"));

        // Reloads the blocked list into the open dialog. Each Unblock calls Fill again, so the
        // list reflects the server after every change.
        async Task Fill()
        {
            list.Children.Clear();
            try
            {
                var users = await client.BlockedUsers();
                // An empty list gets a note instead of rows.
                if (users.Length == 0) list.Children.Add(SecurityDialogs.Note(Loc.T("Nikoho jsi nezablokoval(a).", "You have not blocked anyone.")));
                foreach (var user in users)
                {
                    // Falls back to the raw user identifier when no display name is known.
                    var name = await client.UserDisplayName(user) ?? user;
                    var row = new Grid { ColumnSpacing = 10 };
                    row.ColumnDefinitions.Add(new() { Width = new GridLength(1, GridUnitType.Star) });
                    row.ColumnDefinitions.Add(new() { Width = GridLength.Auto });
                    row.Children.Add(new TextBlock { Text = name, VerticalAlignment = VerticalAlignment.Center, TextTrimming = TextTrimming.CharacterEllipsis });
                    var unblock = new Button { Content = Loc.T("Odblokovat", "Unblock") };
                    Grid.SetColumn(unblock, 1);
                    unblock.Click += async (_, _) =>
                    {
                        // Passes false so the settings pane behind the dialog is not rebuilt. A
                        // notice from an error still appears on the next rebuild.
                        await Attempt(() => client.UnblockUser(user), false);
                        await Fill();
                    };
                    row.Children.Add(unblock);
                    list.Children.Add(row);
                }
            }
            catch (ZenlerioException) { list.Children.Add(SecurityDialogs.Note(Loc.T("Seznam se nepodařilo načíst.", "The list could not be loaded."))); }
        }

        // The list is filled before the dialog is shown, so it opens with content.
        await Fill();
        await Dialogs.ShowQueued(dialog);
    }

    async Task DeleteAccount()
    {
        if (client is null) return;
        // The confirmation word is localized, and comparison is exact and case-sensitive after
        // trimming, so typing "delete" in English does not enable the button.
        var word = Loc.T("SMAZAT", "DELETE");

        var fields = new StackPanel { Spacing = 8, Width = 440 };
        fields.Children.Add(SecurityDialogs.Note(Loc.T("Přihlásit se už nepůjde a stejné jméno nepůjde znovu zaregistrovat. Server smaže jméno a profilovou fotku a odebere tě ze všech chatů. " +
            "Zprávy, které už lidé mají, jim zůstanou. Všechno, co je uložené v tomhle zařízení, se smaže.",
            "You will no longer be able to sign in and the same name cannot be registered again. The server deletes your name and picture and removes you from all chats. " +
            "Messages people already have stay with them. Everything stored on this device is deleted.")));
        var password = new PasswordBox { PlaceholderText = Loc.T("Heslo k účtu", "Account password") };
        var confirm = new TextBox { PlaceholderText = Loc.T("Pro potvrzení napiš " + word, "Type " + word + " to confirm") };
        var problem = new TextBlock { TextWrapping = TextWrapping.Wrap, FontSize = 12,
            Foreground = new Microsoft.UI.Xaml.Media.SolidColorBrush(Windows.UI.Color.FromArgb(255, 0xef, 0x44, 0x44)), Visibility = Visibility.Collapsed };
        fields.Children.Add(password);
        fields.Children.Add(confirm);
        fields.Children.Add(problem);

        // Set only after a successful deletion, so closing or cancelling the dialog leaves the
        // session alone.
        var done = false;
        var dialog = Dialogs.Create(XamlRoot, Loc.T("Smazat účet", "Delete account"), fields,
            Loc.T("Trvale smazat účet", "Permanently delete account"), null);
        dialog.IsPrimaryButtonEnabled = false;
        // Runs on every edit of either field, and the primary button enables only with a non-empty
        // password and the exact word.
        void Check() => dialog.IsPrimaryButtonEnabled = password.Password.Length > 0 && confirm.Text.Trim() == word;
        password.PasswordChanged += (_, _) => Check();
        confirm.TextChanged += (_, _) => Check();
        dialog.PrimaryButtonClick += async (_, args) =>
        {
            // The deferral and Cancel keep the dialog open while the request runs. Success hides
            // it explicitly, and an error shows its text and lets the user retry.
            var deferral = args.GetDeferral();
            args.Cancel = true;
            try
            {
                await client.DeleteAccount(password.Password);
                done = true;
                dialog.Hide();
            }
            catch (ZenlerioException e)
            {
                problem.Text = SecurityDialogs.Problem(e);
                problem.Visibility = Visibility.Visible;
            }
            deferral.Complete();
        };
        await Dialogs.ShowQueued(dialog);
        // Sign-out waits until the dialog has closed and happens only after the server confirmed
        // the deletion.
        if (done) await model.SignOut();
    }

    async Task CheckForUpdate()
    {
        var result = await Updater.Check();
        // The nullable result has three outcomes: true offers the update, false reports that this
        // is the latest version, and null reports a failed check.
        if (result == true)
        {
            await Updater.Offer(XamlRoot);
            return;
        }
        var text = result == false
            ? Loc.T("Máš nejnovější verzi.", "You have the latest version.")
            : Loc.T("Kontrola se nepodařila. Zkus to znovu později.", "The check failed. Try again later.");
        await Dialogs.ShowQueued(Dialogs.Create(XamlRoot, Loc.T("Aktualizace", "Updates"),
            new TextBlock { Text = text, TextWrapping = TextWrapping.Wrap }, null, Loc.T("Zavřít", "Close")));
    }

    // --- Layout ----------------------------------------------------------

    async Task Attempt(Func<Task> action, bool rebuild = true)
    {
        // Other exception types are not caught here and propagate to the caller.
        try { await action(); }
        catch (ZenlerioException e) { notice = AppModel.ErrorText(e); }
        catch (IOException) { notice = Loc.T("Soubor se nepodařilo přečíst.", "The file could not be read."); }
        // The rebuild also runs after a failure, so the notice appears and controls show the
        // cached values again.
        if (rebuild) Rebuild();
    }

    void Section(string title)
    {
        Body.Children.Add(new TextBlock { Text = title, FontSize = 13,
            FontWeight = Microsoft.UI.Text.FontWeights.SemiBold,
            Margin = new Microsoft.UI.Xaml.Thickness(0, 14, 0, 4),
            Foreground = (Microsoft.UI.Xaml.Media.Brush)Microsoft.UI.Xaml.Application.Current.Resources["ZenlerioAccentSoftBrush"] });
    }

    /// <summary>
    /// The same translucent gray background as Row, at low alpha, so it adapts to both light and
    /// dark themes.
    /// </summary>
    static StackPanel Card() => new()
    {
        Spacing = 8, Padding = new Microsoft.UI.Xaml.Thickness(14),
        Background = new Microsoft.UI.Xaml.Media.SolidColorBrush(Windows.UI.Color.FromArgb(0x18, 0x80, 0x80, 0x80)),
        CornerRadius = new Microsoft.UI.Xaml.CornerRadius(8),
    };

    /// <summary>
    /// Builds a switch in a Row. If the change throws a ZenlerioException, the pane rebuilds with a
    /// notice, recreating the switch from the current setting.
    /// </summary>
    void Toggle(string title, string note, bool value, Func<bool, Task> change)
    {
        var toggle = new ToggleSwitch { IsOn = value, OnContent = "", OffContent = "", MinWidth = 0 };
        toggle.Toggled += async (_, _) =>
        {
            try { await change(toggle.IsOn); }
            catch (ZenlerioException e) { notice = AppModel.ErrorText(e); Rebuild(); }
        };
        Row(title, note, null, null, toggle);
    }

    /// <summary>
    /// Builds a ComboBox in a Row and calls change only for a real new selection, not for the
    /// initial SelectedIndex assignment.
    /// </summary>
    void Choice(string title, string[] options, int selected, Func<int, Task> change)
    {
        var combo = new ComboBox { MinWidth = 200 };
        foreach (var option in options) combo.Items.Add(option);
        combo.SelectedIndex = selected;
        var current = selected;
        combo.SelectionChanged += async (_, _) =>
        {
            // Index -1 during clearing and a reselect of the value this row currently holds are
            // ignored. That value follows each change, since not every change rebuilds the pane.
            var index = combo.SelectedIndex;
            if (index < 0 || index == current) return;
            current = index;
            try { await change(index); }
            catch (ZenlerioException e) { notice = AppModel.ErrorText(e); Rebuild(); }
        };
        Row(title, "", null, null, combo);
    }

    /// <summary>
    /// Builds one row: title and muted value on the left, and on the right either the given control
    /// or a button. The control takes precedence, the button needs both action and click, and an
    /// empty title or value is omitted.
    /// </summary>
    void Row(string title, string value, string? action, Func<Task>? click, UIElement? extra = null)
    {
        var grid = new Grid { ColumnSpacing = 12, Padding = new Microsoft.UI.Xaml.Thickness(14, 10, 14, 10), CornerRadius = new Microsoft.UI.Xaml.CornerRadius(8) };
        grid.Background = new Microsoft.UI.Xaml.Media.SolidColorBrush(Windows.UI.Color.FromArgb(0x18, 0x80, 0x80, 0x80));
        grid.ColumnDefinitions.Add(new() { Width = new GridLength(1, GridUnitType.Star) });
        grid.ColumnDefinitions.Add(new() { Width = GridLength.Auto });

        var text = new StackPanel { VerticalAlignment = VerticalAlignment.Center };
        if (title.Length > 0) text.Children.Add(new TextBlock { Text = title, FontWeight = Microsoft.UI.Text.FontWeights.SemiBold, Foreground = Ink, TextWrapping = TextWrapping.Wrap });
        if (value.Length > 0) text.Children.Add(new TextBlock { Text = value, FontSize = 12, TextWrapping = TextWrapping.Wrap, Foreground = Muted });
        grid.Children.Add(text);

        if (extra is not null)
        {
            // Grid.SetColumn takes a FrameworkElement, so the extra control must be one; the
            // ToggleSwitch and ComboBox passed here are.
            Grid.SetColumn((FrameworkElement)extra, 1);
            grid.Children.Add(extra);
        }
        else if (action is not null && click is not null)
        {
            var button = new Button { Content = action };
            Grid.SetColumn(button, 1);
            button.Click += async (_, _) => await click();
            grid.Children.Add(button);
        }
        Body.Children.Add(grid);
    }
}
