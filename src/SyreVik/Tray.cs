using System.Runtime.InteropServices;
using H.NotifyIcon.Core;

namespace SyreVik;

/// <summary>
/// The notification-area icon: a click opens the window, its menu offers Open and Quit, and the
/// tooltip shows the unread count. Its callbacks run on the icon's own thread, so reveal and quit
/// must hop to the UI thread themselves (App.Reveal and App.Quit do).
/// </summary>
internal sealed class Tray : IDisposable
{
    private const int IdiApplication = 32512;
    private readonly TrayIconWithContextMenu icon;

    [DllImport("user32.dll")]
    private static extern nint LoadIcon(nint instance, nint name);

    public Tray(Action reveal, Action quit)
    {
        icon = new TrayIconWithContextMenu("SyreVik")
        {
            Icon = LoadIcon(0, IdiApplication),
            ToolTip = "SyreVik",
        };
        icon.ContextMenu = new PopupMenu
        {
            Items =
            {
                new PopupMenuItem(Loc.T("Otevřít", "Open"), (_, _) => reveal()),
                new PopupMenuSeparator(),
                new PopupMenuItem(Loc.T("Ukončit", "Quit"), (_, _) => quit()),
            },
        };
        icon.MessageWindow.MouseEventReceived += (_, args) =>
        {
            if (args.MouseEvent is MouseEvent.IconLeftMouseUp or MouseEvent.IconDoubleClick) reveal();
        };
        icon.Create();
    }

    public void SetUnread(int count) =>
        icon.UpdateToolTip(count > 0 ? $"SyreVik ({count})" : "SyreVik");

    public void Dispose() => icon.Dispose();
}
