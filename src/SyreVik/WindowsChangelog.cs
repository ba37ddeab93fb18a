using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace SyreVik;

/// <summary>
/// A build's release notes, the same file the Android app reads. The Windows package carries no
/// Android resource tables, so the bundle ships beside the executable and is read whole.
/// </summary>
internal sealed record Release(
    string Version,
    string Channel,
    string Date,
    IReadOnlyList<string> Added,
    IReadOnlyList<string> Fixed);

internal static class WindowsChangelog
{
    /// <summary>The build number a version shipped with, for telling whether the running build is new enough to stop nagging.</summary>
    public static uint CodeOf(string version)
    {
        // Resolved next to the executable, so it works whatever the working directory is.
        var path = Path.Combine(AppContext.BaseDirectory, "Assets", "changelog.json");
        try
        {
            var entries = JsonSerializer.Deserialize<List<Entry>>(File.ReadAllText(path)) ?? [];
            // A version missing from the file gives 0, the same answer as an unreadable file.
            return (uint)(entries.FirstOrDefault(e => e.Version == version)?.VersionCode ?? 0);
        }
        catch (Exception ex) when (ex is IOException or JsonException)
        {
            // A build that cannot say what it ships must keep asking rather than stop asking at the wrong time.
            return 0;
        }
    }

    public static IReadOnlyList<Release> Load(string language)
    {
        var path = Path.Combine(AppContext.BaseDirectory, "Assets", "changelog.json");
        try
        {
            var entries = JsonSerializer.Deserialize<List<Entry>>(File.ReadAllText(path)) ?? [];
            // Newest first by build number; the JSON order does not matter.
            return [.. entries
                .OrderByDescending(e => e.VersionCode)
                .Select(e => new Release(e.Version, e.Channel, e.Date, Pick(e.New, language), Pick(e.Fixed, language)))];
        }
        catch (Exception ex) when (ex is IOException or JsonException)
        {
            // A missing or malformed file shows an empty list rather than failing the screen.
            return [];
        }
    }

    /// <summary>An entry arrives in every tongue at once; the tongue that isn't here is English, same as the Android lookup.</summary>
    private static List<string> Pick(Dictionary<string, List<string>> texts, string language) =>
        texts.TryGetValue(language, out var text) ? text : texts.GetValueOrDefault("en") ?? [];

    private sealed class Entry
    {
        [JsonPropertyName("versionCode")]
        public int VersionCode { get; set; }

        [JsonPropertyName("version")]
        public string Version { get; set; } = "";

        [JsonPropertyName("channel")]
        public string Channel { get; set; } = "";

        [JsonPropertyName("date")]
        public string Date { get; set; } = "";

        [JsonPropertyName("new")]
        public Dictionary<string, List<string>> New { get; set; } = new();

        [JsonPropertyName("fixed")]
        public Dictionary<string, List<string>> Fixed { get; set; } = new();
    }
}
