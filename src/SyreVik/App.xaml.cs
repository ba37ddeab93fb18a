using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Navigation;
using Microsoft.Windows.AppLifecycle;
using Microsoft.Windows.AppNotifications;
using System;
using System.IO;
using System.Threading.Tasks;
using WinRT.Interop;

namespace SyreVik;

/// <summary>
/// Vstupní bod aplikace. Na rozdíl od běžné WinUI šablony aplikace běží
/// i po zavření okna: zavření okno jen schová (pokud je to v nastavení)
/// a zpět ho vyvolá tray nebo systémové oznámení.
/// </summary>
public partial class App : Application
{
    private static MainWindow? window;
    private static Tray? tray;
    private static DispatcherQueue? dispatcher;

    public App()
    {
        InitializeComponent();
        Diagnostics.Install(this);
    }

    /// <summary>Handle hlavního okna, když už aplikace běží.</summary>
    internal static nint WindowHandle { get; private set; }

    internal static bool IsActive { get; set; }

    internal static AppModel Model { get; } = new();
    internal static Notifier Notifier { get; } = new();

    protected override void OnLaunched(LaunchActivatedEventArgs args)
    {
        // WebView2 reads its user data folder from this variable when the first environment is
        // created, so it must be set before MainWindow builds any WebView.
        Environment.SetEnvironmentVariable(
            "WEBVIEW2_USER_DATA_FOLDER",
            Path.Combine(SessionStore.Root, "webview"));

        Media.ClearTemp();
        Task.Run(SessionStore.CleanStores);

        dispatcher = DispatcherQueue.GetForCurrentThread();
        Notifier.Register();

        window = new MainWindow();
        WindowHandle = WindowNative.GetWindowHandle(window);
        // Okno už existuje, takže blokace snímání platí hned.
        if (AppSettings.BlockCapture) Screenshots.Block(true);

        // Closing is handled on AppWindow because only its args can cancel the close;
        // Window.Closed runs after the window is really gone.
        window.AppWindow.Closing += OnClosing;
        window.Closed += (_, _) =>
        {
            Media.ClearTemp();
            tray?.Dispose();
            Notifier.Unregister();
        };

        tray = new Tray(Reveal, Quit);

        // Spuštění z oznámení předá oznámení dál a spuštění na pozadí
        // neukazuje nic.
        var activation = AppInstance.GetCurrent().GetActivatedEventArgs();
        if (activation.Kind == ExtendedActivationKind.AppNotification
            && activation.Data is AppNotificationActivatedEventArgs a)
            Notifier.Handle(a);
        // A launch with --background stays in the tray, though notification activation above is
        // still handled.
        if (!Environment.GetCommandLineArgs().Contains("--background"))
            window.Activate();
    }

    /// <summary>
    /// Work from the tray or notification threads is queued onto the UI thread; before OnLaunched
    /// sets the dispatcher it is silently dropped.
    /// </summary>
    internal static void Dispatch(Action action) => dispatcher?.TryEnqueue(() => action());

    /// <summary>Z traye či oznámení zpět na pracovní plochu.</summary>
    internal static void Reveal() => Dispatch(() =>
    {
        if (window == null) return;
        // Show is needed because a hidden AppWindow is not brought back by Activate alone.
        window.AppWindow.Show();
        window.Activate();
    });

    internal static void Unread(int count) => tray?.SetUnread(count);

    /// <summary>Opravdu ukončit, okno se opravdu zavře.</summary>
    internal static void Quit()
    {
        Exiting = true;
        Dispatch(() => window?.Close());
    }

    internal static bool Exiting { get; private set; }

#pragma warning disable CA1416
    private static void OnClosing(
        Microsoft.UI.Windowing.AppWindow sender,
        Microsoft.UI.Windowing.AppWindowClosingEventArgs args)
    {
        // Exiting is set by Quit before Close is dispatched, so a real quit passes through here
        // while the title-bar close only hides the window.
        if (!Exiting && AppSettings.CloseToTray)
        {
            args.Cancel = true;
            sender.Hide();
        }
    }
#pragma warning restore CA1416
}
