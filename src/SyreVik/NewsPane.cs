/*
 * A news reader control that stacks three pages in one grid and shows one at a time: a paged list
 * of article cards, a full article view and a settings form. Nothing loads until Open is called:
 * it reads the settings and the stored feed once, then asks for a fresh download when the last
 * successful one is more than twenty minutes old. Each settings change is saved, resets paging and
 * reloads the stored feed, and the list is then redrawn from the feed field. The list page's frame
 * is built once and only its cards are replaced, while the article and settings pages are rebuilt
 * each time they are opened.
 */
using Microsoft.UI.Text;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;
using uniffi.zenlerio_ffi;

namespace SyreVik;

/// <summary>The news reader shown inside the app. Downloading, loading and
/// filtering happen in the native library; this control turns the finished
/// values into controls.</summary>
public sealed class NewsPane : UserControl
{
    private const string BaseUrl = "https://news.example/news";
    private const string PublicKey = "LJxmrfiUD12X5DAdKah7IVgXafYrTibSM0VDg1lrWC0="; // public key; the private half stays on the server
    /// <summary>
    /// Open compares this interval with lastRefresh; a failed download leaves lastRefresh
    /// unchanged, so the next Open tries again.
    /// </summary>
    private static readonly TimeSpan RefreshEvery = TimeSpan.FromMinutes(20);
    /// <summary>
    /// Number of cards drawn at first and added by each "Show more" click.
    /// </summary>
    private const int PageSize = 30;

    /// <summary>
    /// Folder passed to every native call; settings, the feed and cached pictures are all addressed
    /// through it.
    /// </summary>
    private readonly string directory = Path.Combine(SessionStore.Root, "news");
    /// <summary>
    /// Holds the three pages on top of each other; Show collapses all but one, so they never
    /// overlap visibly.
    /// </summary>
    private readonly Grid root = new();
    private readonly Grid listPage = new();
    private readonly Grid articlePage = new();
    private readonly Grid settingsPage = new();
    /// <summary>
    /// Receives the list's cards; RenderList clears and refills it on every redraw.
    /// </summary>
    private readonly StackPanel cards = new()
    {
        MaxWidth = 700,
        Margin = new Thickness(20, 4, 20, 32),
        Spacing = 14,
        HorizontalAlignment = HorizontalAlignment.Center,
    };
    /// <summary>
    /// The refresh button and the spinner share one cell, and Refresh swaps their visibility while
    /// a download runs.
    /// </summary>
    private readonly Button refresh = new() { Background = new SolidColorBrush(Microsoft.UI.Colors.Transparent), BorderThickness = new Thickness(0), Padding = new Thickness(10, 8, 10, 8) };
    private readonly ProgressRing spinner = new() { Width = 20, Height = 20, IsActive = false, Visibility = Visibility.Collapsed };

    /// <summary>
    /// Null until Open has loaded it; Refresh, Reload and Update all do nothing while it is null.
    /// </summary>
    private NewsSettings? settings;
    private NewsFeedData? feed; // null until a feed was loaded
    /// <summary>
    /// Guards against a second download starting while one is running, and makes the empty list
    /// show the "downloading" message.
    /// </summary>
    private bool refreshing;
    /// <summary>
    /// Set by the last Refresh; it only chooses which message an empty list shows.
    /// </summary>
    private bool failed;
    /// <summary>
    /// How many articles RenderList draws. It grows by PageSize per "Show more" click and is reset
    /// by Update.
    /// </summary>
    private int shown = PageSize;
    /// <summary>
    /// MinValue makes the first Open, and the first Open after deleting the news, always download.
    /// </summary>
    private DateTime lastRefresh = DateTime.MinValue;

    public NewsPane()
    {
        // The list frame is built once here; OpenArticle and BuildSettings fill the other two
        // pages when they are needed.
        root.Background = B("ZenlerioBgBrush");
        root.Children.Add(listPage);
        root.Children.Add(articlePage);
        root.Children.Add(settingsPage);
        Content = root;
        HorizontalContentAlignment = HorizontalAlignment.Stretch;
        VerticalContentAlignment = VerticalAlignment.Stretch;
        BuildList();
        Show(listPage);
    }

    /// <summary>Called whenever the page is opened: shows what is there and
    /// downloads a fresh one — at most once per <see cref="RefreshEvery"/>.</summary>
    public async Task Open()
    {
        // Runs only on the first Open, because settings stays non-null after this. It creates the
        // folder, loads the settings, then draws whatever feed is already stored before any
        // download.
        if (settings is null)
        {
            Directory.CreateDirectory(directory);
            settings = await ZenlerioFfiMethods.NewsLoadSettings(directory);
            await Reload();
        }
        if (DateTime.UtcNow - lastRefresh > RefreshEvery)
        {
            await Refresh();
        }
    }

    /// <summary>
    /// Returns to the list, so the next visit starts there instead of an article or the settings.
    /// </summary>
    public void Close() => Show(listPage);

    // MARK: Screens

    private void Show(Grid page)
    {
        listPage.Visibility = page == listPage ? Visibility.Visible : Visibility.Collapsed;
        articlePage.Visibility = page == articlePage ? Visibility.Visible : Visibility.Collapsed;
        settingsPage.Visibility = page == settingsPage ? Visibility.Visible : Visibility.Collapsed;
    }

    /// <summary>
    /// Looks the brush up by key in the application's resources, so the pane follows the app's
    /// theme.
    /// </summary>
    private static Brush B(string key) => (Brush)Microsoft.UI.Xaml.Application.Current.Resources[key];

    private static Button Plain(UIElement content, double padding = 10) => new()
    {
        Content = content,
        Background = new SolidColorBrush(Microsoft.UI.Colors.Transparent),
        BorderThickness = new Thickness(0),
        Padding = new Thickness(padding, 8, padding, 8),
    };

    private static FontIcon Icon(string glyph, double size = 17) => new() { Glyph = glyph, FontSize = size, Foreground = B("ZenlerioInkMutedBrush") };

    /// <summary>
    /// The weight is applied only when one is given; otherwise the block keeps its default weight.
    /// </summary>
    private static TextBlock Text(string text, double size, Brush brush, Windows.UI.Text.FontWeight? weight = null, bool wrap = true)
    {
        var block = new TextBlock { Text = text, FontSize = size, Foreground = brush, TextWrapping = wrap ? TextWrapping.Wrap : TextWrapping.NoWrap };
        if (weight is { } value) block.FontWeight = value;
        return block;
    }

    private void BuildList()
    {
        // Row 0 sizes to the title bar; row 1 takes the rest for the scrolling cards.
        listPage.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        listPage.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

        var bar = new Grid { Padding = new Thickness(28, 16, 12, 10) };
        // Title in the stretching column, then the reload cell and the settings button in two
        // auto-sized columns.
        bar.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
        bar.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        bar.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

        bar.Children.Add(Text(Loc.T("Novinky", "News"), 28, B("ZenlerioInkBrush"), FontWeights.Bold, wrap: false));

        var reloadPanel = new Grid { Width = 40, Height = 40 };
        refresh.Content = Icon("\uE72C");
        refresh.HorizontalAlignment = HorizontalAlignment.Center;
        refresh.VerticalAlignment = VerticalAlignment.Center;
        refresh.Click += async (_, _) => await Refresh();
        ToolTipService.SetToolTip(refresh, Loc.T("Stáhnout novinky", "Download news"));
        spinner.HorizontalAlignment = HorizontalAlignment.Center;
        spinner.VerticalAlignment = VerticalAlignment.Center;
        spinner.Foreground = B("ZenlerioAccentBrush");
        reloadPanel.Children.Add(refresh);
        reloadPanel.Children.Add(spinner);
        Grid.SetColumn(reloadPanel, 1);
        bar.Children.Add(reloadPanel);

        var gear = Plain(Icon("\uE713"));
        ToolTipService.SetToolTip(gear, Loc.T("Zdroje a nastavení", "Sources and settings"));
        // The settings page is rebuilt on each click, so it reflects the current settings and the
        // sources of the latest feed.
        gear.Click += (_, _) => { BuildSettings(); Show(settingsPage); };
        Grid.SetColumn(gear, 2);
        bar.Children.Add(gear);
        listPage.Children.Add(bar);

        var scroll = new ScrollViewer { VerticalScrollBarVisibility = ScrollBarVisibility.Auto, Content = cards };
        Grid.SetRow(scroll, 1);
        listPage.Children.Add(scroll);
    }

    // MARK: Loading

    private async Task Refresh()
    {
        // Ignores a click while a download is running, and before Open has loaded the settings.
        if (refreshing || settings is null) return;
        refreshing = true;
        spinner.IsActive = true;
        spinner.Visibility = Visibility.Visible;
        refresh.Visibility = Visibility.Collapsed;
        // Redraws at once, so an empty list shows the "downloading" message while the spinner
        // runs.
        RenderList();

        try
        {
            // Only a successful download clears failed and moves lastRefresh forward; a
            // ZenlerioException marks the attempt as failed.
            await ZenlerioFfiMethods.NewsRefresh(directory, BaseUrl, PublicKey, settings);
            failed = false;
            lastRefresh = DateTime.UtcNow;
        }
        catch (ZenlerioException) { failed = true; }
        // Reloads after either outcome, so whatever is stored on disk is shown even after a failed
        // download.
        await Reload();

        refreshing = false;
        spinner.IsActive = false;
        spinner.Visibility = Visibility.Collapsed;
        refresh.Visibility = Visibility.Visible;
        RenderList();
    }

    private async Task Reload()
    {
        if (settings is null) return;
        // On a ZenlerioException the previous feed stays, so a failed load keeps the old cards
        // rather than emptying the list.
        try { feed = await ZenlerioFfiMethods.NewsLoad(directory, settings); }
        catch (ZenlerioException) { }
        RenderList();
    }

    // MARK: Views

    private void RenderList()
    {
        cards.Children.Clear();
        // No feed yet counts as an empty list, and one message replaces all the cards.
        var articles = feed?.Articles ?? [];
        if (articles.Length == 0)
        {
            // The message depends on state: a running download first, then a failed one, otherwise
            // a hint to use the button.
            var empty = Text(refreshing ? Loc.T("Stahuji novinky…", "Downloading the news…")
                : failed ? Loc.T("Novinky se nepodařilo stáhnout.", "The news could not be downloaded.")
                : Loc.T("Zatím tu nic není. Novinky stáhneš tlačítkem nahoře.", "Nothing here yet. Download the news with the button above."),
                15, B("ZenlerioInkMutedBrush"));
            empty.Margin = new Thickness(0, 80, 0, 0);
            empty.HorizontalAlignment = HorizontalAlignment.Center;
            empty.TextAlignment = Microsoft.UI.Xaml.TextAlignment.Center;
            cards.Children.Add(empty);
            return;
        }

        // Maps source ids to display names; a card whose source is not in the feed's list shows
        // the raw id.
        var names = feed!.Sources.ToDictionary(s => s.Id, s => s.Name);
        // Paging example: with 75 articles and shown at 30, 30 cards and a "Show more" button are
        // drawn. Clicks raise shown to 60 and then 90; at 90 all 75 are drawn and the button
        // disappears.
        foreach (var article in articles.Take(shown))
        {
            cards.Children.Add(Card(article, names.GetValueOrDefault(article.Source) ?? article.Source));
        }
        if (articles.Length > shown)
        {
            var more = new Button { Content = Loc.T("Zobrazit další", "Show more"), HorizontalAlignment = HorizontalAlignment.Center };
            more.Click += (_, _) => { shown += PageSize; RenderList(); };
            cards.Children.Add(more);
        }
    }

    private FrameworkElement Card(NewsArticleItem article, string source)
    {
        var stack = new StackPanel();
        // The card picture is a fixed 190-pixel strip decoded at 700 pixels wide, with square
        // corners.
        if (article.Image is not null) stack.Children.Add(Picture(article.Image, 190, 700, 0));

        var body = new StackPanel { Padding = new Thickness(16, 14, 16, 16), Spacing = 6 };
        body.Children.Add(Text($"{source} · {Ago(article.PublishedMs)}", 12, B("ZenlerioAccentSoftBrush"), FontWeights.SemiBold));
        var title = Text(article.Title, 17, B("ZenlerioInkBrush"), FontWeights.SemiBold);
        title.MaxLines = 4;
        title.TextTrimming = TextTrimming.CharacterEllipsis;
        body.Children.Add(title);
        // The summary is skipped when it is blank or just repeats the title.
        if (!string.IsNullOrWhiteSpace(article.Summary) && article.Summary != article.Title)
        {
            var summary = Text(article.Summary!, 14, B("ZenlerioInkMutedBrush"));
            summary.MaxLines = 3;
            summary.TextTrimming = TextTrimming.CharacterEllipsis;
            body.Children.Add(summary);
        }
        stack.Children.Add(body);

        var button = new Button { Content = stack, HorizontalAlignment = HorizontalAlignment.Stretch, HorizontalContentAlignment = HorizontalAlignment.Stretch, Padding = new Thickness(0), CornerRadius = new CornerRadius(16), BorderThickness = new Thickness(1), BorderBrush = B("ZenlerioCardEdgeBrush"), Background = B("ZenlerioSurfaceBrush") };
        // The whole card is one button; clicking it rebuilds the article page for this article.
        button.Click += (_, _) => OpenArticle(article, source);
        return button;
    }

    private static string Ago(ulong ms)
    {
        // The age is measured from the published time in Unix milliseconds. A time in the future
        // gives a negative difference and reads "just now".
        var diff = DateTimeOffset.UtcNow - DateTimeOffset.FromUnixTimeMilliseconds((long)ms);
        if (diff.TotalMinutes < 1) return Loc.T("právě teď", "just now");
        // Whole units are truncated: 90 minutes is below one day but not below one hour, so it
        // reads "1 h ago".
        if (diff.TotalHours < 1) return Loc.T($"před {(int)diff.TotalMinutes} min", $"{(int)diff.TotalMinutes} min ago");
        if (diff.TotalDays < 1) return Loc.T($"před {(int)diff.TotalHours} h", $"{(int)diff.TotalHours} h ago");
        if (diff.TotalDays < 7) return Loc.T($"před {(int)diff.TotalDays} dny", $"{(int)diff.TotalDays} d ago");
        // From seven days on, the date itself is shown instead of an age.
        return Month(ms);
    }

    private static string Month(ulong ms) => Format.Day(ms);

    /// <summary>A picture from the cache on a grey backdrop until it has loaded.</summary>
    private FrameworkElement Picture(string file, double height, int decodeWidth, double radius)
    {
        // The grey backdrop and the minimum height of 60 keep room for the picture until it has
        // loaded. Only the top corners are rounded, to fit the top of a card.
        var frame = new Grid
        {
            MinHeight = 60,
            CornerRadius = new CornerRadius(radius, radius, 0, 0),
            Background = new SolidColorBrush(Windows.UI.Color.FromArgb(40, 128, 128, 128)),
        };
        // A positive height makes a fixed strip filled edge to edge, cropping if needed. Height 0
        // lets the picture keep its own proportions at its natural height.
        if (height > 0) frame.Height = height;

        var image = new Microsoft.UI.Xaml.Controls.Image { Stretch = height > 0 ? Microsoft.UI.Xaml.Media.Stretch.UniformToFill : Microsoft.UI.Xaml.Media.Stretch.Uniform };
        frame.Children.Add(image);
        // The load runs without being awaited, so the frame is returned and laid out at once and
        // the picture appears later.
        _ = LoadImage(image, frame, file, decodeWidth);
        return frame;
    }

    private async Task LoadImage(Microsoft.UI.Xaml.Controls.Image target, Grid frame, string file, int decodeWidth)
    {
        try
        {
            var path = await ZenlerioFfiMethods.NewsImagePath(directory, file);
            // No cached file for this picture: the whole frame is collapsed, not left as an empty
            // grey box.
            if (path is null) { frame.Visibility = Visibility.Collapsed; return; }
            // Decoding at the requested width keeps memory use near what is displayed, not the
            // full source size.
            var image = new BitmapImage { DecodePixelWidth = decodeWidth };
            image.UriSource = new Uri(path);
            target.Source = image;
        }
        catch (Exception e) when (e is ZenlerioException or UriFormatException)
        {
            frame.Visibility = Visibility.Collapsed;
        }
    }

    private Grid BackRow(string title, Action back)
    {
        var row = new Grid { Padding = new Thickness(16, 12, 16, 6), ColumnSpacing = 8 };
        row.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        row.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
        var button = Plain(Icon("\uE72B", 16));
        // The caller decides where the back arrow leads; both pages built here return to the list.
        button.Click += (_, _) => back();
        row.Children.Add(button);
        var label = Text(title, 18, B("ZenlerioInkBrush"), FontWeights.SemiBold, wrap: false);
        label.VerticalAlignment = VerticalAlignment.Center;
        Grid.SetColumn(label, 1);
        row.Children.Add(label);
        return row;
    }

    /// <summary>Shows the whole article from its stored blocks.</summary>
    private void OpenArticle(NewsArticleItem article, string source)
    {
        // Rows and children are cleared first, because the same grid is refilled for every article
        // opened.
        articlePage.Children.Clear();
        articlePage.RowDefinitions.Clear();
        articlePage.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        articlePage.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
        // The back row has an empty title, since the article title is shown large in the body.
        articlePage.Children.Add(BackRow(string.Empty, () => Show(listPage)));

        var body = new StackPanel
        {
            MaxWidth = 720,
            Margin = new Thickness(24, 8, 24, 48),
            Spacing = 14,
            HorizontalAlignment = HorizontalAlignment.Center,
        };
        body.Children.Add(Text($"{source} · {Ago(article.PublishedMs)}", 13, B("ZenlerioAccentSoftBrush"), FontWeights.SemiBold));
        body.Children.Add(Text(article.Title, 26, B("ZenlerioInkBrush"), FontWeights.Bold));
        if (article.Image is not null)
        {
            var picture = Picture(article.Image, 0, 720, radius: 12);
            ((Grid)picture).CornerRadius = new CornerRadius(12); // a body picture is not cut into a strip
            body.Children.Add(picture);
        }
        // Each stored block becomes one element, in the order the feed gives them.
        foreach (var block in article.Body) body.Children.Add(Block(block));
        // Feeds that only carry an excerpt get a note under the text.
        if (!article.FullText)
        {
            var note = Text(Loc.T("Zdroj poskytuje jen krátký úryvek.", "The source only provides a short excerpt."), 12, B("ZenlerioInkMutedBrush"));
            note.FontStyle = Windows.UI.Text.FontStyle.Italic;
            body.Children.Add(note);
        }

        var scroll = new ScrollViewer { VerticalScrollBarVisibility = ScrollBarVisibility.Auto, Content = body };
        Grid.SetRow(scroll, 1);
        articlePage.Children.Add(scroll);
        Show(articlePage);
    }

    private FrameworkElement Block(NewsBlockItem block)
    {
        switch (block)
        {
            case NewsBlockItem.Heading heading:
                return SelectableText(heading.Text, 19, B("ZenlerioInkBrush"), FontWeights.Bold);
            case NewsBlockItem.Quote quote:
                // The quote is a thin accent strip on the left with the text laid over it in the
                // same grid cell, shifted 14 pixels right so they do not overlap.
                var strip = new Microsoft.UI.Xaml.Controls.Border { Width = 3, Background = B("ZenlerioAccentBrush"), CornerRadius = new CornerRadius(2) };
                var text = SelectableText(quote.Text, 16, B("ZenlerioInkMutedBrush"), FontWeights.Normal);
                text.FontStyle = Windows.UI.Text.FontStyle.Italic;
                text.Margin = new Thickness(14, 0, 0, 0);
                var grid = new Grid();
                grid.Children.Add(strip);
                grid.Children.Add(text);
                strip.HorizontalAlignment = HorizontalAlignment.Left;
                return grid;
            case NewsBlockItem.Bullets bullets:
                var list = new StackPanel { Spacing = 6 };
                foreach (var item in bullets.Items) list.Children.Add(SelectableText("•  " + item, 16, B("ZenlerioInkBrush"), FontWeights.Normal));
                return list;
            case NewsBlockItem.Image image:
                return Picture(image.File, 0, 720, radius: 12);
            case NewsBlockItem.Paragraph paragraph:
                return SelectableText(paragraph.Text, 16, B("ZenlerioInkBrush"), FontWeights.Normal);
            default:
                // A block of any other kind takes no space.
                return new Grid();
        }
    }

    private static TextBlock SelectableText(string text, double size, Brush brush, Windows.UI.Text.FontWeight weight)
    {
        var block = Text(text, size, brush, weight);
        block.IsTextSelectionEnabled = true;
        // The line height is one and a half times the font size, for example 24 pixels for
        // 16-pixel body text.
        block.LineHeight = size * 1.5;
        return block;
    }

    private void BuildSettings()
    {
        // The page is cleared and rebuilt on each call, including after every language toggle, so
        // each control reflects the saved settings.
        settingsPage.Children.Clear();
        settingsPage.RowDefinitions.Clear();
        settingsPage.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        settingsPage.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
        settingsPage.Children.Add(BackRow(Loc.T("Zdroje a nastavení", "Sources and settings"), () => Show(listPage)));

        var form = new StackPanel
        {
            MaxWidth = 620,
            Margin = new Thickness(24, 8, 24, 48),
            Spacing = 12,
            HorizontalAlignment = HorizontalAlignment.Center,
        };
        var current = settings;
        // Before any feed is loaded the source list is empty, so no languages or sources can be
        // offered.
        var sources = feed?.Sources ?? [];
        form.Children.Add(Text(Loc.T("Novinky se stahují z jednoho podepsaného balíčku na serveru Mirobex. Server ani zdroje nepoznají, co čteš ani co sis vybral.", "News is downloaded as one signed bundle from the Mirobex server. Neither the server nor the sources can tell what you read or what you picked."), 13, B("ZenlerioInkMutedBrush")));

        // Without loaded settings only the introduction and the delete button are shown.
        if (current is not null)
        {
            var languages = sources.Select(s => s.Language).Distinct().OrderBy(l => l).ToList();
            // The language section appears only when the feed offers more than one language.
            if (languages.Count > 1)
            {
                form.Children.Add(Section(Loc.T("Jazyky", "Languages")));
                var row = new StackPanel { Orientation = Microsoft.UI.Xaml.Controls.Orientation.Horizontal, Spacing = 8 };
                // An empty language list in the settings means every language is active.
                var active = current.Languages.Length == 0 ? languages : current.Languages.ToList();
                foreach (var language in languages)
                {
                    var toggle = new Microsoft.UI.Xaml.Controls.Primitives.ToggleButton
                    {
                        Content = LanguageName(language),
                        IsChecked = active.Contains(language),
                    };
                    toggle.Click += async (_, _) =>
                    {
                        // ToggleLanguage may refuse a change, so the page is rebuilt afterwards to
                        // show the stored result, not the button's own state.
                        await Update(s => ToggleLanguage(s, language, languages));
                        BuildSettings();
                    };
                    row.Children.Add(toggle);
                }
                form.Children.Add(row);
            }

            form.Children.Add(Section(Loc.T("Zdroje", "Sources")));
            foreach (var group in sources.GroupBy(s => s.Region))
            {
                var header = Text(RegionName(group.Key), 12, B("ZenlerioAccentSoftBrush"), FontWeights.SemiBold);
                header.Margin = new Thickness(0, 6, 0, 0);
                form.Children.Add(header);
                foreach (var source in group)
                {
                    // A source is on unless its id is in the disabled list, so newly added sources
                    // start on.
                    var toggle = new ToggleSwitch { Header = null, OnContent = source.Name, OffContent = source.Name, IsOn = !current.DisabledSources.Contains(source.Id) };
                    toggle.Toggled += async (_, _) => await Update(s => ToggleSource(s, source.Id, toggle.IsOn));
                    form.Children.Add(toggle);
                }
            }

            form.Children.Add(Section(Loc.T("Skrytá slova", "Hidden words")));
            var words = new TextBox { Text = string.Join(", ", current.MutedWords), PlaceholderText = Loc.T("slova oddělená čárkou", "words separated by commas") };
            words.LostFocus += async (_, _) =>
            {
                // Commas split the words; entries are trimmed and empty ones dropped, so " war, ,
                // sport " becomes two words.
                var next = words.Text.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
                // Saved only when the box loses focus, not on every keystroke.
                await Update(s => s with { MutedWords = next });
            };
            form.Children.Add(words);

            form.Children.Add(Section(Loc.T("Šetřit data", "Save data")));
            var saver = new ToggleSwitch { OnContent = Loc.T("Stáhnou se jen obrázky, které zobrazuješ. Server ale pozná, jaké zdroje a jazyky sis vybral.", "Only the pictures you see are downloaded. The server can then tell which sources and languages you picked."), OffContent = Loc.T("Stáhnou se jen obrázky, které zobrazuješ. Server ale pozná, jaké zdroje a jazyky sis vybral.", "Only the pictures you see are downloaded. The server can then tell which sources and languages you picked."), IsOn = current.DataSaver };
            saver.Toggled += async (_, _) => await Update(s => s with { DataSaver = saver.IsOn });
            form.Children.Add(saver);
        }

        var delete = new Button { Content = Loc.T("Smazat stažené novinky", "Delete downloaded news"), Margin = new Thickness(0, 12, 0, 0) };
        delete.Click += async (_, _) =>
        {
            // Errors from deleting are ignored; the pane is emptied and lastRefresh reset anyway,
            // so the next Open downloads again. The settings are kept.
            try { await ZenlerioFfiMethods.NewsClear(directory); } catch (ZenlerioException) { }
            feed = null;
            lastRefresh = DateTime.MinValue;
            RenderList();
        };
        form.Children.Add(delete);

        var scroll = new ScrollViewer { VerticalScrollBarVisibility = ScrollBarVisibility.Auto, Content = form };
        Grid.SetRow(scroll, 1);
        settingsPage.Children.Add(scroll);
    }

    private static TextBlock Section(string title)
    {
        var text = Text(title, 15, B("ZenlerioInkBrush"), FontWeights.SemiBold);
        text.Margin = new Thickness(0, 10, 0, 0);
        return text;
    }

    private async Task Update(Func<NewsSettings, NewsSettings> change)
    {
        if (settings is null) return;
        // The change is applied in memory before saving, so the new settings are used even if
        // saving throws a ZenlerioException.
        settings = change(settings);
        try { await ZenlerioFfiMethods.NewsSaveSettings(directory, settings); } catch (ZenlerioException) { }
        // A changed filter can change the list, so paging starts over at the first page.
        shown = PageSize;
        await Reload();
    }

    private static NewsSettings ToggleSource(NewsSettings current, string id, bool enabled)
    {
        // Turning a source on removes its id; turning it off adds it, and Distinct keeps the id
        // from being listed twice.
        IEnumerable<string> next = enabled
            ? current.DisabledSources.Where(s => s != id)
            : current.DisabledSources.Append(id).Distinct();
        return current with { DisabledSources = next.ToArray() };
    }

    private static NewsSettings ToggleLanguage(NewsSettings current, string language, List<string> all)
    {
        // Example with all = [cs, de, en] and nothing stored: active is all three, and toggling en
        // stores [cs, de]. Toggling en back gives [cs, de, en]; that matches the count of all, so
        // an empty list is stored again, meaning every language.
        var active = current.Languages.Length == 0 ? all : current.Languages.ToList();
        var next = active.Contains(language) ? active.Where(l => l != language).ToList() : active.Append(language).ToList();
        if (next.Count == 0) return current; // never switch every language off
        return current with { Languages = next.Count == all.Count ? [] : next.ToArray() };
    }

    private static string LanguageName(string code)
    {
        try
        {
            // The native name is cut at " (" and its first letter is upper-cased, so a name like
            // "English (United States)" becomes "English".
            var name = System.Globalization.CultureInfo.GetCultureInfo(code).NativeName;
            var cut = name.IndexOf(" (", StringComparison.Ordinal);
            name = cut > 0 ? name[..cut] : name;
            return char.ToUpperInvariant(name[0]) + name[1..];
        }
        catch (System.Globalization.CultureNotFoundException) { return code; }
    }

    private static string RegionName(string code)
    {
        // An unknown region code is shown as it is instead of a display name.
        try { return new System.Globalization.RegionInfo(code).DisplayName; }
        catch (ArgumentException) { return code; }
    }
}
