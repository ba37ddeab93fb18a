/*
 * Runs a six-step first-launch walkthrough inside one control, and every step is rebuilt from
 * scratch into the Body panel. Begin attaches Refresh to the model's preference and encryption
 * change events, and End detaches it. While the control is visible, any saved choice or new
 * encryption state redraws the current step. The step cards write each choice straight away
 * through Save. Those writes are separate from the final write, which marks the walkthrough as
 * done and then raises Finished. The summary step links back to earlier steps by setting the step
 * index and rendering again.
 */
namespace SyreVik;

using Microsoft.UI;
using Microsoft.UI.Text;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;
using System;
using System.Linq;
using uniffi.zenlerio_ffi;
using Windows.UI;

// První spuštění. Šest kroků je líčení, ne právní text. Zapisuje se až na úplném
// konci, takže když se někdo v půlce vykašle, příště uvítání probíhá od začátku.
public sealed partial class OnboardingView : UserControl
{
    /// <summary>
    /// Must equal the length of Art, because Render passes the step index to Hero, which indexes
    /// Art with it.
    /// </summary>
    private const int StepCount = 6;

    /// <summary>
    /// Taken once from the application-wide model, so the view reads and writes the same
    /// preferences and encryption state as the rest of the app.
    /// </summary>
    private readonly AppModel model = App.Model;
    /// <summary>
    /// Current step index, kept in 0..StepCount-1 by OnBack, OnNext and the summary links. Step 5
    /// is the summary.
    /// </summary>
    private int step;

    public OnboardingView() => this.InitializeComponent();

    /// <summary>
    /// Raised once when the user leaves the last step, after the done flag has been attempted and
    /// the forced flag cleared.
    /// </summary>
    internal event Action? Finished;

    private static Brush Ink => (Brush)Application.Current.Resources["ZenlerioInkBrush"];
    private static Brush Muted => (Brush)Application.Current.Resources["ZenlerioInkMutedBrush"];
    /// <summary>
    /// Opaque accent colour shared by the progress dots, icons and selected cards. Several tints
    /// below repeat its RGB with a lower alpha.
    /// </summary>
    private static Color Accent => Color.FromArgb(255, 139, 92, 246);

    /// <summary>
    /// The start value is not range-checked here, so callers must pass 0..5; anything outside makes
    /// Hero index past Art.
    /// </summary>
    internal void Begin(int start = 0)
    {
        this.step = start;

        // Detaching before attaching keeps exactly one subscription per event, even when Begin is
        // called twice without End. Removing a handler that was never added does nothing.
        this.model.PrefsChanged -= this.Refresh;
        this.model.Encryption.Changed -= this.Refresh;
        this.model.PrefsChanged += this.Refresh;
        this.model.Encryption.Changed += this.Refresh;

        this.Render();
    }

    internal void End()
    {
        // Must run whenever the view is dismissed, or the model's events keep this control alive
        // and keep rebuilding it.
        this.model.PrefsChanged -= this.Refresh;
        this.model.Encryption.Changed -= this.Refresh;
    }

    private void Refresh()
    {
        // Model events can arrive while the control is hidden. Skipping the rebuild then avoids
        // work, and Begin renders again anyway when the walkthrough is shown.
        if (this.Visibility == Visibility.Visible)
            this.Render();
    }

    private void OnBack(object sender, RoutedEventArgs e)
    {
        // Stops at 0, where the Back button is also collapsed by Render.
        if (this.step > 0)
        {
            this.step--;
            this.Render();
        }
    }

    private async void OnNext(object sender, RoutedEventArgs e)
    {
        // On steps 0..4 Next only advances and redraws. Only step 5 falls through to the
        // completion path.
        if (this.step < StepCount - 1)
        {
            this.step++;
            this.Render();
            return;
        }

        // Detached before the save, so the PrefsChanged raised by saving the done flag does not
        // rebuild a walkthrough that is about to close.
        this.End();
        try
        {
            await this.model.ChangePrefs(p => p with
            {
                OnboardingDone = true,
            });
        }
        catch (ZenlerioException)
        {
            // Nevadí tu, poslední krok nesmí uvíznout na místě.
        }

        // Runs even when the save threw, so the user always leaves the walkthrough. In that case
        // the done flag may not be stored, and the walkthrough can appear again on the next
        // launch.
        this.model.OnboardingForced = false;
        this.Finished?.Invoke();
    }

    /// <summary>
    /// Fallback used until the model has loaded preferences, so every step can render without a
    /// null check. Its notification and location values, WhenUnlocked and Neighborhood, are the
    /// same options the cards badge as recommended.
    /// </summary>
    private DevicePreferences Prefs => this.model.Prefs ?? new DevicePreferences(
        false,
        ChatLook.Classic,
        NotificationText.WhenUnlocked,
        LocationArea.Neighborhood,
        true,
        true,
        true,
        false);

    /// <summary>
    /// This is async void, so the card handlers can fire and forget. Only ZenlerioException is caught;
    /// anything else escapes to the UI thread. Save never re-renders itself, so a card's selected
    /// look updates only when PrefsChanged reaches Refresh.
    /// </summary>
    private async void Save(Func<DevicePreferences, DevicePreferences> change)
    {
        // The change function receives the current preferences and returns a modified copy. Every
        // caller in this view builds that copy with a `with` expression that sets one property.
        try
        {
            await this.model.ChangePrefs(change);
        }
        catch (ZenlerioException)
        {
            // Vypínač zůstane, tak jak si uživatel sáhl.
        }
    }

    private void Render()
    {
        // Back is hidden on the first step. The counter is one-based, so step 2 reads "3/6".
        this.BackButton.Visibility = this.step > 0 ? Visibility.Visible : Visibility.Collapsed;
        this.ProgressText.Text = $"{this.step + 1}/{StepCount}";
        // Only the last step's button says it leads to the chats, matching the point where OnNext
        // completes instead of advancing.
        this.NextButton.Content = this.step == StepCount - 1
            ? Loc.T("Do chatů", "To the chats")
            : Loc.T("Pokračovat", "Continue");

        // Dots are recreated on each render rather than updated. On step 2, dots 0 to 2 use the
        // accent colour, dot 2 is widened to 22, and dots 3 to 5 stay 8 wide in translucent grey.
        this.Dots.Children.Clear();
        for (var i = 0; i < StepCount; i++)
        {
            this.Dots.Children.Add(new Border
            {
                Width = i == this.step ? 22 : 8,
                Height = 8,
                CornerRadius = new CornerRadius(4),
                Background = new SolidColorBrush(i <= this.step
                    ? Accent
                    : Color.FromArgb(70, 128, 128, 128)),
            });
        }

        // The whole step body is discarded and rebuilt, with the illustration always first.
        // Handlers from earlier cards go away with their elements.
        this.Body.Children.Clear();
        this.Body.Children.Add(Hero(this.step));

        // Only the first word of the own name is used. For "  A B" the split drops empty entries
        // and yields "A". An empty or all-space name leaves "", which selects the greeting without
        // a name.
        var name = this.model.OwnName.Split(' ', StringSplitOptions.RemoveEmptyEntries).FirstOrDefault() ?? "";

        switch (this.step)
        {
            // The step numbers here are the targets that Summary's Change links jump back to: 1
            // unlock, 2 notifications, 3 location, 4 visibility.
            case 0:
                this.Title(
                    name.Length > 0 ? Loc.T($"Ahoj, {name}.", $"Hi, {name}.") : Loc.T("Ahoj.", "Hi."),
                    Loc.T(
                        "Vítej v SyreVik. Než začneš, tady je náš slib.",
                        "Welcome to SyreVik. Before you start, here is our promise."));
                this.Promise(
                    "\uE72E",
                    Loc.T("Zprávy čtete jen vy", "Only you read your messages"),
                    Loc.T(
                        "V šifrovaných chatech nevidí obsah nikdo jiný, ani server.",
                        "In encrypted chats nobody else sees the content, not even the server."));
                this.Promise(
                    "\uE899",
                    Loc.T("Žádné reklamy ani prodej dat", "No ads, no selling data"),
                    Loc.T(
                        "Žádná analytika, žádné sledování. Nejsi produkt.",
                        "No analytics, no tracking. You are not the product."));
                this.Promise(
                    "\uE8FD",
                    Loc.T("Žádný algoritmus", "No algorithm"),
                    Loc.T(
                        "Zprávy jdou tak, jak přišly. Nic se neřadí ani netlačí dopředu.",
                        "Messages come in the order they arrived. Nothing is ranked or pushed forward."));
                break;

            case 1:
                this.Title(
                    Loc.T("Odemkni starší zprávy", "Unlock older messages"),
                    Loc.T(
                        "Zadej heslo pro obnovu, nebo potvrď přihlášení z jiného zařízení.",
                        "Enter the recovery phrase, or confirm the sign-in from another device."));
                this.Unlock();
                break;

            case 2:
                this.Title(
                    Loc.T("Co uvidíš v oznámení?", "What will you see in notifications?"),
                    Loc.T(
                        "Rozhodni, kolik toho prozradí zamčená obrazovka.",
                        "Decide how much the lock screen reveals."));
                this.Notifications();
                break;

            case 3:
                this.Title(
                    Loc.T("Poloha, jen když chceš", "Location, only when you want"),
                    Loc.T(
                        "Polohu posíláš jen ty, a jen tak přesně, jak si nastavíš.",
                        "Only you send your location, and only as precisely as you set."));
                this.Location();
                break;

            case 4:
                this.Title(
                    Loc.T("Kdo uvidí, že jsi online?", "Who sees that you are online?"),
                    Loc.T(
                        "Aura kolem avataru ukáže, kdo je tu a kdo právě píše.",
                        "The aura around the avatar shows who is here and who is typing."));
                this.Visibility_();
                break;

            // Also catches any index above 4. In practice that is only step 5, since navigation
            // never goes past StepCount - 1.
            default:
                this.Title(
                    Loc.T("Hotovo", "Done"),
                    Loc.T("Tvoje volby. Platí jen pro toto zařízení.", "Your choices. They apply to this device only."));
                this.Summary();
                break;
        }
    }

    /// <summary>
    /// One illustration name per step, in step order. Hero builds the asset path from the entry at
    /// the step index.
    /// </summary>
    private static readonly string[] Art =
    {
        "welcome", "unlock", "notifications", "location", "visibility", "done",
    };

    /// <summary>
    /// The SVG is rasterised at a fixed 1120 by 480 pixels and then scaled uniformly, capped at 250
    /// pixels tall.
    /// </summary>
    private static FrameworkElement Hero(int index) => new Image
    {
        Source = new SvgImageSource(new Uri($"ms-appx:///Assets/onboarding/{Art[index]}.svg"))
        {
            RasterizePixelWidth = 1120,
            RasterizePixelHeight = 480,
        },
        Stretch = Stretch.Uniform,
        MaxHeight = 250,
        HorizontalAlignment = HorizontalAlignment.Center,
        Margin = new Thickness(0, 0, 0, 6),
    };

    /// <summary>
    /// Writes into the fixed header text blocks, which sit outside Body and are therefore not
    /// cleared by Render.
    /// </summary>
    private void Title(string title, string subtitle)
    {
        this.TitleText.Text = title;
        this.SubtitleText.Text = subtitle;
    }

    /// <summary>
    /// Appends a static two-column row: the icon tile sizes to its content, and the text takes the
    /// remaining width and wraps.
    /// </summary>
    private void Promise(string glyph, string title, string body)
    {
        var row = new Grid
        {
            ColumnSpacing = 16,
            Padding = new Thickness(4, 6, 4, 6),
        };
        row.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        row.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

        row.Children.Add(new Border
        {
            Width = 48,
            Height = 48,
            CornerRadius = new CornerRadius(16),
            Background = new SolidColorBrush(Color.FromArgb(51, 139, 92, 246)),
            Child = new FontIcon { Glyph = glyph, FontSize = 22, Foreground = new SolidColorBrush(Accent) },
        });

        var text = new StackPanel { Spacing = 2, VerticalAlignment = VerticalAlignment.Center };
        Grid.SetColumn(text, 1);
        text.Children.Add(new TextBlock
        {
            Text = title,
            FontSize = 16,
            FontWeight = FontWeights.SemiBold,
            Foreground = Ink,
            TextWrapping = TextWrapping.Wrap,
        });
        text.Children.Add(new TextBlock
        {
            Text = body,
            FontSize = 13,
            Foreground = Muted,
            TextWrapping = TextWrapping.Wrap,
        });
        row.Children.Add(text);

        this.Body.Children.Add(row);
    }

    /// <summary>
    /// Appends the card to Body and also returns it. A null click leaves the card with no tap
    /// handler, so it is only informational. The badge and extra element are added only when
    /// supplied.
    /// </summary>
    private Border Card(string title, string body, bool selected, Action? click, string? badge = null, UIElement? extra = null)
    {
        var stack = new StackPanel { Spacing = 4 };

        var titleRow = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 10 };
        titleRow.Children.Add(new TextBlock
        {
            Text = title,
            FontSize = 16,
            FontWeight = FontWeights.SemiBold,
            Foreground = Ink,
            VerticalAlignment = VerticalAlignment.Center,
        });
        if (badge is not null)
        {
            titleRow.Children.Add(new Border
            {
                CornerRadius = new CornerRadius(10),
                Padding = new Thickness(8, 2, 8, 2),
                Background = new SolidColorBrush(Color.FromArgb(64, 139, 92, 246)),
                Child = new TextBlock
                {
                    Text = badge,
                    FontSize = 11,
                    FontWeight = FontWeights.SemiBold,
                    Foreground = Ink,
                },
            });
        }
        stack.Children.Add(titleRow);

        stack.Children.Add(new TextBlock
        {
            Text = body,
            FontSize = 13,
            Foreground = Muted,
            TextWrapping = TextWrapping.Wrap,
        });

        if (extra is not null)
            stack.Children.Add(extra);

        // Selection is shown with a 2-pixel accent border and accent-tinted fill. Unselected cards
        // use the theme's card brushes with a 1-pixel edge.
        var border = new Border
        {
            Child = stack,
            CornerRadius = new CornerRadius(18),
            Padding = new Thickness(18, 14, 18, 14),
            BorderThickness = new Thickness(selected ? 2 : 1),
            BorderBrush = selected
                ? new SolidColorBrush(Accent)
                : (Brush)Application.Current.Resources["ZenlerioCardEdgeBrush"],
            Background = selected
                ? new SolidColorBrush(Color.FromArgb(31, 139, 92, 246))
                : (Brush)Application.Current.Resources["ZenlerioCardBrush"],
        };

        if (click is not null)
        {
            // The tap handler calls the supplied action with no arguments. Any state change and
            // redraw are left to that action and the model events it causes.
            border.Tapped += (_, _) => click();
        }

        this.Body.Children.Add(border);
        return border;
    }

    // Info se jen čte; tahle obrazovka nic neověřuje, to dělají dialogy samy.
    private void Unlock()
    {
        // These values are read once per render. The lambdas below capture them, so a card's
        // dialog uses the client and root as they were when the card was built.
        var info = this.model.Encryption.Info;
        var client = this.model.Client;
        var root = this.XamlRoot;

        // Until encryption info or the client exists, a single inert loading card is shown.
        // Encryption.Changed later triggers Refresh, which replaces it.
        if (info is null || client is null)
        {
            this.Card(Loc.T("Načítám…", "Loading…"), "", false, null);
            return;
        }

        // A verified device gets one selected, non-clickable card and no unlock options.
        if (info.DeviceVerified)
        {
            this.Card(
                Loc.T("Starší zprávy jsou odemčené", "Older messages are unlocked"),
                Loc.T("Toto zařízení je ověřené a vidí celou historii.", "This device is verified and sees the whole history."),
                true,
                null);
            return;
        }

        // With neither recovery nor device verification possible, the wording depends on whether
        // the account already has an identity. Either way no action is offered.
        if (!info.CanRecover && !info.CanVerifyWithDevice)
        {
            this.Card(
                info.HasIdentity
                    ? Loc.T("Odemknutí teď není dostupné", "Unlocking is not available right now")
                    : Loc.T("Není co odemykat", "Nothing to unlock"),
                info.HasIdentity
                    ? Loc.T(
                        "Účet nemá zálohu klíčů ani jiné ověřené zařízení. Nové zprávy fungují normálně.",
                        "The account has no key backup and no other verified device. New messages work normally.")
                    : Loc.T(
                        "Účet zatím nemá žádné šifrované zprávy z jiných zařízení.",
                        "The account has no encrypted messages from other devices yet."),
                false,
                null);
            return;
        }

        // From here one or both option cards may appear. The closing card with no click handler is
        // always added after them.
        if (info.CanRecover)
        {
            this.Card(
                Loc.T("Zadat heslo pro obnovu", "Enter the recovery phrase"),
                Loc.T("Fráze nebo klíč ze zálohy, třeba ze staré aplikace.", "The phrase or key from the backup, for example from the old app."),
                false,
                async () => await SecurityDialogs.VerifyDevice(root!, client, this.model.Encryption));
        }

        // Starts a verification of this account against another signed-in device. The root and
        // client captured above are passed to the dialog.
        if (info.CanVerifyWithDevice)
        {
            this.Card(
                Loc.T("Ověřit z jiného zařízení", "Verify from another device"),
                Loc.T(
                    "Na zařízení, kde už je účet přihlášený, porovnáš emoji.",
                    "On a device where the account is already signed in, you compare emoji."),
                false,
                async () => await VerificationDialog.StartSelf(root!, client));
        }

        this.Card(
            Loc.T("Nemám heslo", "I have no phrase"),
            Loc.T(
                "Nic se neděje. Nové zprávy fungují normálně, jen starší šifrované zprávy " +
                "zůstanou na tomto zařízení zamčené. Odemknout je jde kdykoli později " +
                "ze seznamu chatů.",
                "That is fine. New messages work normally, only older encrypted messages " +
                "stay locked on this device. You can unlock them any time later " +
                "from the chat list."),
            false,
            null);
    }

    private void Notifications()
    {
        // Read from the possibly fallback preferences. The card whose value matches is drawn as
        // selected, and a tap saves that single property.
        var current = this.Prefs.NotificationPreview;

        this.Card(
            Loc.T("Vždy text zprávy", "Always the message text"),
            Loc.T(
                "Jméno i text uvidí každý, kdo vidí na displej.",
                "Anyone who can see the display sees the name and the text."),
            current == NotificationText.Always,
            () => this.Save(p => p with { NotificationPreview = NotificationText.Always }),
            extra: Mock(Loc.T("Jana: Jdeš večer ven?", "Jane: Going out tonight?")));

        this.Card(
            Loc.T("Jen na odemčeném zařízení", "Only on an unlocked device"),
            Loc.T(
                "Na zamčené obrazovce jen jméno, text až po odemknutí.",
                "Only the name on the lock screen, the text after unlocking."),
            current == NotificationText.WhenUnlocked,
            () => this.Save(p => p with { NotificationPreview = NotificationText.WhenUnlocked }),
            badge: Loc.T("Doporučeno", "Recommended"),
            extra: Mock(Loc.T("Jana: Nová zpráva · odemkni pro zobrazení", "Jane: New message · unlock to view")));

        this.Card(
            Loc.T("Nikdy", "Never"),
            Loc.T(
                "Jen „Nová zpráva“, bez jména a bez textu.",
                "Just “New message”, without the name and the text."),
            current == NotificationText.Never,
            () => this.Save(p => p with { NotificationPreview = NotificationText.Never }),
            extra: Mock(Loc.T("Nová zpráva", "New message")));
    }

    /// <summary>
    /// Builds a static imitation of a notification, with the app icon and the given text, shown
    /// inside a card to preview what each option reveals.
    /// </summary>
    private static UIElement Mock(string text)
    {
        var box = new Border
        {
            Margin = new Thickness(0, 8, 0, 0),
            CornerRadius = new CornerRadius(12),
            Padding = new Thickness(12, 8, 12, 8),
            Background = new SolidColorBrush(Color.FromArgb(48, 128, 128, 128)),
        };

        var row = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 10 };
        row.Children.Add(new Image
        {
            Source = new BitmapImage(new Uri("ms-appx:///Assets/app.png")),
            Width = 22,
            Height = 22,
        });
        row.Children.Add(new TextBlock
        {
            Text = text,
            FontSize = 12,
            Foreground = Ink,
            VerticalAlignment = VerticalAlignment.Center,
        });
        box.Child = row;
        return box;
    }

    private void Location()
    {
        // Same pattern as Notifications: three cards, one per precision value, and the matching
        // one is selected.
        var current = this.Prefs.LocationPrecision;

        this.Card(
            Loc.T("Přesně", "Exact"),
            Loc.T("Přesné místo, třeba když se hledáte v davu.", "The exact spot, for example when you look for each other in a crowd."),
            current == LocationArea.Exact,
            () => this.Save(p => p with { LocationPrecision = LocationArea.Exact }));

        this.Card(
            Loc.T("Okolí ~500 m", "Area ~500 m"),
            Loc.T(
                "Čtvrť nebo ulice kolem, ne konkrétní dům.",
                "The neighborhood or street around you, not a specific house."),
            current == LocationArea.Neighborhood,
            () => this.Save(p => p with { LocationPrecision = LocationArea.Neighborhood }),
            badge: Loc.T("Doporučeno", "Recommended"));

        this.Card(
            Loc.T("Město ~5 km", "City ~5 km"),
            Loc.T("Jen přibližně, ve kterém městě jsi.", "Only roughly which city you are in."),
            current == LocationArea.City,
            () => this.Save(p => p with { LocationPrecision = LocationArea.City }));
    }

    private void Visibility_()
    {
        // The avatar preview and both switches are built from this single snapshot. A save
        // therefore shows up only after the change event triggers a full re-render.
        var prefs = this.Prefs;

        var preview = new StackPanel
        {
            Orientation = Orientation.Horizontal,
            Spacing = 22,
            HorizontalAlignment = HorizontalAlignment.Center,
            Margin = new Thickness(0, 4, 0, 10),
        };

        // Local helper that appends one avatar column (avatar, name, caption) to the preview row
        // created above.
        void Fill(string name, AvatarAura aura, bool online, string caption)
        {
            var item = new StackPanel
            {
                Spacing = 8,
                HorizontalAlignment = HorizontalAlignment.Center,
            };

            item.Children.Add(new AuraAvatar
            {
                Diameter = 56,
                AvatarId = name,
                DisplayName = name,
                Aura = aura,
                Dot = online,
                HorizontalAlignment = HorizontalAlignment.Center,
            });
            item.Children.Add(new TextBlock
            {
                Text = name,
                FontSize = 13,
                FontWeight = FontWeights.SemiBold,
                Foreground = Ink,
                HorizontalAlignment = HorizontalAlignment.Center,
            });
            item.Children.Add(new TextBlock
            {
                Text = caption,
                FontSize = 11,
                Foreground = Muted,
                HorizontalAlignment = HorizontalAlignment.Center,
            });

            preview.Children.Add(item);
        }

        // The first sample shows the online aura and dot only when presence sharing is on. The
        // second shows the typing aura only when typing sharing is on, with its dot always off.
        // The third is fixed as away whatever the switches say.
        Fill(Loc.T("Jana", "Jane"), prefs.SharePresence ? AvatarAura.Online : AvatarAura.None, prefs.SharePresence, prefs.SharePresence ? Loc.T("online", "online") : Loc.T("skryto", "hidden"));
        Fill(Loc.T("Petr", "Peter"), prefs.ShareTyping ? AvatarAura.Typing : AvatarAura.None, false, prefs.ShareTyping ? Loc.T("píše…", "typing…") : Loc.T("skryto", "hidden"));
        Fill(Loc.T("Eva", "Eve"), AvatarAura.Away, false, Loc.T("mimo", "away"));

        this.Body.Children.Add(preview);

        this.Toggle(
            Loc.T("Ukazovat, že jsem online", "Show that I am online"),
            Loc.T("Ostatní uvidí zelený kroužek, když máš SyreVik otevřené.", "Others see a green ring when you have SyreVik open."),
            prefs.SharePresence,
            on => this.Save(p => p with { SharePresence = on }));

        this.Toggle(
            Loc.T("Ukazovat, že píšu", "Show that I am typing"),
            Loc.T(
                "Kolem tvého avataru se roztočí aura a ostatní uvidí „píše…“.",
                "An aura spins around your avatar and others see “typing…”."),
            prefs.ShareTyping,
            on => this.Save(p => p with { ShareTyping = on }));

        this.Body.Children.Add(new TextBlock
        {
            Text = Loc.T(
                "Platí to vzájemně: co nesdílíš, neuvidíš ani u ostatních.",
                "It works both ways: what you do not share, you do not see from others either."),
            FontSize = 12,
            Foreground = Muted,
            TextWrapping = TextWrapping.Wrap,
        });
    }

    /// <summary>
    /// The switch starts at the stored value. Each flip saves immediately with the new state, and
    /// the following re-render creates a fresh switch.
    /// </summary>
    private void Toggle(string title, string body, bool value, Action<bool> change)
    {
        var toggle = new ToggleSwitch
        {
            IsOn = value,
            OnContent = "",
            OffContent = "",
            MinWidth = 0,
            VerticalAlignment = VerticalAlignment.Center,
        };
        // Reads IsOn inside the handler, so the saved value is the state after the flip.
        toggle.Toggled += (_, _) => change(toggle.IsOn);

        // The text column takes the remaining width and the switch column sizes to its content, so
        // long text wraps before it can push the switch off the card.
        var row = new Grid { ColumnSpacing = 12 };
        row.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
        row.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

        var text = new StackPanel { Spacing = 2 };
        text.Children.Add(new TextBlock
        {
            Text = title,
            FontSize = 16,
            FontWeight = FontWeights.SemiBold,
            Foreground = Ink,
            TextWrapping = TextWrapping.Wrap,
        });
        text.Children.Add(new TextBlock
        {
            Text = body,
            FontSize = 13,
            Foreground = Muted,
            TextWrapping = TextWrapping.Wrap,
        });
        row.Children.Add(text);

        Grid.SetColumn(toggle, 1);
        row.Children.Add(toggle);

        this.Body.Children.Add(new Border
        {
            Child = row,
            CornerRadius = new CornerRadius(18),
            Padding = new Thickness(18, 14, 14, 14),
            BorderThickness = new Thickness(1),
            BorderBrush = (Brush)Application.Current.Resources["ZenlerioCardEdgeBrush"],
            Background = (Brush)Application.Current.Resources["ZenlerioCardBrush"],
        });
    }

    private void Summary()
    {
        var prefs = this.Prefs;
        // May be null. The null-conditional comparison then yields false and the row reads as
        // still locked, the same as an unverified device.
        var info = this.model.Encryption.Info;

        // The last argument of each Line call is the step that row's Change link returns to.
        this.Line(
            Loc.T("Starší zprávy", "Older messages"),
            info?.DeviceVerified == true ? Loc.T("Odemčené", "Unlocked") : Loc.T("Zatím zamčené", "Still locked"),
            1);

        this.Line(
            Loc.T("Oznámení", "Notifications"),
            prefs.NotificationPreview switch
            {
                NotificationText.Always => Loc.T("Vždy text zprávy", "Always the message text"),
                NotificationText.WhenUnlocked => Loc.T("Jen na odemčeném zařízení", "Only on an unlocked device"),
                _ => Loc.T("Nikdy", "Never"),
            },
            2);

        this.Line(
            Loc.T("Poloha", "Location"),
            prefs.LocationPrecision switch
            {
                LocationArea.Exact => Loc.T("Přesně", "Exact"),
                LocationArea.Neighborhood => Loc.T("Okolí ~500 m", "Area ~500 m"),
                _ => Loc.T("Město ~5 km", "City ~5 km"),
            },
            3);

        // Both flags give four combinations. For example, presence off with typing on gives
        // "Typing only".
        this.Line(
            Loc.T("Viditelnost", "Visibility"),
            prefs.SharePresence switch
            {
                true when prefs.ShareTyping => Loc.T("Online i psaní", "Online and typing"),
                true => Loc.T("Jen online", "Online only"),
                false when prefs.ShareTyping => Loc.T("Jen psaní", "Typing only"),
                false => Loc.T("Nic", "Nothing"),
            },
            4);
    }

    private void Line(string title, string value, int target)
    {
        var row = new Grid { ColumnSpacing = 12 };
        row.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
        row.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

        var columns = new StackPanel();
        columns.Children.Add(new TextBlock { Text = title, FontSize = 12, Foreground = Muted });
        columns.Children.Add(new TextBlock
        {
            Text = value,
            FontSize = 16,
            FontWeight = FontWeights.SemiBold,
            Foreground = Ink,
            TextWrapping = TextWrapping.Wrap,
        });
        row.Children.Add(columns);

        // Jumps back to the step named by target, without saving anything. From there, Next walks
        // forward step by step again. For target 2, that means steps 3 and 4 before the summary.
        var change = new HyperlinkButton { Content = Loc.T("Změnit", "Change") };
        change.Click += (_, _) =>
        {
            this.step = target;
            this.Render();
        };
        Grid.SetColumn(change, 1);
        row.Children.Add(change);

        this.Body.Children.Add(new Border
        {
            Child = row,
            CornerRadius = new CornerRadius(16),
            Padding = new Thickness(18, 10, 12, 10),
            BorderThickness = new Thickness(1),
            BorderBrush = (Brush)Application.Current.Resources["ZenlerioCardEdgeBrush"],
            Background = (Brush)Application.Current.Resources["ZenlerioCardBrush"],
        });
    }
}
