using System;
using System.Linq;
using Microsoft.UI;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Animation;
using Windows.UI.ViewManagement;

namespace SyreVik;

/// <summary>The ring around an avatar: none, online, typing, away, offline or plain.</summary>
public enum AvatarAura
{
    None,
    Online,
    Typing,
    Away,
    Offline,
    Sober,
}

/// <summary>
/// A conversation avatar: the photo, or a gradient with initials, ringed by its
/// state (online, typing, away) and carrying an optional unread dot. A state
/// change rebinds the existing rings and glow rather than rebuilding the control,
/// and nothing animates unless the control is loaded and animations are on.
/// </summary>
public sealed partial class AuraAvatar : UserControl
{
    private static readonly (string, string)[] Palette =
    [
        ("#8b5cf6", "#5b21b6"), ("#ec4899", "#9d174d"), ("#06b6d4", "#155e75"),
        ("#f59e0b", "#92400e"), ("#10b981", "#065f46"), ("#3b82f6", "#1e3a8a"),
        ("#f43f5e", "#9f1239"),
    ];

    private static readonly UISettings Settings = new();

    public static readonly DependencyProperty DiameterProperty =
        Register(nameof(Diameter), 48d);

    public static readonly DependencyProperty AvatarIdProperty =
        Register(nameof(AvatarId), "");

    public static readonly DependencyProperty DisplayNameProperty =
        Register(nameof(DisplayName), "");

    public static readonly DependencyProperty PictureProperty =
        Register<ImageSource?>(nameof(Picture), null);

    public static readonly DependencyProperty SquareProperty =
        Register(nameof(Square), false);

    public static readonly DependencyProperty AuraProperty =
        Register(nameof(Aura), AvatarAura.None);

    public static readonly DependencyProperty DotProperty =
        Register(nameof(Dot), false);

    public double Diameter { get => (double)GetValue(DiameterProperty); set => SetValue(DiameterProperty, value); }
    public string AvatarId { get => (string)GetValue(AvatarIdProperty); set => SetValue(AvatarIdProperty, value); }
    public string DisplayName { get => (string)GetValue(DisplayNameProperty); set => SetValue(DisplayNameProperty, value); }
    public ImageSource? Picture { get => (ImageSource?)GetValue(PictureProperty); set => SetValue(PictureProperty, value); }
    public bool Square { get => (bool)GetValue(SquareProperty); set => SetValue(SquareProperty, value); }
    public AvatarAura Aura { get => (AvatarAura)GetValue(AuraProperty); set => SetValue(AuraProperty, value); }
    public bool Dot { get => (bool)GetValue(DotProperty); set => SetValue(DotProperty, value); }

    public AuraAvatar()
    {
        InitializeComponent();
        Apply();
    }

    private static DependencyProperty Register<T>(string name, T initial) =>
        DependencyProperty.Register(name, typeof(T), typeof(AuraAvatar),
            new PropertyMetadata(initial, (d, _) => ((AuraAvatar)d).Schedule()));

    private bool loaded;

    // Several properties land together when a conversation changes avatar and
    // state at once; one pass binds them all.
    private bool scheduled;

    /// <summary>
    /// Only the first change queues a pass; later changes before it runs are picked up by that same
    /// Apply.
    /// </summary>
    private void Schedule()
    {
        if (scheduled)
        {
            return;
        }

        scheduled = true;
        if (!DispatcherQueue.TryEnqueue(() =>
        {
            scheduled = false;
            Apply();
        }))
        {
            scheduled = false;
            Apply();
        }
    }

    /// <summary>
    /// Expects "#rrggbb"; alpha is always opaque.
    /// </summary>
    private static Windows.UI.Color Hex(string value) => Windows.UI.Color.FromArgb(0xff,
        Convert.ToByte(value.Substring(1, 2), 16),
        Convert.ToByte(value.Substring(3, 2), 16),
        Convert.ToByte(value.Substring(5, 2), 16));

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        loaded = true;
        Animate();
    }

    private void OnUnloaded(object sender, RoutedEventArgs e)
    {
        loaded = false;
        Breath.Stop();
        Spin.Stop();

        // A window in a frame that was never painted reports itself already
        // unloaded when it first appears; Loaded only fires on a load that
        // happened. Let the layout pass settle and catch up.
        DispatcherQueue.TryEnqueue(DispatcherQueuePriority.Low, () =>
        {
            if (Root.IsLoaded)
            {
                loaded = true;
                Animate();
            }
        });
    }

    // ---- styling

    private void Apply()
    {
        // Property callbacks can arrive while InitializeComponent is still building the tree,
        // before the named parts exist; the constructor's own Apply binds everything afterwards.
        if (Body is null)
        {
            return;
        }

        // Worked sizes for d = 48: round corner 24, ring radius 24 + 2 + 1.25 = 27.25, and ring
        // outset -3.25, so the ring's stroke centre sits 2 px clear of the body edge.
        var d = Diameter;
        const double gap = 2;
        const double stroke = 2.5d;

        // A square avatar keeps a 0.28 × d corner (13.44 for d = 48) rather than becoming a true
        // square.
        var corner = Square ? d * 0.28 : d / 2;
        var ring = corner + gap + stroke / 2;
        var outset = -(gap + stroke / 2);

        Width = Height = d;
        Body.Width = Body.Height = d;
        Body.CornerRadius = new CornerRadius(corner);

        // All three rings share the body's outline, grown by the gap plus half the stroke, so they
        // stay concentric with the body at any diameter or shape.
        foreach (var ringShape in new[] { SolidRing, SweepRing, Glow })
        {
            ringShape.CornerRadius = new CornerRadius(ring);
            ringShape.Margin = new Thickness(outset);
        }

        // The glow sits a further 2 px out, at margin -5.25 and radius 29.25 for d = 48, so its 4
        // px border spreads past the ring.
        Glow.Margin = new Thickness(outset - 2);
        Glow.CornerRadius = new CornerRadius(ring + 2);

        var name = DisplayName.Trim();
        Initials.Text = Letters(name);
        Initials.FontSize = d * 0.38;
        // AvatarId picks the palette when set, so a rename keeps the colours; otherwise the
        // trimmed name does. The uint modulo always yields an index from 0 to 6.
        var (a, b) = Palette[(int)(StableHash(AvatarId.Length > 0 ? AvatarId : name) % (uint)Palette.Length)];
        if (Picture is not null)
        {
            Body.Background = new ImageBrush { ImageSource = Picture, Stretch = Stretch.UniformToFill };
            Initials.Visibility = Visibility.Collapsed;
        }
        else
        {
            Body.Background = new LinearGradientBrush
            {
                StartPoint = new Windows.Foundation.Point(0, 0),
                EndPoint = new Windows.Foundation.Point(1, 1),
                GradientStops =
                {
                    new GradientStop { Color = Hex(a), Offset = 0d },
                    new GradientStop { Color = Hex(b), Offset = 1d },
                },
            };
            Initials.Visibility = Visibility.Visible;
        }

        // For d = 48 the dot is 13.44 wide with 2.4 padding and pokes 1.92 past the corner;
        // everything scales with Diameter.
        var dotDiameter = d * 0.28;
        DotBox.Visibility = Dot ? Visibility.Visible : Visibility.Collapsed;
        DotBox.Width = DotBox.Height = dotDiameter;
        DotBox.CornerRadius = new CornerRadius(dotDiameter / 2);
        DotBox.Padding = new Thickness(d * 0.05);
        DotBox.Margin = new Thickness(0, 0, -d * 0.04, -d * 0.04);

        Glow.Visibility = Aura is AvatarAura.Online or AvatarAura.Typing
            ? Visibility.Visible
            : Visibility.Collapsed;
        SolidRing.Visibility = Aura is AvatarAura.Online or AvatarAura.Away
            ? Visibility.Visible
            : Visibility.Collapsed;
        SweepRing.Visibility = Aura == AvatarAura.Typing ? Visibility.Visible : Visibility.Collapsed;

        // Away uses a dimmed amber ring, Online a green ring and glow, and Typing a violet glow
        // behind the sweep.
        var online = new Microsoft.UI.Xaml.Media.SolidColorBrush(Hex("#34d399"));
        var away = new Microsoft.UI.Xaml.Media.SolidColorBrush(Hex("#f3cd66"));
        SolidRing.BorderBrush = Aura == AvatarAura.Away ? away : online;
        SolidRing.Opacity = Aura == AvatarAura.Away ? 0.6 : 1;
        Glow.BorderBrush = Aura == AvatarAura.Online
            ? online
            : new Microsoft.UI.Xaml.Media.SolidColorBrush(Hex("#8b5cf6"));
        // Every bind restarts the animation state, so a state change away from Typing stops the
        // sweep.
        Animate();
    }

    // ---- animation

    /// <summary>
    /// The sweep turns while someone types. Only a loaded control animates, and
    /// the OS's reduced-motion setting is honoured.
    /// </summary>
    private void Animate()
    {
        Breath.Stop();
        Spin.Stop();

        // A stopped storyboard leaves the sweep at its last angle.
        if (!loaded || !Settings.AnimationsEnabled)
        {
            return;
        }

        if (Aura == AvatarAura.Typing)
        {
            SpinAnimation.Duration = new Microsoft.UI.Xaml.Duration(TimeSpan.FromMilliseconds(1100));
            Spin.Begin();
        }
    }

    private static string Letters(string name)
    {
        // "Ada Lovelace" gives "AL", "@bob" gives "B", and an empty or all-symbol name gives "?".
        // A leading @ or # is stripped so handles and channel names show a letter.
        var parts = name.Split(' ', StringSplitOptions.RemoveEmptyEntries)
            .Select(word => word.TrimStart('@', '#'))
            .Where(word => word.Length > 0)
            .ToArray();
        if (parts.Length == 0)
        {
            return "?";
        }

        var first = char.ToUpperInvariant(parts[0][0]);
        return parts.Length == 1 ? first.ToString() : $"{first}{char.ToUpperInvariant(parts[^1][0])}";
    }

    /// <summary>
    /// A stable hash - string hash codes are randomised per process, and a
    /// conversation's gradient has to stay the same between runs.
    /// </summary>
    private static int StableHash(string text)
    {
        // The arithmetic is unchecked int, so long names wrap around, and that is still
        // deterministic across runs.
        var hash = 17;
        foreach (var c in text)
        {
            hash = hash * 31 + c;
        }

        return Math.Abs(hash);
    }
}
