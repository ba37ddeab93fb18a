/*
 * Logs unhandled exceptions to errors.log under the session store root. Install routes UI,
 * unobserved-task and app-domain failures into Write, which appends a timestamped entry with the
 * stack trace under a lock.
 */
using System;
using System.IO;
using System.Threading.Tasks;

namespace SyreVik;

static class Diagnostics
{
    static readonly string FilePath = Path.Combine(SessionStore.Root, "errors.log");
    static readonly object Gate = new();
    /// <summary>
    /// Size in bytes: a write that finds the file over 200,000 bytes deletes it first, so the log
    /// restarts with that one entry.
    /// </summary>
    const long Limit = 200_000;

    public static void Install(Microsoft.UI.Xaml.Application app)
    {
        app.UnhandledException += (_, args) => Write("ui", args.Exception);
        TaskScheduler.UnobservedTaskException += (_, args) => Write("task", args.Exception);
        // ExceptionObject need not be an Exception; the cast then gives null, which Write ignores.
        AppDomain.CurrentDomain.UnhandledException += (_, args) => Write("domain", args.ExceptionObject as Exception);
    }

    public static void Write(string kind, Exception? error)
    {
        if (error is null)
            return;
        try
        {
            // Keeps the size check, delete and append together when handlers fire on different
            // threads.
            lock (Gate)
            {
                Directory.CreateDirectory(SessionStore.Root);
                if (File.Exists(FilePath) && new FileInfo(FilePath).Length > Limit)
                    File.Delete(FilePath);
                File.AppendAllText(FilePath,
                    $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} [{kind}] {error.GetType().FullName}: {error.Message}{Environment.NewLine}{error.StackTrace}{Environment.NewLine}");
            }
        }
        catch (IOException)
        {
        }
    }
}
