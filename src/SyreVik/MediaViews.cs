/*
 * Builds the WinUI elements that show media inside timeline messages, and the modal dialogs that
 * open when those elements are tapped. Picture, Album and Clip make fixed-size grids, start
 * thumbnail loads without awaiting them, and attach tap handlers that open Viewer or Player.
 * Viewer and Player build their ContentDialog through Dialog, show it with Dialogs.ShowQueued, and
 * load content while it is already open. In Viewer, the current index, the loaded bytes and a
 * version counter live in the Show call and are shared by its local functions and event handlers.
 * Document and PlaceCard are icon-and-text chips with no thumbnail.
 */
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.UI;
using Microsoft.UI.Text;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;
using Windows.Foundation;
using Windows.Media.Core;
using Windows.Media.Playback;
using uniffi.zenlerio_ffi;

namespace SyreVik;

// Picture, album, clip, document and place tiles shown inside timeline messages: each media tile
// fetches its thumbnail through the core and shows a placeholder until it arrives.
internal static class MediaViews
{
    /// <summary>
    /// One translucent grey brush is used as the background of every tile and album cell, so an
    /// empty tile shows up before its image arrives.
    /// </summary>
    private static readonly Brush Placeholder = new SolidColorBrush(
        Windows.UI.Color.FromArgb(0x28, 0x80, 0x80, 0x80));

    // One image, filling the medium-sized cell.
    public static FrameworkElement Picture(ZenlerioClient client, XamlRoot root, string source, string original,
        uint? width, uint? height, string name, double limit)
    {
        // Tile already holds the spinner tagged "wait", which Fill removes once the thumbnail is
        // set.
        var tile = Tile(width, height, limit);
        Image picture = new() { Stretch = Stretch.UniformToFill };
        tile.Children.Add(picture);
        // The task is discarded, so the tile is returned at once and the thumbnail arrives later.
        _ = Fill(tile, picture, client, source);
        // The tap opens original rather than source, so the viewer loads the full image and not
        // the thumbnail.
        tile.Tapped += async (_, _) => await Viewer.Show(root, client, original, name);
        return tile;
    }

    // Album: 1 full-width; 2 side by side; 3 one wide on top and two below; 4 two rows of two.
    // Anything beyond four is a "+N" on the fourth cell.
    public static FrameworkElement Album(ZenlerioClient client, XamlRoot root, IReadOnlyList<TimelineContent.Image> images)
    {
        // Two cells plus the 3 px row spacing fill 320 px: (320 - 3) / 2 = 158.5 each.
        const double half = (320 - 3) / 2.0;
        var shown = images.Take(4).ToList();
        // With 7 images, shown holds 4 and more is 3, which becomes "+3".
        var more = images.Count - shown.Count;
        // Pages lists every image, not only the four shown, so the viewer can page on to the
        // hidden ones.
        var pages = images.Select(i => (i.Original, i.Name)).ToList();

        StackPanel grid = new() { Spacing = 3 };

        // Three images cannot have extras, so no cell here gets a "+N".
        if (shown.Count == 3)
        {
            grid.Children.Add(Cell(0, 320, 170, 0));
            grid.Children.Add(Row(Cell(1, half, half, 0), Cell(2, half, half, 0)));
        }
        else
        {
            // Rows of two. With 4 images, rows start at 0 and 2, and cell 3 is the last shown
            // cell, so it carries more. With 1 image, the single row is one 320x170 cell. With 2,
            // there is one row of two. An empty list adds no rows.
            for (var row = 0; row < shown.Count; row += 2)
            {
                grid.Children.Add(row + 1 < shown.Count
                    ? Row(Cell(row, half, half, 0), Cell(row + 1, half, half, row + 1 == shown.Count - 1 ? more : 0))
                    : Row(Cell(row, 320, 170, more)));
            }
        }

        return grid;

        // The more parameter shadows the outer count. Album cells get fixed sizes and no spinner,
        // unlike Tile.
        FrameworkElement Cell(int index, double width, double height, int more)
        {
            var tile = new Grid { Width = width, Height = height, CornerRadius = new CornerRadius(8), Background = Placeholder };
            Image picture = new() { Stretch = Stretch.UniformToFill };
            tile.Children.Add(picture);
            _ = Fill(tile, picture, client, shown[index].Source);

            if (more > 0)
            {
                tile.Children.Add(new Grid
                {
                    Background = new SolidColorBrush(Windows.UI.Color.FromArgb(0x96, 0, 0, 0)),
                    Children =
                    {
                        new TextBlock
                        {
                            Text = $"+{more}",
                            FontSize = 26, FontWeight = FontWeights.SemiBold, Foreground = new SolidColorBrush(Colors.White),
                            HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center
                        }
                    }
                });
            }

            // The shown images are the first four entries of pages in the same order, so the cell
            // index is also the viewer's page index.
            tile.Tapped += async (_, _) => await Viewer.Show(root, client, pages, index);

            return tile;
        }
    }

    // Clip: poster if the core had one, a centred play badge, duration in the corner; click opens the video.
    public static FrameworkElement Clip(ZenlerioClient client, XamlRoot root,
        string? thumbnail, string source, uint? width, uint? height, ulong? durationMs, string name)
    {
        // Clips always use 320 as the size limit.
        var tile = Tile(width, height, 320);
        // Without a poster, Fill is not called, so the tile keeps its placeholder background and
        // the spinner from Tile.
        if (thumbnail is not null)
        {
            Image poster = new() { Stretch = Stretch.UniformToFill };
            tile.Children.Add(poster);
            _ = Fill(tile, poster, client, thumbnail);
        }

        tile.Children.Add(new Grid
        {
            Width = 52, Height = 52, CornerRadius = new CornerRadius(26),
            Background = new SolidColorBrush(Windows.UI.Color.FromArgb(0x96, 0, 0, 0)),
            HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center,
            Children = { new FontIcon { Glyph = "\uE768", FontSize = 22, Foreground = new SolidColorBrush(Colors.White) } }
        });

        // Example: a duration of 95000 ms shows as "1:35".
        if (durationMs is ulong duration)
        {
            tile.Children.Add(new Border
            {
                Background = new SolidColorBrush(Windows.UI.Color.FromArgb(0x96, 0, 0, 0)),
                CornerRadius = new CornerRadius(8), Padding = new Thickness(6, 1, 6, 1), Margin = new Thickness(8),
                HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Bottom,
                Child = new TextBlock { Text = Clock(duration), FontSize = 11, Foreground = new SolidColorBrush(Colors.White) }
            });
        }

        // The tap downloads the whole file in Player, not here.
        tile.Tapped += async (_, _) => await Player.Show(root, client, source, name);

        return tile;
    }

    // A name chip with the file's icon; click saves the file.
    public static FrameworkElement Document(ZenlerioClient client, string source, string name, ulong? size,
        Style textStyle, Style iconStyle)
    {
        StackPanel chip = new() { Orientation = Orientation.Horizontal, Spacing = 10, Background = new SolidColorBrush(Colors.Transparent) };
        chip.Children.Add(new FontIcon { Glyph = "\uE8A5", FontSize = 24, Style = iconStyle, VerticalAlignment = VerticalAlignment.Center });

        StackPanel text = new() { VerticalAlignment = VerticalAlignment.Center };
        text.Children.Add(new TextBlock { Text = name, Style = textStyle, TextWrapping = TextWrapping.Wrap, MaxWidth = 320, FontWeight = FontWeights.SemiBold });
        if (size is ulong bytes)
        {
            text.Children.Add(new TextBlock { Text = Format.Size(bytes), Style = textStyle, FontSize = 12, Opacity = 0.8 });
        }
        chip.Children.Add(text);

        // Loc.T takes the Czech and the English text.
        ToolTipService.SetToolTip(chip, Loc.T("Uložit soubor", "Save file"));
        chip.Tapped += async (_, _) =>
        {
            // Files.Save gets a factory rather than bytes, so the download and the file read
            // happen only when Save calls it. Media.Download yields a local path whose bytes are
            // read back. A ZenlerioException from the core is swallowed and no message is shown.
            try
            {
                await Files.Save(name, async () =>
                    await File.ReadAllBytesAsync(await Media.Download(client, source, name)));
            }
            catch (ZenlerioException) { }
        };

        return chip;
    }

    // A place tile with a title, an optional subtitle and action line. Click runs the caller's open action.
    public static FrameworkElement PlaceCard(string title, string? subtitle, string? action,
        Style textStyle, Style iconStyle, Func<Task>? open)
    {
        StackPanel chip = new() { Orientation = Orientation.Horizontal, Spacing = 10, Background = new SolidColorBrush(Colors.Transparent) };
        chip.Children.Add(new FontIcon { Glyph = "\uE81D", FontSize = 24, Style = iconStyle, VerticalAlignment = VerticalAlignment.Center });

        StackPanel text = new() { VerticalAlignment = VerticalAlignment.Center };
        text.Children.Add(new TextBlock { Text = title, Style = textStyle, FontWeight = FontWeights.SemiBold });
        // A subtitle that is empty or only whitespace is left out.
        if (!string.IsNullOrWhiteSpace(subtitle))
        {
            text.Children.Add(new TextBlock { Text = subtitle, Style = textStyle, FontSize = 12, Opacity = 0.85, TextWrapping = TextWrapping.Wrap, MaxWidth = 300 });
        }
        // Action is only checked for null, so an empty string still adds an empty underlined line.
        if (action is not null)
        {
            text.Children.Add(new TextBlock { Text = action, Style = textStyle, FontSize = 12, FontWeight = FontWeights.SemiBold, TextDecorations = Windows.UI.Text.TextDecorations.Underline, Margin = new Thickness(0, 2, 0, 0) });
        }
        chip.Children.Add(text);

        // Without an open action the chip has no tap handler.
        if (open is not null)
        {
            chip.Tapped += async (_, _) => await open();
        }

        return chip;
    }

    /// <summary>
    /// Album uses this for its rows. The 3 px spacing here is the same gap that half allows for.
    /// </summary>
    internal static StackPanel Row(params FrameworkElement[] cells)
    {
        StackPanel row = new() { Orientation = Orientation.Horizontal, Spacing = 3 };
        foreach (var cell in cells)
        {
            row.Children.Add(cell);
        }

        return row;
    }

    /// <summary>
    /// Worked examples: 1000x500 with limit 320 gives scale = min(1, 0.32, 0.64) = 0.32, so the
    /// tile is 320x160. 100x40 keeps scale 1 and is raised to the 80x60 floor, giving 100x60. A
    /// missing or zero size gives 280x210. The floors can change the aspect ratio, and
    /// UniformToFill crops to fit.
    /// </summary>
    private static Grid Tile(uint? width, uint? height, double limit)
    {
        // Medium thumbnails: the message grows to the tile's size, not the image's natural size.
        double w = 280, h = 210;
        if (width is uint pixelWidth && pixelWidth > 0 && height is uint pixelHeight && pixelHeight > 0)
        {
            var scale = Math.Min(1, Math.Min(limit / pixelWidth, limit / pixelHeight));
            w = Math.Max(80, pixelWidth * scale);
            h = Math.Max(60, pixelHeight * scale);
        }

        Grid tile = new() { Width = w, Height = h, CornerRadius = new CornerRadius(10), Background = Placeholder };
        // The "wait" tag is how Fill finds this spinner among the tile's children.
        tile.Children.Add(new ProgressRing { Width = 24, Height = 24, IsActive = true, Tag = "wait" });
        return tile;
    }

    private static async Task Fill(Grid tile, Image picture, ZenlerioClient client, string source)
    {
        // Thumbnails are requested at 640x640.
        picture.Source = await Media.Thumbnail(client, source, 640, 640);
        // ToList copies the matches first, because removing children while enumerating the live
        // collection would change it during the loop.
        foreach (var wait in tile.Children.OfType<ProgressRing>().Where(r => (r.Tag as string) == "wait").ToList())
        {
            tile.Children.Remove(wait);
        }
    }

    /// <summary>
    /// Examples: 95000 ms gives "1:35" and 3725000 ms gives "1:02:05".
    /// </summary>
    public static string Clock(ulong milliseconds)
    {
        var time = TimeSpan.FromMilliseconds(milliseconds);
        return time.TotalHours >= 1 ? time.ToString("h\\:mm\\:ss") : time.ToString("m\\:ss");
    }

    // Image viewer: a spinner until the full image arrives, then the picture itself. The dialog's close button and Esc dismiss it.
    internal static class Viewer
    {
        public static Task Show(XamlRoot root, ZenlerioClient client, string source, string name)
        {
            // A single picture becomes a one-page album, so Render hides the arrows and the
            // counter.
            return Show(root, client, new[] { (source, name) }, 0);
        }

        // Album pages share this viewer. Being a dialog it is modal already, and the close
        // button and Esc dismiss it. A page that does not load leaves Save disabled.
        public static async Task Show(XamlRoot root, ZenlerioClient client, IReadOnlyList<(string Source, string Name)> pages, int index)
        {
            // Data holds the bytes of the page on screen and is read by the Save handler. Version
            // is raised by each Render.
            byte[]? data = null;
            var version = 0;

            Image picture = new() { Stretch = Stretch.Uniform, MaxHeight = 680, MaxWidth = 1040 };
            ProgressRing ring = new() { Width = 36, Height = 36, IsActive = true };
            TextBlock failure = new() { Text = Loc.T("Obrázek se nepodařilo načíst.", "The picture could not be loaded."), HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center, Visibility = Visibility.Collapsed };
            Border counter = new()
            {
                Background = new SolidColorBrush(Windows.UI.Color.FromArgb(0x96, 0, 0, 0)),
                CornerRadius = new CornerRadius(10), Padding = new Thickness(10, 3, 10, 3),
                Margin = new Thickness(0, 8, 0, 0), HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Top,
                Child = new TextBlock { FontSize = 12, Foreground = new SolidColorBrush(Colors.White) }
            };
            Button previous = Arrow("\uE76B", HorizontalAlignment.Left);
            Button next = Arrow("\uE76C", HorizontalAlignment.Right);
            // Children later in the list draw on top, so the arrows and the counter sit above the
            // picture.
            Grid content = new()
            {
                MinHeight = 200, MinWidth = 320,
                Children = { ring, picture, failure, previous, next, counter }
            };

            // PrimaryButtonClick holds the dialog open until the save dialog has answered, so
            // the viewer stays up if the user cancels. data is only set once the page has decoded.
            ContentDialog dialog = MediaViews.Dialog(root, content, Loc.T("Uložit", "Save"));
            dialog.PrimaryButtonClick += async (c, args) =>
            {
                // The deferral keeps the dialog waiting while the async save runs. Cancel stops
                // the primary button from closing it, and Hide runs only when Files.Save reports
                // success.
                var deferral = args.GetDeferral();
                args.Cancel = true;

                if (data is not null && await Files.Save(pages[index].Name, () => Task.FromResult(data)))
                {
                    dialog.Hide();
                }

                deferral.Complete();
            };

            // Moves by step pages, staying inside the album.
            async Task Show(int step)
            {
                // This local next shadows the next button inside this function. At either end of
                // the album the step is ignored and nothing re-renders.
                var next = index + step;
                if (next < 0 || next >= pages.Count)
                {
                    return;
                }

                index = next;
                await Render();
            }

            async Task Render()
            {
                // Only the newest page's result is shown, so a slow earlier page cannot land
                // over the one the reader moved on to.
                var mine = ++version;

                // The previous page is cleared and Save is disabled first, so Save can never write
                // the old page's bytes while the new one loads.
                data = null;
                picture.Source = null;
                failure.Visibility = Visibility.Collapsed;
                ring.Visibility = Visibility.Visible;
                dialog.IsPrimaryButtonEnabled = false;

                var several = pages.Count > 1;
                // The arrows and the counter appear only when there is more than one page.
                previous.Visibility = next.Visibility = counter.Visibility = several ? Visibility.Visible : Visibility.Collapsed;
                ((TextBlock)counter.Child).Text = $"{index + 1} / {pages.Count}";
                previous.IsEnabled = index > 0;
                next.IsEnabled = index < pages.Count - 1;

                try
                {
                    // A fresh LoadMedia call is made on every render. Bytes already loaded are not
                    // cached.
                    var loaded = await client.LoadMedia(pages[index].Source, 0, 0);

                    // Decode here, so the picture is in memory the moment the save button appears.
                    var image = await Avatars.Decode(loaded, 0);
                    // Example: pressing Right twice quickly starts renders 2 and 3. When render 2
                    // finishes, version is 3, so it returns without touching the view.
                    if (mine != version)
                    {
                        return;
                    }

                    data = loaded;
                    picture.Source = image;
                    dialog.IsPrimaryButtonEnabled = true;
                }
                catch (Exception e) when (e is ZenlerioException or COMException)
                {
                    // A failure is shown only by the render that is still current. Other exception
                    // types are not caught.
                    if (mine == version)
                    {
                        failure.Visibility = Visibility.Visible;
                    }
                }

                // Only the current render hides the spinner, so an outdated render cannot hide it
                // while a newer page is still loading.
                if (mine == version)
                {
                    ring.Visibility = Visibility.Collapsed;
                }
            }

            previous.Click += async (_, _) => await Show(-1);
            next.Click += async (_, _) => await Show(1);

            // Left and right page through the album; Esc is the dialog's own.
            dialog.PreviewKeyDown += async (_, args) =>
            {
                if (args.Key is Windows.System.VirtualKey.Left or Windows.System.VirtualKey.Right)
                {
                    // Handling the key stops it from being routed further. At the first or last
                    // page the key is still consumed but does nothing.
                    args.Handled = true;
                    await Show(args.Key == Windows.System.VirtualKey.Left ? -1 : 1);
                }
            };

            // The dialog is queued before Render so it opens with the spinner showing. Awaiting
            // shown last makes Show return only after the dialog has closed.
            var shown = Dialogs.ShowQueued(dialog);
            await Render();
            await shown;
        }

        /// <summary>
        /// A round, semi-transparent button for the given glyph, placed on one side of the content.
        /// </summary>
        private static Button Arrow(string glyph, HorizontalAlignment side)
        {
            return new Button
            {
                Width = 40, Height = 40, Padding = new Thickness(0), CornerRadius = new CornerRadius(20),
                HorizontalAlignment = side, VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(6),
                Background = new SolidColorBrush(Windows.UI.Color.FromArgb(0x96, 0, 0, 0)),
                Foreground = new SolidColorBrush(Colors.White),
                Content = new FontIcon { Glyph = glyph, FontSize = 16 }
            };
        }
    }

    // Video player: downloads the file, then plays it with the transport controls.
    internal static class Player
    {
        // The dialog opens with a spinner while the file downloads; Show returns once the dialog has closed.
        public static async Task Show(XamlRoot root, ZenlerioClient client, string source, string name)
        {
            // AutoPlay starts playback as soon as a source is set after the download.
            MediaPlayerElement player = new() { AreTransportControlsEnabled = true, AutoPlay = true, Stretch = Stretch.Uniform, MaxHeight = 680, MaxWidth = 1040 };
            ProgressRing ring = new() { Width = 36, Height = 36, IsActive = true };
            Grid content = new() { MinHeight = 240, MinWidth = 420, Children = { ring, player } };

            // Passing null leaves the dialog with only the Close button.
            var shown = MediaViews.Dialog(root, content, null);
            // The dialog is shown before the download starts, so the spinner is visible while it
            // runs.
            var opened = Dialogs.ShowQueued(shown);

            try
            {
                // Media.Download gives a local path, which is played through a URI.
                var path = await Media.Download(client, source, name);
                player.Source = MediaSource.CreateFromUri(new Uri(path));
            }
            catch (ZenlerioException)
            {
                content.Children.Add(new TextBlock
                {
                    Text = Loc.T("Video se nepodařilo načíst.", "The video could not be loaded."),
                    HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center
                });
            }

            // The spinner is hidden after both success and failure.
            ring.Visibility = Visibility.Collapsed;

            // This waits until the dialog has been dismissed.
            await opened;

            // Stop playback once the dialog has closed.
            player.MediaPlayer?.Pause();
            // Clearing the source releases the media once playback is paused.
            player.Source = null;
        }
    }

    private static ContentDialog Dialog(XamlRoot root, object content, string? primary)
    {
        // The dialog takes the theme of the root's content, so it matches the app's light or dark
        // look.
        ContentDialog dialog = new()
        {
            XamlRoot = root,
            Content = content,
            CloseButtonText = Loc.T("Zavřít", "Close"),
            RequestedTheme = (root.Content as FrameworkElement)?.ActualTheme ?? ElementTheme.Default
        };
        // Without primary text the dialog has no primary button and no default button.
        if (primary is not null)
        {
            dialog.PrimaryButtonText = primary;
            dialog.DefaultButton = ContentDialogButton.Primary;
        }

        // Raise the dialog's default size caps so large pictures and videos fit.
        dialog.Resources["ContentDialogMaxWidth"] = 1100d;
        // The d suffix stores these values as doubles.
        dialog.Resources["ContentDialogMaxHeight"] = 860d;
        return dialog;
    }
}
