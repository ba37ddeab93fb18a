using System.Reflection;

namespace SyreVik;

/// <summary>
/// The version number, read from the build's own metadata. It is only empty when the assembly
/// carries no version at all.
/// </summary>
internal static class AppVersion
{
    /// <summary>
    /// Computed once for the process.
    /// </summary>
    public static string Current { get; } = Read();

    private static string Read()
    {
        string? informational = Assembly.GetExecutingAssembly()
                                        .GetCustomAttribute<AssemblyInformationalVersionAttribute>()
                                        ?.InformationalVersion;
        if (!string.IsNullOrEmpty(informational))
        {
            // MSBuild appends +<sourcehash> to InformationalVersion; only the release number is kept.
            int plus = informational.IndexOf('+');
            // For example, "1.4.2+abc123" becomes "1.4.2".
            return plus < 0 ? informational : informational[..plus];
        }
        Version? version = Assembly.GetExecutingAssembly().GetName().Version;
        return version is null ? "" : $"{version.Major}.{version.Minor}.{version.Build}";
    }
}
