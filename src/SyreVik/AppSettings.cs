/*
 * Keeps the window's local settings in memory and mirrors them to settings.json under
 * SessionStore.Root. The file is read once, when the class is first touched, and every field
 * starts from that snapshot. Each setter writes the whole set back through Save, so any single
 * change rewrites the file with all current values. Only Theme raises Changed, and only when it
 * actually changes. A read failure from I/O or bad JSON falls back to defaults, and I/O failures
 * while writing are ignored.
 */
namespace SyreVik;

/// <summary>The user's light/dark choice.</summary>
internal enum ThemeChoice
{
    System,
    Light,
    Dark,
}

/// <summary>The UI language; stored in settings.json by value, and its order is the combo's.</summary>
internal enum LanguageChoice
{
    Auto,
    Czech,
    English,
}

/// <summary>
/// The Windows app's own settings. Kept on the computer, because they control how the window
/// behaves on it; the shared Zenlerio preferences live with the account instead.
/// </summary>
internal static class AppSettings
{
    private const int RecentLimit = 32;
    private static readonly string FilePath = Path.Combine(SessionStore.Root, "settings.json");
    /// <summary>
    /// Static initializers run in textual order, so FilePath is already set when Load runs here,
    /// and the fields below can read from Loaded; moving FilePath below this line would leave it
    /// null during Load.
    /// </summary>
    private static readonly Stored Loaded = Load();
    /// <summary>
    /// A file without a Recent key gives null, which becomes an empty mutable list.
    /// </summary>
    private static readonly List<string> Recent = [.. Loaded.Recent ?? []];
    private static ThemeChoice theme = Loaded.Theme;
    private static LanguageChoice language = Loaded.Language;
    private static bool closeToTray = Loaded.CloseToTray;
    private static bool notifications = Loaded.Notifications;
    private static bool blockCapture = Loaded.BlockCapture;
    private static bool sound = Loaded.Sound;
    private static bool autoUpdate = Loaded.AutoUpdate;
    private static long lastUpdateCheck = Loaded.LastUpdateCheck;
    private static int updateSnoozedCode = Loaded.UpdateSnoozedCode;
    private static long updateSnoozedAt = Loaded.UpdateSnoozedAt;
    /// <summary>
    /// An explicit null in the JSON bypasses the record's "" default, so it is turned into an empty
    /// string here.
    /// </summary>
    private static string seenVersion = Loaded.SeenVersion ?? "";

    public static event Action? Changed;

    public static ThemeChoice Theme
    {
        get => theme;
        // Returning early on an unchanged value avoids both a file write and a Changed event that
        // would make listeners re-apply the theme.
        set { if (theme == value) return; theme = value; Save(); Changed?.Invoke(); }
    }

    public static LanguageChoice Language
    {
        get => language;
        set { language = value; Save(); }
    }

    /// <summary>Whether closing the window leaves Zenlerio running in the tray.</summary>
    public static bool CloseToTray
    {
        get => closeToTray;
        set { closeToTray = value; Save(); }
    }

    public static bool Notifications
    {
        get => notifications;
        set { notifications = value; Save(); }
    }

    public static bool Sound
    {
        get => sound;
        set { sound = value; Save(); }
    }

    public static bool AutoUpdate
    {
        get => autoUpdate;
        set { autoUpdate = value; Save(); }
    }

    public static long LastUpdateCheck
    {
        get => lastUpdateCheck;
        set { lastUpdateCheck = value; Save(); }
    }

    public static int UpdateSnoozedCode
    {
        get => updateSnoozedCode;
        set { updateSnoozedCode = value; Save(); }
    }

    public static long UpdateSnoozedAt
    {
        get => updateSnoozedAt;
        set { updateSnoozedAt = value; Save(); }
    }

    public static string SeenVersion
    {
        get => seenVersion;
        set { seenVersion = value; Save(); }
    }

    /// <summary>Whether screenshots and screen recording should show the window as black.</summary>
    public static bool BlockCapture
    {
        get => blockCapture;
        set { blockCapture = value; Save(); }
    }

    public static IReadOnlyList<string> RecentEmoji => Recent;

    public static Microsoft.UI.Xaml.ElementTheme ElementTheme => theme switch
    {
        ThemeChoice.Light => Microsoft.UI.Xaml.ElementTheme.Light,
        ThemeChoice.Dark => Microsoft.UI.Xaml.ElementTheme.Dark,
        _ => Microsoft.UI.Xaml.ElementTheme.Default,
    };

    public static void AddRecentEmoji(string emoji)
    {
        // Removing before inserting keeps each emoji once: with [a, b, c], adding b gives [b, a,
        // c].
        Recent.Remove(emoji);
        Recent.Insert(0, emoji);
        // Trims only the tail, so a 33rd distinct emoji drops the oldest one and the count stays
        // at 32.
        if (Recent.Count > RecentLimit) Recent.RemoveRange(RecentLimit, Recent.Count - RecentLimit);
        Save();
    }

    /// <summary>
    /// Keys missing from the file take these parameter defaults; Theme has none, so a file without
    /// it gets 0, which is System.
    /// </summary>
    private sealed record Stored(ThemeChoice Theme, string[]? Recent = null, LanguageChoice Language = LanguageChoice.Auto,
        bool CloseToTray = true, bool Notifications = true, bool BlockCapture = false, bool Sound = true,
        bool AutoUpdate = true, long LastUpdateCheck = 0, int UpdateSnoozedCode = 0, long UpdateSnoozedAt = 0,
        string SeenVersion = "");

    private static Stored Load()
    {
        try
        {
            if (File.Exists(FilePath))
                return System.Text.Json.JsonSerializer.Deserialize<Stored>(File.ReadAllText(FilePath)) ?? new(ThemeChoice.System);
        }
        catch (Exception error) when (error is IOException or System.Text.Json.JsonException) { }
        return new(ThemeChoice.System);
    }

    private static void Save()
    {
        try
        {
            // Needed before the first write on a fresh machine; it does nothing when the folder
            // already exists.
            Directory.CreateDirectory(SessionStore.Root);
            File.WriteAllText(FilePath, System.Text.Json.JsonSerializer.Serialize(
                new Stored(theme, Recent.ToArray(), language, closeToTray, notifications, blockCapture, sound,
                           autoUpdate, lastUpdateCheck, updateSnoozedCode, updateSnoozedAt, seenVersion)));
        }
        catch (IOException) { /* losing a setting is not worth failing over */ }
    }
}
