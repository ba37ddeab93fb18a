/*
 * Renders a voice clip as a round play button, a row of bars sized from the stored loudness
 * envelope, and a time label. The first press downloads the clip and builds a MediaPlayer, and
 * later presses switch between play and pause. A static field records the tile that last started
 * playing, so starting another tile pauses it. Player events are posted to the dispatcher queue,
 * where Progress recolours the bars and sets the clock and Refresh swaps the button glyph.
 * Unloading disposes the player and clears the shared reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.UI;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Shapes;
using Windows.Media.Core;
using Windows.Media.Playback;
using Windows.UI;
using uniffi.zenlerio_ffi;

namespace SyreVik;

/// <summary>Telegram-like voice message tile: a real waveform which fills with the played portion and can be tapped to seek, one tile playing at a time.</summary>
internal sealed class VoiceView : Grid
{
    /// <summary>
    /// Sizes the bars array, the output of Resample and the fill count in Progress, so all three
    /// stay in step.
    /// </summary>
    private const int BarCount = 36;

    /// <summary>
    /// Shared by every tile: Toggle pauses it before claiming it, and Release clears it only when
    /// it still points at the tile being released.
    /// </summary>
    private static VoiceView? current;

    private readonly ZenlerioClient client;
    private readonly string source;
    /// <summary>
    /// The length the server reported, in milliseconds; it feeds the label before playback and
    /// stands in while the session's NaturalDuration is still zero.
    /// </summary>
    private readonly ulong? knownDuration;
    private readonly Rectangle[] bars = new Rectangle[BarCount];
    private readonly Brush played;
    private readonly Brush idle;
    private readonly FontIcon icon = new() { Glyph = "\uE768", FontSize = 16 };
    private readonly TextBlock time = new() { FontSize = 12, VerticalAlignment = VerticalAlignment.Center, Width = 40 };

    private MediaPlayer? player;
    /// <summary>
    /// Set for the duration of the download so that a second press cannot start a parallel one.
    /// </summary>
    private bool loading;

    public VoiceView(ZenlerioClient client, string source, ulong? durationMs, IReadOnlyList<ushort> waveform, bool own)
    {
        this.client = client;
        this.source = source;
        knownDuration = durationMs;
        played = new SolidColorBrush(own ? Colors.White : Color.FromArgb(255, 0x8B, 0x5C, 0xF6));
        idle = new SolidColorBrush(own
            ? Color.FromArgb(120, 255, 255, 255)
            : Color.FromArgb(255, 0xA4, 0xA0, 0xB3));
        ColumnSpacing = 10;
        ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

        var button = new Button
        {
            Width = 38,
            Height = 38,
            Padding = new Thickness(0),
            CornerRadius = new CornerRadius(19),
            Content = icon,
            Background = own
                ? new SolidColorBrush(Color.FromArgb(70, 255, 255, 255))
                : new SolidColorBrush(Color.FromArgb(255, 0x8B, 0x5C, 0xF6)),
            Foreground = new SolidColorBrush(Colors.White),
        };
        button.Click += async (_, _) => await Toggle();
        Children.Add(button);

        // The waveform: every bar belongs to a slice of the recording and is relit as playback reaches it.
        var strip = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 2, VerticalAlignment = VerticalAlignment.Center };
        var heights = Resample(waveform);
        for (var i = 0; i < BarCount; i++)
        {
            // Heights from Resample lie between 0 and 1, so bars run from 4 to 26 pixels; a slice
            // at half the peak gives 4 + 0.5 × 22 = 15.
            bars[i] = new Rectangle
            {
                Width = 3,
                Height = 4 + heights[i] * 22,
                RadiusX = 1.5,
                RadiusY = 1.5,
                Fill = idle,
                VerticalAlignment = VerticalAlignment.Center,
            };
            strip.Children.Add(bars[i]);
        }

        // Fill the slot so a tap anywhere on the strip, between bars included, lands.
        strip.Background = new SolidColorBrush(Colors.Transparent);
        strip.Tapped += (_, args) =>
        {
            // Taps before the first play do nothing because there is no session to seek, and the
            // width check avoids dividing by zero.
            if (player == null || strip.ActualWidth <= 0)
            {
                return;
            }

            var session = player.PlaybackSession;
            var duration = session.NaturalDuration.TotalMilliseconds;
            if (duration <= 0)
            {
                return;
            }

            // A tap at x = 50 on a strip 200 wide gives 0.25, so a 20000 ms clip seeks to 5000 ms;
            // Progress then repaints at once instead of waiting for PositionChanged.
            var fraction = Math.Clamp(args.GetPosition(strip).X / strip.ActualWidth, 0d, 1d);
            session.Position = TimeSpan.FromMilliseconds(duration * fraction);
            Progress();
        };
        SetColumn(strip, 1);
        Children.Add(strip);

        SetColumn(time, 2);
        Children.Add(time);
        // With no known duration, the label stays empty until playback reports a position.
        time.Text = durationMs is { } duration ? MediaViews.Clock(duration) : "";
        time.Foreground = idle;

        Unloaded += (_, _) => Release();
    }

    /// <summary>The stored waveform resampled to one height per bar, taking each slice's loudest sample rather than averaging it away.</summary>
    private static double[] Resample(IReadOnlyList<ushort> waveform)
    {
        var bars = new double[BarCount];
        if (waveform.Count == 0)
        {
            // A clip with no envelope gets a fixed pseudo-random row.
            var seed = 7;
            // The recurrence keeps the seed in 0..96, so heights fall between 0.25 and about 0.75,
            // and every clip without an envelope gets the same row.
            for (var i = 0; i < BarCount; i++)
            {
                seed = (seed * 31 + 11) % 97;
                bars[i] = 0.25 + seed / 97d * 0.5;
            }

            return bars;
        }

        // The floor of 1 avoids dividing by zero on an all-zero envelope, whose bars then all sit
        // at the 4 pixel minimum.
        var peak = Math.Max(1, (int)waveform.Max());
        for (var i = 0; i < BarCount; i++)
        {
            // With 100 samples, bar 0 covers samples 0–1 and bar 1 covers 2–4; with only 10
            // samples, until would equal from, so Max forces one sample and neighbouring bars
            // repeat it.
            var from = (i * waveform.Count) / BarCount;
            var until = Math.Max(from + 1, ((i + 1) * waveform.Count) / BarCount);
            var loudest = 0;
            for (var j = from; j < Math.Min(until, waveform.Count); j++)
            {
                loudest = Math.Max(loudest, waveform[j]);
            }

            bars[i] = (double)loudest / peak;
        }

        return bars;
    }

    private async Task Toggle()
    {
        if (loading)
        {
            return;
        }

        // An existing player only toggles; resuming pauses whichever tile is current first.
        if (player is { } playing)
        {
            if (playing.PlaybackSession.PlaybackState == MediaPlaybackState.Playing)
            {
                playing.Pause();
            }
            else
            {
                current?.Pause();
                current = this;
                playing.Play();
            }

            return;
        }

        loading = true;
        try
        {
            string uri;
            try
            {
                uri = await Media.Download(client, source, "voice.m4a");
            }
            catch (ZenlerioException)
            {
                // The failed download ends silently and leaves player null, so the next press
                // tries again; finally still clears loading.
                return;
            }

            // The tile may have been unloaded while the download ran; no player is made for it then.
            if (!IsLoaded)
            {
                return;
            }

            var created = new MediaPlayer { Source = MediaSource.CreateFromUri(new Uri(uri)) };
            // Session events are posted to the dispatcher queue because the bars, label and icon
            // belong to the UI thread.
            created.PlaybackSession.PositionChanged += (_, _) => DispatcherQueue.TryEnqueue(Progress);
            created.PlaybackSession.PlaybackStateChanged += (_, _) => DispatcherQueue.TryEnqueue(Refresh);
            created.MediaEnded += (_, _) => DispatcherQueue.TryEnqueue(() =>
            {
                // Rewinding at the end leaves the bars idle and the label showing the full length,
                // since Progress then sees a fraction of 0.
                created.PlaybackSession.Position = TimeSpan.Zero;
                Progress();
                Refresh();
            });
            player = created;
            current?.Pause();
            current = this;
            created.Play();
        }
        finally
        {
            loading = false;
        }
    }

    private void Pause()
    {
        if (player?.PlaybackSession.PlaybackState == MediaPlaybackState.Playing)
        {
            player.Pause();
        }
    }

    private void Refresh()
    {
        var playing = player?.PlaybackSession.PlaybackState == MediaPlaybackState.Playing;
        icon.Glyph = playing ? "\uE769" : "\uE768";
    }

    private void Progress()
    {
        if (player == null)
        {
            return;
        }

        var session = player.PlaybackSession;
        // The media element knows the finished clip's length; until it prepares, the duration the server stored fills in.
        var length = session.NaturalDuration.TotalMilliseconds;
        if (length <= 0)
        {
            length = knownDuration ?? 0;
        }

        var fraction = length > 0 ? session.Position.TotalMilliseconds / length : 0;
        // Whole bars, so the head steps from one to the next as the speech passes.
        var filled = (int)Math.Round(fraction * BarCount);
        for (var i = 0; i < BarCount; i++)
        {
            bars[i].Fill = i < filled ? played : idle;
        }

        // At position zero the label shows the total length, and otherwise it shows the elapsed
        // time.
        time.Text = MediaViews.Clock((ulong)(fraction > 0 ? session.Position.TotalMilliseconds : length));
    }

    private void Release()
    {
        if (ReferenceEquals(current, this))
        {
            current = null;
        }

        // Nulling the player after disposing it means a later press downloads again rather than
        // using a disposed player.
        player?.Dispose();
        player = null;
    }
}
