/*
 * Starts the app in the background with Windows by writing a value under the current user's Run
 * key, and reports whether that value exists.
 */
using Microsoft.Win32;

namespace SyreVik;

/// Start spolu s Windows (na pozadí, přes klíč Run aktuálního uživatele).
internal static class Startup
{
    private const string KeyPath = @"Software\Microsoft\Windows\CurrentVersion\Run";
    private const string ValueName = "SyreVik";
    public static bool Enabled
    {
        get
        {
            using var key = Registry.CurrentUser.OpenSubKey(KeyPath);
            return key?.GetValue(ValueName) != null;
        }
    }

    public static void Set(bool enabled)
    {
        using var key = Registry.CurrentUser.OpenSubKey(KeyPath, writable: true);
        if (key == null)
            return;
        // The path is quoted so that a path with spaces stays one argument. Deleting a missing
        // value is tolerated, so disabling twice does no harm.
        if (enabled)
            key.SetValue(ValueName, $"\"{Environment.ProcessPath}\" --background");
        else
            key.DeleteValue(ValueName, throwOnMissingValue: false);
    }
}
