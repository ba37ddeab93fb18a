using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using uniffi.zenlerio_ffi;

namespace SyreVik;

/// <summary>
/// Dialogs that find people on the server: a new direct chat, a new group, and inviting people
/// into an existing chat.
/// </summary>
internal static class PeopleDialogs
{
    /// <summary>Opens (or reuses) the direct chat with one person; returns its room id.</summary>
    public static async Task<string?> NewChat(XamlRoot root, ZenlerioClient client)
    {
        var picker = new Picker(client, many: false, existing: []);
        var dialog = Dialogs.Create(root, Loc.T("Nový chat", "New chat"), picker.Content, Loc.T("Napsat", "Write"));
        string? roomId = null;
        Run(dialog, picker, async () => roomId = await client.OpenDirectChat(picker.Chosen[0].UserId));
        await dialog.ShowQueued();
        return roomId;
    }

    /// <summary>Creates a group with a name and the chosen people; returns its room id.</summary>
    public static async Task<string?> NewGroup(XamlRoot root, ZenlerioClient client)
    {
        var picker = new Picker(client, many: true, existing: []);
        var name = new TextBox { PlaceholderText = Loc.T("Název skupiny", "Group name") };
        picker.Content.Children.Insert(0, name);
        var dialog = Dialogs.Create(root, Loc.T("Nová skupina", "New group"), picker.Content, Loc.T("Vytvořit", "Create"));
        string? roomId = null;
        picker.Valid = () => name.Text.Trim().Length > 0 && picker.Chosen.Count > 0;
        name.TextChanged += (_, _) => picker.Refresh();
        Run(dialog, picker, async () =>
            roomId = await client.CreateGroup(name.Text.Trim(), picker.Chosen.Select(c => c.UserId).ToArray()));
        await dialog.ShowQueued();
        return roomId;
    }

    /// <summary>Invites the chosen people who are not in the chat yet; true when anyone was invited.</summary>
    public static async Task<bool> Invite(XamlRoot root, ZenlerioClient client, string roomId, HashSet<string> existing)
    {
        var picker = new Picker(client, many: true, existing);
        var dialog = Dialogs.Create(root, Loc.T("Pozvat lidi", "Invite people"), picker.Content, Loc.T("Pozvat", "Invite"));
        bool invited = false;
        Run(dialog, picker, async () =>
        {
            await client.InvitePeople(roomId, picker.Chosen.Select(c => c.UserId).ToArray());
            invited = true;
        });
        await dialog.ShowQueued();
        return invited;
    }

    /// <summary>
    /// The primary button runs the action and closes the dialog when it succeeds; an error stays
    /// in the dialog so the user can change the choice.
    /// </summary>
    static void Run(ContentDialog dialog, Picker picker, Func<Task> action)
    {
        picker.Changed = () => dialog.IsPrimaryButtonEnabled = picker.Valid();
        picker.Refresh();
        dialog.PrimaryButtonClick += async (_, args) =>
        {
            var deferral = args.GetDeferral();
            dialog.IsPrimaryButtonEnabled = false;
            try
            {
                await action();
            }
            catch (ZenlerioException error)
            {
                args.Cancel = true;
                picker.Show(AppModel.ErrorText(error));
                dialog.IsPrimaryButtonEnabled = true;
            }
            deferral.Complete();
        };
    }

    /// <summary>A search box and the people it finds, one or several of whom can be chosen.</summary>
    sealed class Picker
    {
        readonly ZenlerioClient client;
        readonly bool many;
        readonly HashSet<string> existing;
        readonly StackPanel results = new() { Spacing = 2 };
        readonly TextBlock message = SecurityDialogs.Note("");
        readonly Dictionary<string, Contact> chosen = new();
        int search;

        public Picker(ZenlerioClient client, bool many, HashSet<string> existing)
        {
            this.client = client;
            this.many = many;
            this.existing = existing;
            Valid = () => Chosen.Count > 0;
            var box = new TextBox { PlaceholderText = Loc.T("Jméno nebo @uzivatel:server", "Name or @user:server") };
            box.TextChanged += async (_, _) => await Search(box.Text.Trim());
            Content = new StackPanel { Spacing = 8, Width = 420 };
            Content.Children.Add(box);
            Content.Children.Add(new ScrollViewer { Content = results, MaxHeight = 320 });
            Content.Children.Add(message);
            Show(Loc.T("Začni psát jméno.", "Start typing a name."));
        }

        public StackPanel Content { get; }
        public List<Contact> Chosen => [.. chosen.Values];
        public Func<bool> Valid { get; set; }
        public Action? Changed { get; set; }

        public void Refresh() => Changed?.Invoke();

        public void Show(string text)
        {
            message.Text = text;
            message.Visibility = text.Length > 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>Waits for a pause in typing, then asks the server; older answers are dropped.</summary>
        async Task Search(string term)
        {
            int mine = ++search;
            await Task.Delay(300);
            if (mine != search) return;
            if (term.Length == 0)
            {
                results.Children.Clear();
                Show(Loc.T("Začni psát jméno.", "Start typing a name."));
                return;
            }
            try
            {
                var found = await client.SearchPeople(term);
                if (mine != search) return;
                results.Children.Clear();
                foreach (var contact in found.Where(c => !existing.Contains(c.UserId)))
                    results.Children.Add(Row(contact));
                Show(results.Children.Count == 0 ? Loc.T("Nikoho jsme nenašli.", "Nobody was found.") : "");
            }
            catch (ZenlerioException error)
            {
                if (mine == search) Show(AppModel.ErrorText(error));
            }
        }

        FrameworkElement Row(Contact contact)
        {
            var label = new StackPanel();
            label.Children.Add(new TextBlock { Text = contact.DisplayName ?? contact.UserId });
            if (contact.DisplayName is not null)
                label.Children.Add(new TextBlock { Text = contact.UserId, FontSize = 12, Opacity = 0.7 });
            ToggleButton toggle = many
                ? new CheckBox { Content = label, IsChecked = chosen.ContainsKey(contact.UserId) }
                : new RadioButton { Content = label, GroupName = "person", IsChecked = chosen.ContainsKey(contact.UserId) };
            toggle.Checked += (_, _) =>
            {
                if (!many) chosen.Clear();
                chosen[contact.UserId] = contact;
                Refresh();
            };
            toggle.Unchecked += (_, _) =>
            {
                chosen.Remove(contact.UserId);
                Refresh();
            };
            return toggle;
        }
    }
}
