using System.Diagnostics;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using uniffi.zenlerio_ffi;

namespace SyreVik;

/// <summary>
/// Finds, offers and installs new versions. With automatic updates on it checks every few hours
/// and shows a toast for a version the user has not put off; after an update the first start shows
/// what is new. A download must pass the core's check and carry the same signer as the running
/// app before it is started.
/// </summary>
internal static class Updater
{
    static readonly TimeSpan CheckEvery = TimeSpan.FromHours(6);
    /// <summary>"Later" keeps a version quiet for this long.</summary>
    static readonly TimeSpan Snooze = TimeSpan.FromDays(3);
    static Grid? root;
    static DispatcherQueueTimer? timer;

    /// <summary>Raised when Available changes; it may fire off the UI thread.</summary>
    public static event Action? Changed;

    /// <summary>The newer version found by the last check, if any.</summary>
    public static AppUpdate? Available { get; private set; }

    static long Now => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

    public static void Start(Grid host)
    {
        root = host;
        // After an update, the first start shows what the new version brings; the very first
        // start only remembers the version.
        var seen = AppSettings.SeenVersion;
        AppSettings.SeenVersion = AppVersion.Current;
        if (seen.Length > 0 && seen != AppVersion.Current)
            host.Loaded += async (_, _) => await ChangelogDialog.Show(host.XamlRoot, latestOnly: true);
        timer = host.DispatcherQueue.CreateTimer();
        timer.Interval = TimeSpan.FromMinutes(5);
        timer.Tick += async (_, _) => await Tick();
        timer.Start();
        _ = Tick();
    }

    /// <summary>True when a newer version exists, false when this is the newest, null when the check failed.</summary>
    public static async Task<bool?> Check()
    {
        try
        {
            var update = await ZenlerioFfiMethods.CheckForWindowsUpdate(WindowsChangelog.CodeOf(AppVersion.Current), Loc.Code);
            AppSettings.LastUpdateCheck = Now;
            Available = update;
            Changed?.Invoke();
            return update is not null;
        }
        catch (ZenlerioException)
        {
            return null;
        }
    }

    /// <summary>Whether the automatic check is due: automatic updates on and the last check long enough ago.</summary>
    internal static bool Due(long nowMs) =>
        AppSettings.AutoUpdate && nowMs - AppSettings.LastUpdateCheck >= (long)CheckEvery.TotalMilliseconds;

    /// <summary>A toast is shown unless the user put off this very version recently.</summary>
    internal static bool ShouldNotify(AppUpdate update, long nowMs) =>
        !(AppSettings.UpdateSnoozedCode == (int)update.VersionCode
          && nowMs - AppSettings.UpdateSnoozedAt < (long)Snooze.TotalMilliseconds);

    static async Task Tick()
    {
        if (!Due(Now)) return;
        if (await Check() == true && Available is { } update && ShouldNotify(update, Now))
            App.Notifier.ShowUpdate(update.VersionName);
    }

    /// <summary>From the toast: the offer on the main window.</summary>
    public static void OfferNow()
    {
        if (root?.XamlRoot is { } xamlRoot) _ = Offer(xamlRoot);
    }

    /// <summary>Shows the new version's notes and, when the user agrees, downloads and starts it.</summary>
    public static async Task Offer(XamlRoot xamlRoot)
    {
        if (Available is not { } update) return;
        var content = new StackPanel { Spacing = 6, Width = 440 };
        content.Children.Add(new TextBlock
        {
            Text = Loc.T($"Je dostupná verze {update.VersionName}.", $"Version {update.VersionName} is available."),
            TextWrapping = TextWrapping.Wrap,
        });
        if (update.Added.Length > 0) content.Children.Add(SecurityDialogs.Heading(Loc.T("Novinky", "New")));
        foreach (var line in update.Added) content.Children.Add(SecurityDialogs.Note("+ " + line));
        if (update.Fixed.Length > 0) content.Children.Add(SecurityDialogs.Heading(Loc.T("Opravy", "Fixes")));
        foreach (var line in update.Fixed) content.Children.Add(SecurityDialogs.Note("• " + line));
        var progress = new ProgressBar { Visibility = Visibility.Collapsed, Maximum = 1 };
        var problem = SecurityDialogs.Note("");
        content.Children.Add(progress);
        content.Children.Add(problem);
        var dialog = Dialogs.Create(xamlRoot, Loc.T("Aktualizace", "Update"),
            new ScrollViewer { Content = content, MaxHeight = 480 }, Loc.T("Aktualizovat", "Update"), Loc.T("Později", "Later"));
        string? installer = null;
        dialog.PrimaryButtonClick += async (_, args) =>
        {
            var deferral = args.GetDeferral();
            dialog.IsPrimaryButtonEnabled = false;
            progress.Visibility = Visibility.Visible;
            installer = await Download(update, fraction =>
                dialog.DispatcherQueue.TryEnqueue(() => progress.Value = fraction));
            if (installer is null)
            {
                args.Cancel = true;
                progress.Visibility = Visibility.Collapsed;
                problem.Text = Loc.T("Aktualizaci se nepodařilo stáhnout nebo ověřit.", "The update could not be downloaded or verified.");
                dialog.IsPrimaryButtonEnabled = true;
            }
            deferral.Complete();
        };
        var result = await dialog.ShowQueued();
        if (result == ContentDialogResult.Primary && installer is not null)
        {
            Process.Start(new ProcessStartInfo(installer) { UseShellExecute = true });
            App.Quit();
        }
        else if (result != ContentDialogResult.Primary)
        {
            AppSettings.UpdateSnoozedCode = (int)update.VersionCode;
            AppSettings.UpdateSnoozedAt = Now;
        }
    }

    /// <summary>The downloaded installer's path, or null when the download failed or did not pass both checks.</summary>
    static async Task<string?> Download(AppUpdate update, Action<double> progress)
    {
        var name = Path.GetFileName(new Uri(update.Url).LocalPath);
        var path = Path.Combine(Path.GetTempPath(), name.Length > 0 ? name : $"SyreVik-{update.VersionName}.exe");
        try
        {
            await ZenlerioFfiMethods.DownloadAppUpdate(update, path, new Progress(update, progress));
            if (await Verified(update, path)) return path;
        }
        catch (ZenlerioException) { }
        File.Delete(path);
        return null;
    }

    /// <summary>The core checks the file against the update; the signer must be the running app's.</summary>
    internal static async Task<bool> Verified(AppUpdate update, string path) =>
        await ZenlerioFfiMethods.VerifyAppUpdate(update, path) && Signature.SameSignerAsApp(path);

    sealed class Progress(AppUpdate update, Action<double> report) : DownloadListener
    {
        public void OnProgress(ulong downloaded, ulong? total)
        {
            if ((total ?? update.Size) is { } all && all > 0) report((double)downloaded / all);
        }
    }
}
