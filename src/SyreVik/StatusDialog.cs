/*
 * Shows a dialog for setting or clearing the user's own status, with an expiry. The text box
 * starts from presence.OwnStatus, template buttons overwrite its text, and a combo box picks the
 * duration. The primary button sends the trimmed text and expiry through client.SetStatus and
 * stores the returned status in presence. The secondary button, offered only when a status exists,
 * calls ClearStatus and sets presence to null.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using uniffi.zenlerio_ffi;
using Windows.UI;

namespace SyreVik;

/// Vlastní stav — co právě děláš; uvidí ho lidé, se kterými si píšeš.
/// Platí zvolenou dobu, nebo do zrušení.
internal static class StatusDialog
{
    public static async Task Show(XamlRoot root, ZenlerioClient client, PresenceTracker presence)
    {
        var current = presence.OwnStatus;
        var text = new TextBox
        {
            Text = current?.Text ?? "",
            PlaceholderText = Loc.T("Co je nového?", "What is new?"),
            MaxLength = 60,
        };
        var length = new ComboBox { MinWidth = 200 };
        foreach (var item in new[]
        {
            Loc.T("1 hodinu", "1 hour"),
            Loc.T("4 hodiny", "4 hours"),
            Loc.T("Dnes", "Today"),
            Loc.T("24 hodin", "24 hours"),
            Loc.T("Do zrušení", "Until cleared"),
        })
            length.Items.Add(item);
        // Index 4, until cleared, is the default. The item order must match the switch in the
        // primary handler, which maps each index to an expiry.
        length.SelectedIndex = 4;
        var error = new TextBlock
        {
            TextWrapping = TextWrapping.Wrap,
            FontSize = 12,
            Foreground = new SolidColorBrush(Color.FromArgb(255, 239, 68, 68)),
            Visibility = Visibility.Collapsed,
        };

        // Šablony — ťuknutí je vloží do pole, pak se dá upravit.
        var templates = new Grid { ColumnSpacing = 6, RowSpacing = 6 };
        templates.ColumnDefinitions.Add(new ColumnDefinition());
        templates.ColumnDefinitions.Add(new ColumnDefinition());
        var patterns = new[]
        {
            Loc.T("🍺 Jdu ven", "🍺 Going out"),
            Loc.T("💻 V práci", "💻 At work"),
            Loc.T("😴 Spím", "😴 Sleeping"),
            Loc.T("🎮 Hraju", "🎮 Gaming"),
            Loc.T("📵 Nerušit", "📵 Do not disturb"),
            Loc.T("🏖 Na dovolené", "🏖 On holiday"),
        };
        // Lays the templates out two per row, adding a row at each even index. For example, i=3
        // lands in column 1, row 1, so six templates make three rows.
        for (int i = 0; i < patterns.Length; i++)
        {
            var label = patterns[i];
            var button = new Button
            {
                Content = label,
                HorizontalAlignment = HorizontalAlignment.Stretch,
                CornerRadius = new CornerRadius(14),
                FontSize = 12,
            };
            button.Click += (_, _) => text.Text = label;
            Grid.SetColumn(button, i % 2);
            Grid.SetRow(button, i / 2);
            if (i % 2 == 0)
                templates.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            templates.Children.Add(button);
        }

        var panel = new StackPanel { Spacing = 10, Width = 380 };
        panel.Children.Add(SecurityDialogs.Note(Loc.T("Uvidí ho lidé, se kterými si píšeš.", "People you chat with will see it.")));
        panel.Children.Add(text);
        panel.Children.Add(templates);
        panel.Children.Add(SecurityDialogs.Heading(Loc.T("Platí", "Lasts")));
        panel.Children.Add(length);
        panel.Children.Add(error);

        var dialog = Dialogs.Create(root,
            Loc.T("Tvůj stav", "Your status"),
            panel,
            Loc.T("Nastavit stav", "Set status"),
            null);
        // The primary button is enabled only while the trimmed text is non-empty; this is checked
        // once for the prefilled text and again on every change.
        dialog.IsPrimaryButtonEnabled = text.Text.Trim().Length > 0;
        text.TextChanged += (_, _) =>
            dialog.IsPrimaryButtonEnabled = text.Text.Trim().Length > 0;
        if (current != null)
            dialog.SecondaryButtonText = Loc.T("Smazat stav", "Clear status");

        dialog.PrimaryButtonClick += async (_, args) =>
        {
            var deferral = args.GetDeferral();
            // Cancelling first keeps the dialog open so that a failure can be shown; only a
            // successful SetStatus closes it, through Hide.
            args.Cancel = true;
            var now = DateTimeOffset.Now;
            // Index 2 means the next local midnight: at 15:30 it gives 00:00 of the following day
            // with the current offset. Unix milliseconds are cast to ulong, and until cleared
            // sends null.
            ulong? expiresMs = length.SelectedIndex switch
            {
                0 => (ulong)now.AddHours(1).ToUnixTimeMilliseconds(),
                1 => (ulong)now.AddHours(4).ToUnixTimeMilliseconds(),
                2 => (ulong)new DateTimeOffset(now.Date.AddDays(1), now.Offset).ToUnixTimeMilliseconds(),
                3 => (ulong)now.AddHours(24).ToUnixTimeMilliseconds(),
                _ => null, // 4 = do zrušení
            };
            try
            {
                var status = await client.SetStatus(text.Text.Trim(), expiresMs);
                presence.SetStatus(status);
                dialog.Hide();
            }
            catch (ZenlerioException failure)
            {
                // InvalidName gets a message that matches the 60-character MaxLength; other
                // failures use the shared text from AppModel.ErrorText.
                error.Text = failure is ZenlerioException.InvalidName
                    ? Loc.T("Stav nesmí být prázdný ani delší než 60 znaků.", "The status cannot be empty or longer than 60 characters.")
                    : AppModel.ErrorText(failure);
                error.Visibility = Visibility.Visible;
            }
            deferral.Complete();
        };
        dialog.SecondaryButtonClick += async (_, args) =>
        {
            var deferral = args.GetDeferral();
            // The args are not cancelled here, so the dialog closes after the clear attempt. A
            // failed ClearStatus is ignored, and presence keeps the old status.
            try
            {
                await client.ClearStatus();
                presence.SetStatus(null);
            }
            catch (ZenlerioException) { }
            deferral.Complete();
        };
        await Dialogs.ShowQueued(dialog);
    }
}
