/*
 * Renders one timeline row as a WinUI control. The row can be a date divider, a
 * start-of-conversation marker, a state-change note or a message bubble with sender, quote,
 * content, shield warning, delivery state and reactions. Assigning Row moves the PropertyChanged
 * subscription from the old row to the new one, and every change re-runs Render. Render resets
 * visibility and then branches on the item kind. RenderMessage picks own or other styles and then
 * calls RenderQuote, RenderContent, RenderDelivery and RenderReactions in that order. Right-tap or
 * the more button builds an action flyout whose buttons call back into row.Owner.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using uniffi.zenlerio_ffi;
using System.Text.RegularExpressions;
using Windows.Foundation;

namespace SyreVik;

public sealed partial class RowView : UserControl
{
    /// <summary>
    /// Registered with OnRowChanged as the change callback, so each new value passes through the
    /// subscription swap and a full render.
    /// </summary>
    public static readonly DependencyProperty RowProperty =
        DependencyProperty.Register(nameof(Row), typeof(TimelineRow), typeof(RowView),
            new PropertyMetadata(null, OnRowChanged));

    public RowView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Matches http or https followed by any run of characters other than whitespace and angle
    /// brackets. Trailing punctuation that the match picks up is trimmed in SetBody.
    /// </summary>
    private static readonly Regex Link = new("https?://[^\\s<>]+", RegexOptions.Compiled);

    public TimelineRow? Row { get => (TimelineRow?)GetValue(RowProperty); set => SetValue(RowProperty, value); }

    private static void OnRowChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
        // The old row is unsubscribed before the new one is subscribed, so a reused view stops
        // re-rendering for the row it used to show.
        var view = (RowView)sender;
        if (e.OldValue is TimelineRow old) old.PropertyChanged -= view.OnRowUpdated;
        if (e.NewValue is TimelineRow row) row.PropertyChanged += view.OnRowUpdated;
        // Also runs when the new value is null, so Render collapses the note and message that were
        // left from the previous row.
        view.Render();
    }

    /// <summary>
    /// Every property change triggers a full re-render, whatever the property name.
    /// </summary>
    private void OnRowUpdated(object? sender, System.ComponentModel.PropertyChangedEventArgs e) => Render();

    /// <summary>
    /// Hover shows the more button through opacity rather than visibility, so the button keeps its
    /// layout slot.
    /// </summary>
    private void OnPointerEntered(object sender, PointerRoutedEventArgs e) => MoreButton.Opacity = 1;

    private void OnPointerExited(object sender, PointerRoutedEventArgs e) => MoreButton.Opacity = 0;

    private void OnRightTapped(object sender, RightTappedRoutedEventArgs e)
    {
        // The flyout is anchored to the bubble. Marking the event handled stops enclosing elements
        // from also reacting to the right-tap.
        ShowActions(Bubble);
        e.Handled = true;
    }

    private void OnMore(object sender, RoutedEventArgs e) => ShowActions(MoreButton);

    private void Render()
    {
        // Note and message are both collapsed first, so a row of a different kind never shows
        // leftovers. A null row returns with both still collapsed.
        Note.Visibility = Message.Visibility = Visibility.Collapsed;
        var row = Row;
        if (row == null) return;
        // Hidden rows collapse the whole Layout and skip all rendering.
        Layout.Visibility = row.Hidden ? Visibility.Collapsed : Visibility.Visible;
        if (row.Hidden) return;

        // Dividers, the start marker and state events are shown as a centred note. Any other kind
        // falls through the switch.
        switch (row.Item.Kind)
        {
            case TimelineItemKind.DateDivider d:
                ShowNote(Format.Day(d.TimestampMs));
                return;

            case TimelineItemKind.TimelineStart:
                ShowNote(Loc.T("Začátek konverzace", "Start of conversation"));
                return;

            case TimelineItemKind.Event item when item.EventValue?.Content is TimelineContent.State st:
                ShowNote(StateText(st.Change));
                return;
        }

        // Only non-state events reach RenderMessage. Kinds that match no case stay fully
        // collapsed.
        if (row.Item.Kind is TimelineItemKind.Event e)
            RenderMessage(row, e.EventValue!);
    }

    private void ShowNote(string text)
    {
        Note.Text = text;
        // Empty text collapses the note. This is how StateText's empty result for unhandled
        // changes hides the row.
        Note.Visibility = text.Length > 0 ? Visibility.Visible : Visibility.Collapsed;
    }

    private void RenderMessage(TimelineRow row, TimelineEvent ev)
    {
        // own decides alignment, bubble style, corner shape, more-button column, text and icon
        // styles, the delivery indicator and the quote style.
        bool own = ev.IsOwn;
        bool direct = row.Owner.IsDirect;
        var text = (Style)Resources[own ? "OwnText" : "OtherText"];
        var icon = (Style)Resources[own ? "OwnIcon" : "OtherIcon"];

        Message.Visibility = Visibility.Visible;
        Message.HorizontalAlignment = own ? HorizontalAlignment.Right : HorizontalAlignment.Left;
        Bubble.Style = (Style)Resources[own ? "OwnBubble" : "OtherBubble"];

        // Obrácené rohy směřují k hraně místnosti.
        Bubble.CornerRadius = own
            ? new CornerRadius(18, 18, 4, 18)
            : new CornerRadius(18, 18, 18, 4);

        // Tlačítko drží svůj sloupec i sbalené, jinak bublina přeskakuje při najetí.
        Grid.SetColumn(MoreButton, own ? 0 : 2);

        // Marked rows get a 2-pixel border. The brush is set every time, so toggling Marked only
        // changes the thickness.
        Bubble.BorderThickness = new Thickness(row.Marked ? 2 : 0);
        Bubble.BorderBrush = (Brush)Microsoft.UI.Xaml.Application.Current.Resources["ZenlerioGoldBrush"];

        // The avatar and name are shown only for other people's messages in rooms that are not
        // direct.
        bool showSender = !own && !direct;
        Avatar.Visibility = showSender ? Visibility.Visible : Visibility.Collapsed;
        Sender.Visibility = showSender ? Visibility.Visible : Visibility.Collapsed;
        // Sender.Text is filled even when hidden, because the avatar uses it as its display name.
        Sender.Text = ev.SenderName ?? ev.SenderId;
        Avatar.DisplayName = Sender.Text;
        // Cleared before the async load, so a view rebound to another row does not keep the
        // previous sender's picture.
        Avatar.ProfilePicture = null;
        // The load is fire-and-forget. Its result is applied only if the view still shows the same
        // row (see LoadSenderAvatar).
        if (showSender && ev.SenderAvatar is string avatarSource && row.Owner.Client is { } avatarClient)
            _ = LoadSenderAvatar(row, avatarClient, avatarSource);

        // All message text blocks share one own/other style, and both icons share the matching
        // icon style.
        foreach (var t in new[] { Body, AttachmentText, Clock, Edited, QuoteSender, QuoteText })
            t.Style = text;
        AttachmentIcon.Style = Delivery.Style = icon;

        RenderQuote(ev, own);
        RenderContent(ev);

        Edited.Text = ev.IsEdited ? Loc.T("upraveno", "edited") : "";
        Clock.Text = Format.Clock(ev.TimestampMs);

        // The shield icon appears only when the event carries a shield. Its color depends on
        // Danger, and its tooltip explains the reason.
        ShieldIcon.Visibility = ev.Shield != null ? Visibility.Visible : Visibility.Collapsed;
        if (ev.Shield is { } sh)
        {
            ShieldIcon.Foreground = new SolidColorBrush(sh.Danger
                ? Windows.UI.Color.FromArgb(255, 239, 68, 68) : Windows.UI.Color.FromArgb(255, 245, 158, 11));
            ToolTipService.SetToolTip(ShieldIcon, ShieldText(sh.Reason));
        }

        RenderDelivery(ev, own);
        RenderReactions(row, ev);
    }

    private async Task LoadSenderAvatar(TimelineRow row, ZenlerioClient client, string source)
    {
        // After the await, the view may already be bound to another row. The Row == row check
        // drops a picture that arrived late, and a null result leaves the name-based avatar.
        var avatar = await Avatars.Load(client, source);
        if (avatar != null && Row == row) Avatar.ProfilePicture = avatar;
    }

    private void RenderQuote(TimelineEvent ev, bool own)
    {
        // With no reply target the quote is collapsed and nothing else is touched.
        if (ev.InReplyTo is not { } r) { Quote.Visibility = Visibility.Collapsed; return; }
        Quote.Visibility = Visibility.Visible;
        Quote.Style = (Style)Resources[own ? "OwnQuote" : "OtherQuote"];
        // The sender falls back from name to id to an empty string.
        QuoteSender.Text = r.SenderName ?? r.SenderId ?? "";
        // The quoted content is flattened to one line by replacing line breaks with spaces. Null
        // content shows an unavailable notice instead.
        QuoteText.Text = r.Content != null ? Format.Describe(r.Content).ReplaceLineEndings(" ")
            : Loc.T("Původní zpráva není k dispozici", "The original message is unavailable");
    }

    /// Fotka, video, hlas, soubor nebo prostý text podle obsahu.
    private void RenderContent(TimelineEvent ev)
    {
        // Body, attachment, media and font style are all reset, because the same view is reused
        // for different events.
        Body.Visibility = Visibility.Visible;
        Attachment.Visibility = Visibility.Collapsed;
        Body.FontStyle = Windows.UI.Text.FontStyle.Normal;
        MediaHost.Children.Clear();
        MediaHost.Visibility = Visibility.Collapsed;

        // Every media case requires a client. Without one, an image, video, audio or file matches
        // none of the later cases and ends in the unsupported-type default.
        var client = Row?.Owner.Client;
        var text = (Style)Resources[ev.IsOwn ? "OwnText" : "OtherText"];
        var icon = (Style)Resources[ev.IsOwn ? "OwnIcon" : "OtherIcon"];

        switch (ev.Content)
        {
            // The album case must stay above the single-image case, since both match an image. It
            // applies only when the row's Album has more than one entry, and OfType drops album
            // entries that are not images.
            case TimelineContent.Image when client != null && Row is { Album: { Count: > 1 } album }:
                ShowMedia(MediaViews.Album(client, XamlRoot,
                    album.Select(e => e.Content).OfType<TimelineContent.Image>().ToList()), null);
                break;

            case TimelineContent.Image img when client != null:
                ShowMedia(MediaViews.Picture(client, XamlRoot, img.Source, img.Original,
                    img.Width, img.Height, img.Name, 320), img.Caption);
                break;

            case TimelineContent.Sticker sti when client != null:
                ShowMedia(MediaViews.Picture(client, XamlRoot, sti.Source, sti.Source,
                    sti.Width, sti.Height, sti.Body, 160), null);
                break;

            case TimelineContent.Video vid when client != null:
                ShowMedia(MediaViews.Clip(client, XamlRoot, vid.Thumbnail, vid.Source,
                    vid.Width, vid.Height, vid.DurationMs, vid.Name), vid.Caption);
                break;

            // Voice audio is matched before generic audio. Swapping the order would render voice
            // notes as documents.
            case TimelineContent.Audio { Voice: true } voice when client != null:
                ShowMedia(new VoiceView(client, voice.Source, voice.DurationMs, voice.Waveform, ev.IsOwn), null);
                break;

            case TimelineContent.Audio au when client != null:
                // Non-voice audio is shown as a document. It is named "audio.m4a" when the caption
                // is blank, and no size is passed.
                ShowMedia(MediaViews.Document(client, au.Source,
                    string.IsNullOrWhiteSpace(au.Caption) ? "audio.m4a" : au.Caption, null, text, icon), null);
                break;

            case TimelineContent.File f when client != null:
                ShowMedia(MediaViews.Document(client, f.Source, f.Name, f.Size, text, icon), null);
                break;

            case TimelineContent.Text t:
                SetBody(t.Body);
                break;

            case TimelineContent.Notice n:
                SetBody(n.Body);
                break;

            case TimelineContent.Emote em:
                // An emote is shown as "* " plus the sender name (or id), a space and the body, in
                // italics.
                SetBody("* " + (ev.SenderName ?? ev.SenderId) + " " + em.Body);
                Body.FontStyle = Windows.UI.Text.FontStyle.Italic;
                break;

            case TimelineContent.Location loc:
                ShowPlace(loc.GeoUri, Loc.T("Poloha", "Location"), loc.Description, text, icon);
                break;

            case TimelineContent.LiveLocation live:
                // A live location's title depends on IsLive, and it never passes a description.
                ShowPlace(live.GeoUri, live.IsLive ? Loc.T("Živá poloha", "Live location") : Loc.T("Sdílení polohy skončilo", "Live location ended"), null, text, icon);
                break;

            case TimelineContent.Poll p:
                // A poll is shown as an attachment label with the question as its caption.
                SetAttachment("\uE8FD", Loc.T("Anketa", "Poll"), p.Question);
                break;

            case TimelineContent.Redacted:
                SetBody(Loc.T("Zpráva byla smazána.", "This message was deleted."));
                Body.FontStyle = Windows.UI.Text.FontStyle.Italic;
                break;

            case TimelineContent.UnableToDecrypt:
                SetBody(Loc.T("Tuhle zprávu se zatím nepodařilo rozšifrovat.", "This message could not be decrypted yet."));
                Body.FontStyle = Windows.UI.Text.FontStyle.Italic;
                break;

            default:
                SetBody(Loc.T("Nepodporovaný typ zprávy.", "Unsupported message type."));
                Body.FontStyle = Windows.UI.Text.FontStyle.Italic;
                break;
        }
    }

    private void ShowPlace(string? geoUri, string title, string? description, Style text, Style icon)
    {
        // A missing or unparseable geo URI still shows the place card, without coordinates and
        // without a map action.
        var point = geoUri is null ? null : ZenlerioFfiMethods.ParseGeoUri(geoUri);
        if (point is null)
        {
            ShowMedia(MediaViews.PlaceCard(title, description, null, text, icon, null), null);
            return;
        }

        // Without a description the detail is the coordinates to five decimals, e.g. 50.0875 and
        // 14.4213 become "50.08750, 14.42130".
        var detail = string.IsNullOrWhiteSpace(description)
            ? $"{point.Latitude:0.00000}, {point.Longitude:0.00000}"
            : description!;
        // The map action opens MapDialog with the parsed point and the same title.
        ShowMedia(MediaViews.PlaceCard(title, detail, Loc.T("Zobrazit na mapě", "Show on map"), text, icon,
            async () => await MapDialog.Show(XamlRoot, title, point)), null);
    }

    private void ShowMedia(FrameworkElement media, string? caption)
    {
        // MediaHost was cleared in RenderContent, so it holds only this element.
        MediaHost.Children.Add(media);
        MediaHost.Visibility = Visibility.Visible;
        // A blank caption hides the body. Otherwise the caption becomes the body text with
        // clickable links.
        if (string.IsNullOrWhiteSpace(caption)) Body.Visibility = Visibility.Collapsed;
        else SetBody(caption);
    }

    private void SetAttachment(string glyph, string label, string? caption)
    {
        Attachment.Visibility = Visibility.Visible;
        AttachmentIcon.Glyph = glyph;
        AttachmentText.Text = label;
        // Popisek k příloze je text zprávy.
        if (string.IsNullOrWhiteSpace(caption) || caption == label) Body.Visibility = Visibility.Collapsed;
        else SetBody(caption);
    }

    /// Tělo zprávy skládá z runů a odkazy dělá klikatelné.
    private void SetBody(string text)
    {
        // Builds the text as runs in order. Text before each match becomes a plain run, the match
        // becomes a link, and whatever follows the last match becomes a final run.
        Body.Inlines.Clear();
        int cursor = 0;
        foreach (Match m in Link.Matches(text))
        {
            if (m.Index > cursor)
                Body.Inlines.Add(new Microsoft.UI.Xaml.Documents.Run { Text = text[cursor..m.Index] });

            var url = m.Value.TrimEnd('.', ',', ')', '!', '?', ';', ':');
            // A trimmed match that is not a valid absolute URI is kept as plain text rather than
            // as a link.
            if (Uri.TryCreate(url, UriKind.Absolute, out _))
                Body.Inlines.Add(Links.Create(url));
            else
                Body.Inlines.Add(new Microsoft.UI.Xaml.Documents.Run { Text = url });

            // The cursor advances by the trimmed length, not the match length. In the example, 4 +
            // 12 = 16, so the trimmed "." becomes the final run instead of being lost.
            cursor = m.Index + url.Length;
        }
        if (cursor < text.Length)
            Body.Inlines.Add(new Microsoft.UI.Xaml.Documents.Run { Text = text[cursor..] });
    }

    /// <summary>
    /// The default arm covers the unencrypted-message case and any shield value not listed.
    /// </summary>
    private static string ShieldText(MessageShield reason) => reason switch
    {
        MessageShield.AuthenticityNotGuaranteed => Loc.T("Pravost této zprávy nejde v tomto zařízení ověřit. Obvykle jde o starší zprávu obnovenou ze zálohy.", "The authenticity of this message cannot be verified on this device. It is usually an older message restored from backup."),
        MessageShield.UnknownDevice => Loc.T("Zpráva přišla ze zařízení, které aplikace nezná.", "The message came from a device the app does not know."),
        MessageShield.UnverifiedDevice => Loc.T("Zpráva přišla ze zařízení, které odesílatel neověřil.", "The message came from a device the sender has not verified."),
        MessageShield.UnverifiedSender => Loc.T("Odesílatel zatím není ověřený.", "The sender is not verified yet."),
        MessageShield.IdentityChanged => Loc.T("Odesílateli se od posledního ověření změnila šifrovací identita.", "The sender's encryption identity changed since you last verified them."),
        MessageShield.MismatchedSender => Loc.T("Zpráva se vydává za jiného odesílatele. Jejímu obsahu nevěř.", "The message claims to be from a different sender. Do not trust its content."),
        _ => Loc.T("Zpráva nebyla zašifrovaná, i když je chat šifrovaný.", "The message was not encrypted although the chat is encrypted."),
    };

    private void RenderDelivery(TimelineEvent ev, bool own)
    {
        // Only own messages show a delivery indicator.
        Delivery.Visibility = own ? Visibility.Visible : Visibility.Collapsed;
        if (!own) return;

        switch (ev.SendState)
        {
            case TimelineSendState.Sending:
                Delivery.Glyph = "\uE121";
                Delivery.Opacity = 0.6;
                ToolTipService.SetToolTip(Delivery, Loc.T("Odesílá se", "Sending"));
                break;

            case TimelineSendState.Failed:
                Delivery.Glyph = "\uE783";
                Delivery.Opacity = 1;
                ToolTipService.SetToolTip(Delivery, Loc.T("Odeslání se nepodařilo", "Failed to send"));
                break;

            default:
                // Any entry in ReadBy counts as read. Read shows the glyph twice at full opacity,
                // while sent shows it once at 0.6.
                bool read = ev.ReadBy.Length > 0;
                Delivery.Glyph = read ? "\uE73E\uE73E" : "\uE73E";
                Delivery.Opacity = read ? 1 : 0.6;
                ToolTipService.SetToolTip(Delivery, read ? Loc.T("Přečteno", "Read") : Loc.T("Odesláno", "Sent"));
                break;
        }
    }

    /// <summary>
    /// The quick reaction row shown in the action flyout. The heart carries a variation selector so
    /// that it renders as an emoji.
    /// </summary>
    private static readonly string[] QuickReactions = { "❤\uFE0F", "👍", "😂", "😮", "😢", "🔥" };

    private void RenderReactions(TimelineRow row, TimelineEvent ev)
    {
        Reactions.Children.Clear();
        // Chips are rebuilt from scratch on each render, and the panel is hidden when there are no
        // reactions.
        Reactions.Visibility = ev.Reactions.Length > 0 ? Visibility.Visible : Visibility.Collapsed;
        foreach (var r in ev.Reactions)
        {
            var chip = new Button
            {
                Content = r.Count > 1 ? $"{r.Key} {r.Count}" : r.Key,
                Style = (Style)Resources[r.ReactedByMe ? "ReactionChipMine" : "ReactionChip"],
            };
            var key = r.Key;
            // Clicking a chip sends the same key back through row.Owner.React for this event.
            chip.Click += (_, _) => row.Owner.React(ev, key);
            Reactions.Children.Add(chip);
        }
    }

    private void ShowActions(FrameworkElement target)
    {
        // Only rows that carry an Event get a menu. The flyout and all its buttons are built anew
        // on each open.
        if (Row is not { } row || row.Event is not { } ev) return;

        var flyout = new Flyout();
        var panel = new StackPanel { Spacing = 2, MinWidth = 230 };

        // Reakce jednou ranou, picker za dvěma. Tlačítko musí mít eventId, jinak
        // nemá kam reakce viset.
        var quick = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 2, HorizontalAlignment = HorizontalAlignment.Center };
        foreach (var emoji in QuickReactions)
        {
            var chip = new Button
            {
                Content = emoji,
                FontSize = 20,
                Background = null,
                BorderThickness = new Thickness(0),
                Padding = new Thickness(6, 4, 6, 4),
            };
            // Each quick reaction hides the flyout before reacting.
            chip.Click += (_, _) => { flyout.Hide(); row.Owner.React(ev, emoji); };
            quick.Children.Add(chip);
        }
        var picker = new Button
        {
            Content = new FontIcon { Glyph = "\uE710", FontSize = 14 },
            Background = null,
            BorderThickness = new Thickness(0),
            Padding = new Thickness(8),
        };
        // The picker does not open a second flyout. It replaces the open flyout's content with an
        // EmojiPicker, and a pick hides the flyout and reacts.
        picker.Click += (_, _) =>
        {
            var emojiPicker = new EmojiPicker();
            emojiPicker.Picked += emoji => { flyout.Hide(); row.Owner.React(ev, emoji); };
            flyout.Content = emojiPicker;
        };
        quick.Children.Add(picker);
        // The reaction row is built either way but added only when the event has an id.
        if (ev.EventId != null) panel.Children.Add(quick);

        // Plain gives the body for text, notice and emote, and the caption for images and videos
        // that have a non-empty one. Otherwise it gives null, which leaves out Edit and Copy.
        var text = Plain(ev.Content);

        // The retry and cancel entries appear only for a failed send.
        if (ev.SendState == TimelineSendState.Failed)
        {
            Item("\uE72C", Loc.T("Zkusit znovu", "Try again"), () => row.Owner.RetrySend(ev));
            Item("\uE711", Loc.T("Zrušit odesílání", "Cancel sending"), () => row.Owner.CancelSend(ev), danger: true);
        }

        if (ev.CanReply)
            Item("\uE97A", Loc.T("Odpovědět", "Reply"), () => row.Owner.Reply(ev));

        if (ev.CanEdit && text != null)
            Item("\uE70F", Loc.T("Upravit", "Edit"), () => row.Owner.Edit(ev, text));

        if (text != null)
            Item("\uE8C8", Loc.T("Kopírovat", "Copy"), () => row.Owner.Copy(text));

        // Přeposlat a připnout nemají cíl u zpráv, které ještě neodešly.
        if (ev.EventId != null)
        {
            Item("\uE72A", Loc.T("Přeposlat", "Forward"), () => row.Owner.Forward(ev));
            // Whether the item reads Pin or Unpin is decided when the menu opens, from
            // Owner.IsPinned.
            if (row.Owner.CanPin)
            {
                var pinned = row.Owner.IsPinned(ev.EventId!);
                Item(pinned ? "\uE77A" : "\uE718", pinned ? Loc.T("Odepnout", "Unpin") : Loc.T("Připnout", "Pin"), () => row.Owner.TogglePin(ev));
            }
            // Nahlásit jde jen cizí zprávu.
            if (!ev.IsOwn) Item("\uE7BA", Loc.T("Nahlásit", "Report"), () => row.Owner.Report(ev));
        }

        // Smazat, co odešlo, jde i bez autorství, když máš moderaci.
        if (ev.CanRedact || (row.Owner.CanModerate && ev.EventId != null))
            Item("\uE74D", Loc.T("Smazat", "Delete"), () => row.Owner.Delete(ev), danger: true);

        // Menu order follows the order of the Item calls above.
        flyout.Content = panel;
        flyout.ShowAt(target);

        // A local function so that it captures flyout and panel. Every item is appended to panel
        // and hides the flyout before running its action.
        void Item(string glyph, string label, Action action, bool danger = false)
        {
            var content = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 12 };
            content.Children.Add(new FontIcon { Glyph = glyph, FontSize = 15 });
            content.Children.Add(new TextBlock { Text = label, VerticalAlignment = VerticalAlignment.Center });

            var button = new Button
            {
                Content = content,
                HorizontalAlignment = HorizontalAlignment.Stretch,
                HorizontalContentAlignment = HorizontalAlignment.Left,
                Background = null,
                BorderThickness = new Thickness(0),
                Padding = new Thickness(12, 8, 12, 8),
            };
            // Destructive items (cancel sending, delete) get a separate foreground color.
            if (danger) button.Foreground = new SolidColorBrush(Windows.UI.Color.FromArgb(255, 239, 68, 68));
            button.Click += (_, _) => { flyout.Hide(); action(); };
            panel.Children.Add(button);
        }
    }

    /// Prostý text zprávy jen tehdy, když ho umíme poslat zpátky znova.
    internal static string? Plain(TimelineContent content) => content switch
    {
        TimelineContent.Text t => t.Body,
        TimelineContent.Notice n => n.Body,
        TimelineContent.Emote e => e.Body,
        TimelineContent.Image { Caption: { Length: > 0 } c } => c,
        TimelineContent.Video { Caption: { Length: > 0 } c } => c,
        _ => null,
    };

    /// <summary>
    /// Shows the display name when there is one and the user id otherwise.
    /// </summary>
    internal static string AccountUserName(string? name, string id) => name ?? id;

    /// <summary>
    /// Membership changes read as the name followed by a verb phrase. An unlisted membership value
    /// leaves the name with a trailing space. Unlisted change kinds give an empty string, which
    /// ShowNote turns into a hidden note. Display-name changes use the old name as the subject.
    /// </summary>
    private static string StateText(TimelineStateChange change) => change switch
    {
        TimelineStateChange.Membership m =>
            AccountUserName(m.Name, m.UserId) + " " + (m.Change switch
            {
                Membership.Joined => Loc.T("se připojil(a)", "joined"),
                Membership.Left => Loc.T("odešel(a)", "left"),
                Membership.Invited => Loc.T("byl(a) pozván(a)", "was invited"),
                Membership.InvitationAccepted => Loc.T("přijal(a) pozvánku", "accepted the invitation"),
                Membership.InvitationRejected => Loc.T("odmítl(a) pozvánku", "declined the invitation"),
                Membership.InvitationRevoked => Loc.T("měl(a) pozvánku zrušenou", "had the invitation revoked"),
                Membership.Kicked => Loc.T("byl(a) odebrán(a)", "was removed"),
                Membership.Banned => Loc.T("byl(a) zablokován(a)", "was banned"),
                Membership.Unbanned => Loc.T("byl(a) odblokován(a)", "was unbanned"),
                Membership.Knocked => Loc.T("žádá o vstup", "asked to join"),
                _ => "",
            }),
        TimelineStateChange.DisplayName d when d.New != null => Loc.T($"{AccountUserName(d.Old, d.UserId)} si změnil(a) jméno na {d.New}", $"{AccountUserName(d.Old, d.UserId)} changed their name to {d.New}"),
        TimelineStateChange.DisplayName d => Loc.T($"{AccountUserName(d.Old, d.UserId)} odstranil(a) své jméno", $"{AccountUserName(d.Old, d.UserId)} removed their name"),
        TimelineStateChange.Avatar a => Loc.T($"{AccountUserName(a.Name, a.UserId)} změnil(a) profilový obrázek", $"{AccountUserName(a.Name, a.UserId)} changed their picture"),
        TimelineStateChange.RoomName r when r.Name != null => Loc.T($"Název chatu je teď {r.Name}", $"The chat was renamed to {r.Name}"),
        TimelineStateChange.RoomName => Loc.T("Název chatu byl odstraněn", "The chat name was removed"),
        TimelineStateChange.RoomTopic t when t.Topic != null => Loc.T($"Téma chatu: {t.Topic}", $"The topic is now: {t.Topic}"),
        TimelineStateChange.RoomTopic => Loc.T("Téma chatu bylo odstraněno", "The topic was removed"),
        TimelineStateChange.RoomAvatar => Loc.T("Obrázek chatu byl změněn", "The chat picture was changed"),
        TimelineStateChange.RoomCreated => Loc.T("Chat byl vytvořen", "The chat was created"),
        TimelineStateChange.EncryptionEnabled => Loc.T("Zapnuto end-to-end šifrování", "End-to-end encryption was turned on"),
        _ => "",
    };
}
