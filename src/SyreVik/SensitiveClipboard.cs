/*
 * Copies text to the clipboard with history and roaming turned off, then starts a one-shot
 * 60-second dispatcher timer that clears the clipboard if it still holds that same text.
 */
using System;
using Microsoft.UI.Dispatching;
using Windows.ApplicationModel.DataTransfer;

namespace SyreVik {
    internal static class SensitiveClipboard
    {
        private static readonly TimeSpan ClearAfter = TimeSpan.FromSeconds(60);
        private static DispatcherQueueTimer? timer;

        public static void Copy(string text)
        {
            var data = new DataPackage();
            data.SetText(text);
            Clipboard.SetContentWithOptions(data, new ClipboardContentOptions
            {
                IsAllowedInHistory = false,
                IsRoamable = false
            });

            // Only the latest Copy keeps a live timer, so a second Copy within 60 seconds restarts
            // the countdown for the new text.
            timer?.Stop();
            timer = DispatcherQueue.GetForCurrentThread().CreateTimer();
            timer.Interval = ClearAfter;
            timer.IsRepeating = false;
            timer.Tick += async (sender, _) =>
            {
                sender.Stop();
                var content = Clipboard.GetContent();
                if (!content.Contains(StandardDataFormats.Text)) return;
                var current = await content.GetTextAsync();
                // The check against the captured text leaves alone anything the user copied after
                // this call.
                if (current == text) Clipboard.Clear();
            };
            timer.Start();
        }
    }
}
