using System.Globalization;

namespace SyreVik;

/// <summary>
/// Czech / English picker.
///
/// Every visible string in a window goes through here rather than being written inline, so a Czech client never
/// shows English text.
///
/// The choice is kept in <see cref="AppSettings"/>. "System" reads the UI culture; Czech and Slovak give Czech,
/// everything else English.
/// </summary>
internal static class Loc
{
    /// <summary>
    /// An explicit choice wins; only the System setting looks at the UI culture, and it is read on
    /// every call so a change applies at once.
    /// </summary>
    private static bool Czech => AppSettings.Language switch
    {
        LanguageChoice.Czech => true,
        LanguageChoice.English => false,
        _ => CultureInfo.CurrentUICulture.TwoLetterISOLanguageName is "cs" or "sk",
    };

    public static string Code => Czech ? "cs" : "en";

    /// <summary>
    /// Both texts are always built by callers; this only picks one.
    /// </summary>
    public static string T(string czech, string english) => Czech ? czech : english;
}
