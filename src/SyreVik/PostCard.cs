/*
 * Draws one feed post as a card and keeps it in step with the PostRow assigned to its Row
 * property. The constructor builds the whole control tree once and fills it with placeholders.
 * Every later change, whether a new Row or a PropertyChanged from the current one, calls Render,
 * which overwrites each text, visibility and child list in place. Because a list may reuse one
 * card for many rows, each render step resets what it touches first. User actions such as
 * reacting, opening comments, editing or deleting are not handled here; they are passed to
 * row.Owner together with row.Item.
 */
using Microsoft.UI;
using Microsoft.UI.Text;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using System.ComponentModel;
using System.Text.RegularExpressions;
using Doc = Microsoft.UI.Xaml.Documents;
using Zenlerio = uniffi.zenlerio_ffi;

namespace SyreVik;

// One feed post as a card: avatar + name + metadata, body, media, and a reaction rail.
public sealed class PostCard : UserControl
{
    /// <summary>
    /// Registered with OnRowChanged as its change callback, so setting Row in code or through a
    /// binding both rewire the event subscription and repaint the card.
    /// </summary>
    public static readonly DependencyProperty RowProperty =
        DependencyProperty.Register(nameof(Row), typeof(PostRow), typeof(PostCard),
            new PropertyMetadata(null, OnRowChanged));

    public PostRow? Row
    {
        get => (PostRow?)GetValue(RowProperty);
        set => SetValue(RowProperty, value);
    }

    // Plain-text autolink.
    private static readonly Regex Link = new Regex(@"https?://[^\s<>]+", RegexOptions.Compiled);

    /// <summary>
    /// Fixed order of the quick row shown by ShowReactions; each entry is sent to Owner.React
    /// unchanged as the reaction key.
    /// </summary>
    private static readonly string[] QuickReactions = { "❤\uFE0F", "👍", "😂", "😮", "😢", "🔥" };

    private readonly PersonPicture avatar = new()
    {
        Width = 40, Height = 40, VerticalAlignment = VerticalAlignment.Top
    };
    private readonly TextBlock name = new()
    {
        FontSize = 15, FontWeight = FontWeights.SemiBold, TextTrimming = TextTrimming.CharacterEllipsis
    };
    private readonly TextBlock subtitle = new() { FontSize = 12, TextTrimming = TextTrimming.CharacterEllipsis };
    private readonly Button more = new();
    private readonly StackPanel content = new() { Spacing = 8 };
    private readonly TextBlock body = new()
    {
        TextWrapping = TextWrapping.Wrap, IsTextSelectionEnabled = true, FontSize = 15
    };
    private readonly StackPanel media = new() { Spacing = 6 };
    private readonly TextBlock edited = new() { FontSize = 11 };
    private readonly StackPanel reactions = new() { Orientation = Orientation.Horizontal, Spacing = 6 };
    private readonly Button react = new();
    private readonly Button comments = new();
    private readonly TextBlock commentCount = new() { FontSize = 13, VerticalAlignment = VerticalAlignment.Center };
    private readonly TextBlock lastComment = new()
    {
        FontSize = 12, TextWrapping = TextWrapping.Wrap, MaxLines = 2, TextTrimming = TextTrimming.CharacterEllipsis
    };

    public PostCard()
    {
        // These brushes are looked up once per card in the application resources, so the keys must
        // be defined there before any card is created.
        var ink = (Brush)Application.Current.Resources["ZenlerioInkBrush"];
        var muted = (Brush)Application.Current.Resources["ZenlerioInkMutedBrush"];
        name.Foreground = ink;
        body.Foreground = ink;
        subtitle.Foreground = muted;
        edited.Foreground = muted;
        commentCount.Foreground = muted;
        lastComment.Foreground = muted;
        more.Content = new FontIcon { Glyph = "\uE712", FontSize = 15, Foreground = muted };
        more.Background = new SolidColorBrush(Colors.Transparent);
        more.BorderThickness = new Thickness(0);
        more.Padding = new Thickness(8);
        more.VerticalAlignment = VerticalAlignment.Top;
        // The menu is built only when clicked, so its items follow the row's permissions at that
        // moment.
        more.Click += (_, _) => ShowMenu();

        var who = new StackPanel { VerticalAlignment = VerticalAlignment.Center };
        who.Children.Add(name);
        who.Children.Add(subtitle);
        var header = new Grid { ColumnSpacing = 12, Background = new SolidColorBrush(Colors.Transparent) };
        header.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        header.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
        header.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        header.Children.Add(avatar);
        Grid.SetColumn(who, 1);
        header.Children.Add(who);
        Grid.SetColumn(more, 2);
        header.Children.Add(more);
        // Avatar and name both open the author.
        avatar.Tapped += (_, _) => OpenAuthor();
        // The handler sits on the whole name panel, so tapping the subtitle also opens the author.
        who.Tapped += (_, _) => OpenAuthor();

        react.Content = new FontIcon
        {
            Glyph = "\uE899", FontSize = 14, Foreground = (Brush)Application.Current.Resources["ZenlerioInkMutedBrush"],
        };
        // A quiet pill, not the system accent button.
        react.Background = new SolidColorBrush(Colors.Transparent);
        react.BorderThickness = new Thickness(1);
        react.BorderBrush = (Brush)Application.Current.Resources["ZenlerioCardEdgeBrush"];
        react.CornerRadius = new CornerRadius(12);
        react.Padding = new Thickness(8, 3, 8, 3);
        react.Click += (_, _) => ShowReactions();
        ToolTipService.SetToolTip(react, Loc.T("Reagovat", "React"));

        // The comments button and its count sit together at the right edge.
        var count = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 8 };
        count.Children.Add(new FontIcon
        {
            Glyph = "\uE8BD", FontSize = 15, Foreground = (Brush)Application.Current.Resources["ZenlerioInkMutedBrush"],
            VerticalAlignment = VerticalAlignment.Center,
        });
        count.Children.Add(commentCount);
        comments.Content = count;
        comments.Background = new SolidColorBrush(Colors.Transparent);
        comments.BorderThickness = new Thickness(0);
        comments.Padding = new Thickness(8, 4, 8, 4);
        comments.HorizontalAlignment = HorizontalAlignment.Right;
        // Row is read when the click happens, not when the handler is attached, so a recycled card
        // opens the comments of its current post.
        comments.Click += (_, _) => Row?.Owner.OpenComments(Row.Item);

        var foot = new Grid { ColumnSpacing = 8 };
        foot.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
        foot.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        var rail = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 6 };
        rail.Children.Add(reactions);
        rail.Children.Add(react);
        foot.Children.Add(rail);
        Grid.SetColumn(comments, 1);
        foot.Children.Add(comments);

        var stack = new StackPanel { Spacing = 10 };
        stack.Children.Add(header);
        // Media comes before body so that a caption rendered by Show appears under its picture or
        // clip.
        stack.Children.Add(media);
        stack.Children.Add(body);
        stack.Children.Add(edited);
        stack.Children.Add(foot);
        stack.Children.Add(lastComment);

        Content = new Border
        {
            Child = stack,
            Padding = new Thickness(18, 16, 14, 12),
            CornerRadius = new CornerRadius(16),
            BorderThickness = new Thickness(1),
            BorderBrush = (Brush)Application.Current.Resources["ZenlerioCardEdgeBrush"],
            Background = (Brush)Application.Current.Resources["ZenlerioSurfaceBrush"],
            Margin = new Thickness(0, 6, 0, 6),
        };

        MaxWidth = 660;
        HorizontalAlignment = HorizontalAlignment.Stretch;
    }

    private static void OnRowChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
        var card = (PostCard)sender;
        // Unhooking the previous row stops it from keeping this card alive and from repainting it
        // after the card has been given a different post.
        if (e.OldValue is PostRow old) old.PropertyChanged -= card.OnUpdated;
        if (e.NewValue is PostRow row) row.PropertyChanged += card.OnUpdated;
        card.Render();
    }

    private void OnUpdated(object? sender, PropertyChangedEventArgs e) => Render();

    private void Render()
    {
        // With no row nothing is cleared, so the card keeps showing whatever it last rendered.
        if (Row is not { } row) return;
        var item = row.Item;
        var ev = item.Event;

        name.Text = ev.SenderName ?? ev.SenderId;
        avatar.DisplayName = name.Text;
        // Cleared before the async load so that a reused card shows initials from DisplayName, not
        // the previous author's picture, while the new one loads.
        avatar.ProfilePicture = null;
        // The task is discarded on purpose; LoadAvatar checks Row itself before it applies the
        // result.
        if (ev.SenderAvatar is { } mxc && row.Owner.Client is { } client) _ = LoadAvatar(row, client, mxc);

        subtitle.Text = $"{item.RoomName} · {Format.ListTime(ev.TimestampMs)}";
        edited.Text = ev.IsEdited ? Loc.T("upraveno", "edited") : "";
        edited.Visibility = ev.IsEdited ? Visibility.Visible : Visibility.Collapsed;

        RenderContent(row, ev);
        RenderReactions(row, ev);
        var count = item.CommentCount;
        // Zero shows an invitation instead of a number. The first argument holds the Czech plural
        // forms (1, 2 to 4, 5 and more) and the second the English ones; for example, a count of 3
        // selects "3 komentáře" and "3 comments".
        commentCount.Text = count == 0
            ? Loc.T("Komentovat", "Comment")
            : Loc.T(count == 1 ? "1 komentář" : count < 5 ? $"{count} komentáře" : $"{count} komentářů",
                count == 1 ? "1 comment" : $"{count} comments");
        if (item.LatestComment is { } last)
        {
            var line = Format.Describe(last.Content);
            // A comment whose content Describe turns into null or an empty string hides the
            // preview line instead of showing only a name and a colon.
            if (line is { Length: > 0 })
            {
                lastComment.Text = $"{last.SenderName ?? last.SenderId}: {line}";
                lastComment.Visibility = Visibility.Visible;
            }
            else lastComment.Visibility = Visibility.Collapsed;
        }
        else lastComment.Visibility = Visibility.Collapsed;
    }

    // The Row check stops a slow fetch from painting onto a card the list has since
    // recycled for someone else.
    private async Task LoadAvatar(PostRow row, Zenlerio.ZenlerioClient client, string source)
    {
        var image = await Avatars.Load(client, source);
        // If Load returns null, the card keeps the initials placeholder.
        if (image != null && Row == row) avatar.ProfilePicture = image;
    }

    private void RenderContent(PostRow row, Zenlerio.TimelineEvent ev)
    {
        // Reset first, because the previous post on this card may have had media or a hidden body.
        media.Children.Clear();
        media.Visibility = Visibility.Collapsed;
        body.Visibility = Visibility.Visible;
        var client = row.Owner.Client;

        switch (ev.Content)
        {
            case Zenlerio.TimelineContent.Text t: FillText(t.Body); break;
            case Zenlerio.TimelineContent.Notice n: FillText(n.Body); break;
            case Zenlerio.TimelineContent.Emote e: FillText(e.Body); break;
            // Image and video need both a client and the owner's XamlRoot; if either is missing,
            // the case does not match and the post drops to the default branch, showing the
            // unsupported-type text.
            case Zenlerio.TimelineContent.Image i when client != null && row.Owner.XamlRoot is { } img:
                Show(MediaViews.Picture(client, img, i.Source, i.Original, i.Width, i.Height, i.Name, 520), i.Caption);
                break;
            case Zenlerio.TimelineContent.Video v when client != null && row.Owner.XamlRoot is { } root:
                Show(MediaViews.Clip(client, root, v.Thumbnail, v.Source, v.Width, v.Height, v.DurationMs, v.Name), v.Caption);
                break;
            case Zenlerio.TimelineContent.Redacted:
                FillText(Loc.T("Příspěvek byl smazán.", "This post was deleted."));
                break;
            case Zenlerio.TimelineContent.UnableToDecrypt:
                FillText(Loc.T("Tenhle příspěvek se zatím nepodařilo rozšifrovat.", "This post could not be decrypted yet."));
                break;
            default:
                FillText(Loc.T("Nepodporovaný typ příspěvku.", "Unsupported post type."));
                break;
        }
    }

    private void Show(FrameworkElement picture, string caption)
    {
        media.Children.Add(picture);
        media.Visibility = Visibility.Visible;
        // With a blank caption the body is hidden, so only the media shows; otherwise FillText
        // replaces the body with the caption.
        if (string.IsNullOrWhiteSpace(caption)) body.Visibility = Visibility.Collapsed;
        else FillText(caption);
    }

    // Every detected URL in the body becomes a link inline; the rest stays plain text.
    private void FillText(string text)
    {
        // Inlines are rebuilt from scratch on every call, so plain text from an earlier render
        // never survives.
        body.Inlines.Clear();
        var last = 0;
        foreach (Match m in Link.Matches(text))
        {
            if (m.Index > last) body.Inlines.Add(new Doc.Run { Text = text[last..m.Index] });
            var url = m.Value.TrimEnd('.', ',', ')', '!', '?', ';', ':');
            if (Uri.TryCreate(url, UriKind.Absolute, out _)) body.Inlines.Add(Links.Create(url));
            else body.Inlines.Add(new Doc.Run { Text = url });
            // Advancing by the trimmed length, not the match length, leaves the trimmed ")." for
            // the next plain run, so no characters are lost; the next match always starts after
            // this one ends.
            last = m.Index + url.Length;
        }
        if (last < text.Length) body.Inlines.Add(new Doc.Run { Text = text[last..] });
        // Empty text adds no inlines and collapses the body, which hides the gap that StackPanel
        // spacing would leave.
        body.Visibility = text.Length > 0 ? Visibility.Visible : Visibility.Collapsed;
    }

    private void RenderReactions(PostRow row, Zenlerio.TimelineEvent ev)
    {
        // One pill per reaction, rebuilt in full on every render; a count of 1 shows only the key,
        // while 3 shows the key followed by "3".
        reactions.Children.Clear();
        foreach (var reaction in ev.Reactions)
        {
            var mine = reaction.ReactedByMe;
            var pill = new Button
            {
                Content = reaction.Count > 1 ? $"{reaction.Key} {reaction.Count}" : reaction.Key,
                Background = mine
                    ? new SolidColorBrush(Windows.UI.Color.FromArgb(56, 139, 92, 246))
                    : new SolidColorBrush(Colors.Transparent),
                BorderBrush = mine
                    ? (Brush)Application.Current.Resources["ZenlerioAccentBrush"]
                    : (Brush)Application.Current.Resources["ZenlerioCardEdgeBrush"],
                BorderThickness = new Thickness(1),
                CornerRadius = new CornerRadius(12),
                Padding = new Thickness(9, 3, 9, 3),
                FontSize = 13,
            };
            var key = reaction.Key;
            pill.Click += (_, _) => row.Owner.React(row.Item, key);
            reactions.Children.Add(pill);
        }
    }

    private void ShowReactions()
    {
        if (Row is not { } row) return;
        // A new flyout on each open, so the quick row is always shown first even if the picker was
        // opened last time.
        var flyout = new Flyout();
        var pad = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 2 };
        foreach (var key in QuickReactions)
        {
            var b = new Button
            {
                Content = key, FontSize = 20, Background = new SolidColorBrush(Colors.Transparent),
                BorderThickness = new Thickness(0), Padding = new Thickness(6, 4, 6, 4),
            };
            // The flyout is hidden before Owner.React is called.
            b.Click += (_, _) => { flyout.Hide(); row.Owner.React(row.Item, key); };
            pad.Children.Add(b);
        }
        // The full picker behind the quick row.
        var more = new Button
        {
            Content = new FontIcon { Glyph = "\uE710", FontSize = 14 },
            Background = new SolidColorBrush(Colors.Transparent),
            BorderThickness = new Thickness(0), Padding = new Thickness(8),
        };
        more.Click += (_, _) =>
        {
            var picker = new EmojiPicker();
            picker.Picked += emoji => { flyout.Hide(); row.Owner.React(row.Item, emoji); };
            // Swaps the content of the already open flyout, so the picker takes the place of the
            // quick row at the same anchor.
            flyout.Content = picker;
        };
        pad.Children.Add(more);
        flyout.Content = pad;
        flyout.ShowAt(react);
    }

    private void OpenAuthor()
    {
        if (Row is { } row) row.Owner.OpenAuthor(row.Item);
    }

    private void ShowMenu()
    {
        if (Row is not { } row) return;
        var ev = row.Item.Event;
        var menu = new MenuFlyout();
        // Editing is offered only for plain text posts, and the current body is passed along as
        // the starting text.
        if (ev.CanEdit && ev.Content is Zenlerio.TimelineContent.Text)
            Item("\uE70F", Loc.T("Upravit", "Edit"), () => row.Owner.Edit(row.Item, ((Zenlerio.TimelineContent.Text)ev.Content).Body));
        // Sharing needs an event id, so a post without one gets no share item.
        if (ev.EventId != null)
            Item("\uE72D", Loc.T("Sdílet", "Share"), () => row.Owner.Share(row.Item));
        if (ev.CanRedact)
            Item("\uE74D", Loc.T("Smazat příspěvek", "Delete post"), () => row.Owner.Delete(row.Item));
        // No allowed action means no menu, instead of an empty flyout.
        if (menu.Items.Count == 0) return;
        // Here more is the header button field, since this method declares no local of that name.
        menu.ShowAt(more);

        // Local helper that adds one icon item to the menu being built; its click runs the given
        // action without hiding or rebuilding anything else.
        void Item(string glyph, string text, Action action)
        {
            var item = new MenuFlyoutItem { Text = text, Icon = new FontIcon { Glyph = glyph } };
            item.Click += (_, _) => action();
            menu.Items.Add(item);
        }
    }
}
