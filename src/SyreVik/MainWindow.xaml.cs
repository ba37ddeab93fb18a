/*
 * Hosts the app's content and routes it by the model's state: Navigate swaps the frame between the
 * login and chats pages, drives the loading spinner and clears back history. Model, lock and
 * preference events are passed through DispatcherQueue.TryEnqueue before they touch the UI. Window
 * activation feeds the lock's Left and Returned calls, and lock changes switch between the content
 * host and the lock screen. The onboarding guide is re-evaluated after navigation, lock and
 * preference changes. The caption buttons are repainted whenever the theme setting or the actual
 * theme changes.
 */
using Microsoft.UI;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Media.Animation;

using Windows.UI;

namespace SyreVik;

public sealed partial class MainWindow : Window
{
    private readonly AppModel model = App.Model;

    public MainWindow()
    {
        InitializeComponent();
        Title = "SyreVik";
        // With content extended into the title bar, the caption buttons sit over the app's own
        // background, which is why PaintCaption makes them transparent and recolours them per
        // theme.
        ExtendsContentIntoTitleBar = true;
        SetTitleBar(TitleBar);
        AppSettings.Changed += ApplyTheme;
        Root.ActualThemeChanged += (_, _) => PaintCaption();
        ApplyTheme();

        model.Changed += () => DispatcherQueue.TryEnqueue(Navigate);
        // Persist the session when the window closes.
        Closed += (_, _) => model.SaveSession();

        model.Lock.Changed += () => DispatcherQueue.TryEnqueue(UpdateLock);
        model.Lock.WipeRequested += () => DispatcherQueue.TryEnqueue(async () => await model.Wipe());
        model.PrefsChanged += () => DispatcherQueue.TryEnqueue(UpdateGuide);
        model.OnboardingRequested += () => DispatcherQueue.TryEnqueue(UpdateGuide);
        Guide.Finished += UpdateGuide;

        Activated += (_, args) =>
        {
            if (args.WindowActivationState == WindowActivationState.Deactivated)
            {
                App.IsActive = false;
                model.Lock.Left();
            }
            else
            {
                App.IsActive = true;
                model.Lock.Returned();
            }
        };
        // Navigate runs once directly so the first page matches the current state; Resume comes
        // after every handler is attached, so the events it raises are caught.
        Navigate();
        model.Resume();

        Updater.Start(Root);
    }

    // The guide shows while signed in and unlocked, when forced or not yet completed.
    private void UpdateGuide()
    {
        // The property pattern fails when Prefs is null, so without prefs the guide shows only
        // when onboarding is forced.
        bool wanted = model.State == AppState.SignedIn && !model.Lock.Locked &&
            (model.OnboardingForced || model.Prefs is { OnboardingDone: false });
        // Comparing with the current visibility keeps repeated updates from restarting a running
        // guide or ending one twice.
        if (wanted && Guide.Visibility != Visibility.Visible)
        {
            Guide.Visibility = Visibility.Visible;
            Guide.Begin(0);
        }
        else if (!wanted && Guide.Visibility == Visibility.Visible)
        {
            Guide.End();
            Guide.Visibility = Visibility.Collapsed;
        }
    }

    private void UpdateLock()
    {
        bool locked = model.Lock.Locked;
        // This must be read before Screen's visibility changes below, because it detects the
        // unlocked-to-locked transition.
        bool engaging = locked && Screen.Visibility != Visibility.Visible;
        Host.Visibility = locked ? Visibility.Collapsed : Visibility.Visible;
        Screen.Visibility = locked ? Visibility.Visible : Visibility.Collapsed;
        UpdateGuide();
        // Open dialogs are hidden before the lock screen shows, so none remain above it. Only when
        // the lock engages: while it stays locked, the screen keeps what it says (a wrong PIN).
        if (engaging)
        {
            Dialogs.HideAll(Root.XamlRoot);
            Screen.Show();
        }
    }

    private void ApplyTheme()
    {
        Root.RequestedTheme = AppSettings.ElementTheme;
        PaintCaption();
    }

    private void PaintCaption()
    {
        bool dark = Root.ActualTheme == ElementTheme.Dark;
        var bar = AppWindow.TitleBar;
        // Hover uses translucent white on dark and translucent black on light, so it stays visible
        // over either background.
        bar.ButtonBackgroundColor = bar.ButtonInactiveBackgroundColor = Colors.Transparent;
        bar.ButtonForegroundColor = dark
            ? Color.FromArgb(0xFF, 0xF4, 0xF2, 0xF9)
            : Color.FromArgb(0xFF, 0x17, 0x14, 0x1F);
        bar.ButtonInactiveForegroundColor = Color.FromArgb(0xFF, 0xA4, 0xA0, 0xB3);
        bar.ButtonHoverBackgroundColor = dark
            ? Color.FromArgb(0x28, 0xFF, 0xFF, 0xFF)
            : Color.FromArgb(0x1E, 0x00, 0x00, 0x00);
        bar.ButtonHoverForegroundColor = bar.ButtonForegroundColor;
    }

    private void Navigate()
    {
        UpdateGuide();
        Spinner.IsActive = model.State == AppState.Loading;
        Spinner.Visibility = model.State == AppState.Loading
            ? Visibility.Visible : Visibility.Collapsed;
        var page = Host.CurrentSourcePageType;
        switch (model.State)
        {
            case AppState.SignedOut:
                // The register page also counts as signed-out, so a state change doesn't pull the
                // user off it.
                if (page != typeof(LoginPage) && page != typeof(RegisterPage))
                {
                    Host.Navigate(typeof(LoginPage), null,
                        new SuppressNavigationTransitionInfo());
                    Host.BackStack.Clear();
                }
                break;
            case AppState.SignedIn:
                if (page != typeof(ChatsPage))
                {
                    Host.Navigate(typeof(ChatsPage), null,
                        new SuppressNavigationTransitionInfo());
                    Host.BackStack.Clear();
                }
                break;
        }
    }
}
