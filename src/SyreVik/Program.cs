using System.Runtime.InteropServices;
using System.Threading;

using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.Windows.AppLifecycle;

namespace SyreVik;

/// Entry point with single-instance activation. A redundant process redirects its activation
/// arguments to the process that holds the key and exits.
public static class Program
{
    private const string InstanceKey = "syrevik-main";

    [STAThread]
    public static int Main(string[] args)
    {
        WinRT.ComWrappersSupport.InitializeComWrappers();
        // Registers this process under the key if none holds it; otherwise returns the instance
        // that does.
        var key = AppInstance.FindOrRegisterForKey(InstanceKey);
        if (!key.IsCurrent)
        {
            // The blocking call must not run on the UI thread.
            var args2 = AppInstance.GetCurrent().GetActivatedEventArgs();
            using var done = new ManualResetEvent(false);
            // The redirect is awaited on a pool thread and this thread blocks on the event, so the
            // process stays alive until the running copy has the arguments.
            _ = Task.Run(() => { key.RedirectActivationToAsync(args2).AsTask().Wait(); done.Set(); });
            done.WaitOne();
            return 0;
        }
        // Later launches redirected here raise Activated, which brings the existing window
        // forward.
        key.Activated += (_, _) => App.Reveal();
        Application.Start(p =>
        {
            // Sets a dispatcher-based context so awaits in UI code resume on the UI thread.
            SynchronizationContext.SetSynchronizationContext(
                new DispatcherQueueSynchronizationContext(DispatcherQueue.GetForCurrentThread()));
            _ = new App();
        });
        return 0;
    }
}
