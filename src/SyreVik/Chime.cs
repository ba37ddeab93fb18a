/*
 * Plays a short alert sound when the sound setting is on. It builds one MediaPlayer on first use
 * and reuses it for later calls.
 */
using System;

namespace SyreVik;

/// <summary>Audio cue for an alert.</summary>
internal static class Chime
{
    /// <summary>
    /// Shared by every call once built; set back to null after a playback failure so the next call
    /// builds a fresh player.
    /// </summary>
    static Windows.Media.Playback.MediaPlayer? player;

    public static void Play()
    {
        if (!AppSettings.Sound)
            return;
        try
        {
            if (player is null)
            {
                player = new Windows.Media.Playback.MediaPlayer
                {
                    Source = Windows.Media.Core.MediaSource.CreateFromUri(
                        new Uri(System.IO.Path.Combine(AppContext.BaseDirectory, "Assets", "message.wav"))),
                    Volume = 0.6,
                    AudioCategory = Windows.Media.Playback.MediaPlayerAudioCategory.Alerts,
                };
            }
            // Rewinds the reused player so each alert starts from the beginning of the clip.
            player.PlaybackSession.Position = TimeSpan.Zero;
            player.Play();
        }
        catch (Exception error) when (error is System.Runtime.InteropServices.COMException
                                           or InvalidOperationException)
        {
            player = null;
        }
    }
}
