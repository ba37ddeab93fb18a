using System.Runtime.InteropServices;

namespace SyreVik;

/// <summary>
/// Keeps the main window out of screenshots and recordings (WDA_EXCLUDEFROMCAPTURE); a remote
/// display then shows it black.
/// </summary>
internal static class Screenshots
{
    private const uint WdaNone = 0;
    private const uint WdaExcludeFromCapture = 0x11;

    [DllImport("user32.dll", SetLastError = true)]
    private static extern bool SetWindowDisplayAffinity(nint window, uint affinity);

    public static void Block(bool on)
    {
        if (App.WindowHandle != 0)
            SetWindowDisplayAffinity(App.WindowHandle, on ? WdaExcludeFromCapture : WdaNone);
    }
}
