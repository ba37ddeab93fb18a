/*
 * Shows a chat's details and settings in an overlay. Open loads the room info, picture, message
 * lifetime and permission through the client into fields, and Rebuild then clears Body and creates
 * every control again from those fields. Each edit runs through Attempt, which turns errors into a
 * notice, reloads by default and rebuilds, so the panel shows fresh data after a change. Close
 * clears the room, and the CloseRequested and Left events let the host hide the panel or drop a
 * room it has left.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using uniffi.zenlerio_ffi;

namespace SyreVik;

/// <summary>
/// Informace o chatu jako překryv přes celou plochu.
/// </summary>
public sealed partial class RoomInfoPanel : UserControl
{
	// Za jak dlouho mají zprávy mizet; null znamená vypnuto.
	static readonly ulong?[] Lifetimes = [null, 3600, 86400, 604800];

	/// <summary>
	/// Open sets client and room, Load sets info, and Close clears all three; Rebuild shows only a
	/// note while any of them is null.
	/// </summary>
	ZenlerioClient? client;
	Room? room;
	RoomInfo? info;
	Microsoft.UI.Xaml.Media.ImageSource? picture;
	/// <summary>
	/// The raw lifetime from the server, in the same units as the Lifetimes entries. It is null
	/// when the feature is off, and Rebuild maps it onto one of the four combo items.
	/// </summary>
	ulong? lifetime;
	bool canSetLifetime;
	/// <summary>
	/// The last error text. Rebuild shows it in red above the content, or as the only content when
	/// the info could not be loaded.
	/// </summary>
	string? notice;

	/// <summary>
	/// Both brushes are looked up in the application resources on each access, and the value is
	/// cast to Brush.
	/// </summary>
	static Microsoft.UI.Xaml.Media.Brush Ink => (Microsoft.UI.Xaml.Media.Brush)Application.Current.Resources["ZenlerioInkBrush"];
	static Microsoft.UI.Xaml.Media.Brush Muted => (Microsoft.UI.Xaml.Media.Brush)Application.Current.Resources["ZenlerioInkMutedBrush"];

	public RoomInfoPanel()
	{
		InitializeComponent();
		Title.Text = Loc.T("Informace o chatu", "Chat info");
	}

	internal event Action? CloseRequested;

	/// <summary>Uživatel chat opustil. Předá se místnost, kterou odebrat ze seznamu.</summary>
	internal event Action<string>? Left;

	/// <summary>
	/// Close runs first so the previous room's controls disappear while the busy indicator is
	/// visible. Load stores errors in notice instead of throwing, so Rebuild still runs and shows
	/// them.
	/// </summary>
	internal async Task Open(ZenlerioClient owner, Room target)
	{
		Close();
		client = owner;
		room = target;
		notice = null;
		Busy.Visibility = Visibility.Visible;
		await Load();
		Busy.Visibility = Visibility.Collapsed;
		Rebuild();
	}

	/// <summary>Zapomene místnost i zobrazená data.</summary>
	internal void Close()
	{
		client = null;
		room = null;
		info = null;
		Body.Children.Clear();
	}

	void OnBack(object sender, RoutedEventArgs e) => CloseRequested?.Invoke();

	/// <summary>
	/// The four calls are awaited in order. A ZenlerioException stops the remaining calls and is
	/// kept as notice, while other exception types propagate to the caller.
	/// </summary>
	async Task Load()
	{
		if (client is null || room is null) return;
		try
		{
			info = await client.RoomInfo(room.Id);
			// The picture is fetched only when the room has an avatar URL; otherwise it is null
			// and PersonPicture falls back to the display name.
			picture = info.AvatarUrl is { } url ? await Avatars.Load(client, url) : null;
			lifetime = await client.MessageLifetime(room.Id);
			canSetLifetime = await client.CanSetMessageLifetime(room.Id);
		}
		catch (ZenlerioException exception)
		{
			notice = AppModel.ErrorText(exception);
		}
	}

	/// <summary>
	/// On success the notice is cleared. A ZenlerioException or an IOException from reading a
	/// picked file becomes the notice instead. The panel is rebuilt in every case, and it is
	/// reloaded first unless reload is false, as it is for blocking.
	/// </summary>
	async Task Attempt(Func<Task> action, bool reload = true)
	{
		try
		{
			await action();
			notice = null;
		}
		catch (ZenlerioException exception)
		{
			notice = AppModel.ErrorText(exception);
		}
		catch (IOException)
		{
			notice = Loc.T("Soubor se nepodařilo přečíst.", "The file could not be read.");
		}
		if (reload) await Load();
		Rebuild();
	}

	void Rebuild()
	{
		// Clearing Body drops every control from the previous build together with its click
		// handlers.
		Body.Children.Clear();
		if (info is null || client is null || room is null)
		{
			Body.Children.Add(SecurityDialogs.Note(notice ?? Loc.T("Informace se nepodařilo načíst.", "The information could not be loaded.")));
			return;
		}

		// The handlers below capture these locals, so they keep the snapshot taken now even if
		// Close or Open later replaces the fields.
		var data = info;
		var owner = client;
		var target = room;

		if (notice is not null) Body.Children.Add(new TextBlock { Text = notice, TextWrapping = TextWrapping.Wrap, Foreground = new Microsoft.UI.Xaml.Media.SolidColorBrush(
			Windows.UI.Color.FromArgb(255, 239, 68, 68)) });

		var identity = new StackPanel { Spacing = 10, HorizontalAlignment = HorizontalAlignment.Center };
		identity.Children.Add(new PersonPicture
		{
			Width = 96,
			Height = 96,
			DisplayName = data.Name,
			ProfilePicture = picture,
			HorizontalAlignment = HorizontalAlignment.Center,
		});
		if (data.CanEditAvatar)
		{
			var button = new Button { Content = Loc.T("Změnit obrázek", "Change picture"), HorizontalAlignment = HorizontalAlignment.Center };
			// Only the first picked file is read, and cancelling the picker (no files) does
			// nothing.
			button.Click += async (_, _) =>
			{
				var files = await Files.Pick(".jpg", ".jpeg", ".png", ".webp");
				if (files.Count == 0) return;
				await Attempt(async () =>
				{
					await owner.SetRoomAvatar(data.RoomId, await File.ReadAllBytesAsync(files[0].Path));
				});
			};
			identity.Children.Add(button);
		}
		Body.Children.Add(identity);

		var name = new TextBox { Text = data.Name, IsEnabled = data.CanEditName, Header = Loc.T("Název", "Name") };
		Body.Children.Add(name);
		if (data.CanEditName)
		{
			var save = new Button { Content = Loc.T("Uložit název", "Save name") };
			save.Click += async (_, _) =>
			{
				// The trimmed name must be non-empty and differ from the current name. Otherwise
				// the click does nothing, with no reload.
				if (name.Text.Trim().Length > 0 && name.Text.Trim() != data.Name)
					await Attempt(() => owner.SetRoomName(data.RoomId, name.Text.Trim()));
			};
			Body.Children.Add(save);
		}

		var topic = new TextBox { Text = data.Topic ?? "", IsEnabled = data.CanEditTopic, Header = Loc.T("Téma", "Topic"), AcceptsReturn = true, TextWrapping = TextWrapping.Wrap, MinHeight = 64 };
		// The topic box is always created, but it is shown only when it can be edited or already
		// has text. Saving sends the trimmed text, which may be empty.
		if (data.CanEditTopic || !string.IsNullOrEmpty(data.Topic)) Body.Children.Add(topic);
		if (data.CanEditTopic)
		{
			var save = new Button { Content = Loc.T("Uložit téma", "Save topic") };
			save.Click += async (_, _) => await Attempt(() => owner.SetRoomTopic(data.RoomId, topic.Text.Trim()));
			Body.Children.Add(save);
		}

		if (data.IsEncrypted)
			Body.Children.Add(new TextBlock { Text = Loc.T("Chat je šifrovaný end-to-end.", "This chat is end-to-end encrypted."), Foreground = Muted, FontSize = 12 });

		Section(Loc.T("Nastavení chatu", "Chat settings"));
		// Both switches start from the Room object passed to Open rather than from the loaded
		// info.
		Toggle(Loc.T("Ztlumit oznámení", "Mute notifications"), target.IsMuted, on => owner.SetMuted(data.RoomId, on));
		Toggle(Loc.T("Oblíbený", "Favourite"), target.IsFavourite, on => owner.SetFavourite(data.RoomId, on));
		if (canSetLifetime)
		{
			var combo = new ComboBox { MinWidth = 200 };
			combo.Items.Add(Loc.T("Vypnuto", "Off"));
			combo.Items.Add(Loc.T("Po 1 hodině", "After 1 hour"));
			combo.Items.Add(Loc.T("Po 1 dni", "After 1 day"));
			combo.Items.Add(Loc.T("Po 7 dnech", "After 7 days"));
			// Each lifetime picks the smallest bucket that holds it. For example, 7200 is not at
			// most 3600 but is at most 86400, so it selects index 2, "After 1 day". Anything above
			// 86400 selects index 3.
			var selected = lifetime switch { null => 0, <= 3600 => 1, <= 86400 => 2, _ => 3 };
			combo.SelectedIndex = selected;
			// The handler is attached after SelectedIndex is set, so the initial selection sends
			// nothing. The index reads Lifetimes, where index 0 sends null to switch the feature
			// off.
			combo.SelectionChanged += async (_, _) =>
			{
				if (combo.SelectedIndex >= 0 && combo.SelectedIndex != selected)
					await Attempt(() => owner.SetMessageLifetime(data.RoomId, Lifetimes[combo.SelectedIndex]));
			};
			Body.Children.Add(Row(Loc.T("Mizející zprávy", "Disappearing messages"), Loc.T("Server zprávy po uplynutí doby smaže. Platí pro všechny v konverzaci.", "The server deletes messages after this time. Applies to everyone in the conversation."), combo));
		}

		Section(Loc.T($"Lidé ({data.Members.Length})", $"People ({data.Members.Length})"));
		if (data.CanInvite)
		{
			var invite = new Button { Content = Loc.T("Pozvat lidi", "Invite people") };
			invite.Click += async (_, _) =>
			{
				var existing = data.Members.Select(m => m.UserId).ToHashSet();
				var invited = await PeopleDialogs.Invite(XamlRoot, owner, data.RoomId, existing);
				// The no-op action is used only for Attempt's side effects: it clears the notice,
				// reloads so the invited people appear, and rebuilds.
				if (invited) await Attempt(() => Task.CompletedTask);
			};
			Body.Children.Add(invite);
		}
		foreach (var member in data.Members) Body.Children.Add(MemberRow(owner, data, member));

		Section(Loc.T("Další", "More"));
		// Blocking is offered only in a direct chat whose other user id is known.
		if (data.IsDirect && data.DirectUserId is { } other)
		{
			var block = new Button { Content = Loc.T("Blokovat uživatele", "Block user") };
			block.Click += async (_, _) => await BlockUser(owner, other, data.Name);
			Body.Children.Add(block);
		}
		var leave = new Button { Content = Loc.T("Opustit chat", "Leave chat"), Foreground = new Microsoft.UI.Xaml.Media.SolidColorBrush(
			Windows.UI.Color.FromArgb(255, 239, 68, 68)) };
		leave.Click += async (_, _) => await Leave(owner, data);
		Body.Children.Add(leave);
	}

	/// <summary>
	/// Builds a three-column row of avatar, name lines and an optional remove button. The row is
	/// returned at once, and Fill sets the picture when it arrives.
	/// </summary>
	FrameworkElement MemberRow(ZenlerioClient owner, RoomInfo data, Member member)
	{
		var grid = new Grid
		{
			ColumnSpacing = 10,
			Padding = new Thickness(10, 8, 10, 8),
			CornerRadius = new CornerRadius(8),
			Background = new Microsoft.UI.Xaml.Media.SolidColorBrush(
				Windows.UI.Color.FromArgb(24, 128, 128, 128)),
		};
		grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
		grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
		grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

		var avatar = new PersonPicture { Width = 38, Height = 38, DisplayName = member.Name ?? member.UserId };
		grid.Children.Add(avatar);
		if (member.AvatarUrl is { } avatarSource) _ = Fill(avatar, owner, avatarSource);

		var names = new StackPanel { VerticalAlignment = VerticalAlignment.Center };
		Grid.SetColumn(names, 1);
		var label = member.Name ?? member.UserId;
		if (member.IsOwn) label += Loc.T(" (ty)", " (you)");
		names.Children.Add(new TextBlock { Text = label, FontWeight = Microsoft.UI.Text.FontWeights.SemiBold, Foreground = Ink, TextTrimming = TextTrimming.CharacterEllipsis });
		// An invitation takes precedence over the role. A member with no admin or moderator role
		// gets an empty detail, so the second line shows just the user id.
		var detail = member.Invited ? Loc.T("Pozván(a)", "Invited")
			: member.Role switch { Role.Admin => Loc.T("Správce", "Admin"), Role.Moderator => Loc.T("Moderátor", "Moderator"), _ => "" };
		names.Children.Add(new TextBlock { Text = detail.Length > 0 ? member.UserId + " · " + detail : member.UserId, FontSize = 12, Foreground = Muted, TextTrimming = TextTrimming.CharacterEllipsis });
		grid.Children.Add(names);

		if (member.CanRemove)
		{
			var remove = new Button { Content = Loc.T("Odebrat", "Remove") };
			Grid.SetColumn(remove, 2);
			remove.Click += async (_, _) =>
			{
				// The confirmation reuses the display label, including the "(you)" suffix for the
				// own user.
				var confirm = await Dialogs.ShowQueued(Dialogs.Create(XamlRoot, Loc.T($"Odebrat {label}?", $"Remove {label}?"),
					null, Loc.T("Odebrat", "Remove")));
				if (confirm == ContentDialogResult.Primary)
					await Attempt(() => owner.RemoveMember(data.RoomId, member.UserId));
			};
			grid.Children.Add(remove);
		}

		return grid;
	}

	/// <summary>
	/// Blocking asks first and does not reload room info. Attempt only rebuilds, with the notice
	/// cleared or set.
	/// </summary>
	async Task BlockUser(ZenlerioClient owner, string userId, string name)
	{
		var ok = await Dialogs.ShowQueued(Dialogs.Create(XamlRoot, Loc.T("Blokovat " + name + "?", "Block " + name + "?"),
			SecurityDialogs.Note(Loc.T("Jeho zprávy ani pozvánky neuvidíš. Blokování zrušíš v nastavení.", "You will not see their messages or invitations. You can unblock in settings.")), Loc.T("Blokovat", "Block")));
		if (ok == ContentDialogResult.Primary)
			await Attempt(() => owner.BlockUser(userId), reload: false);
	}

	/// <summary>
	/// Leave bypasses Attempt. On success it raises Left with the room id and does not rebuild; on
	/// a ZenlerioException it shows the notice, and other exceptions propagate.
	/// </summary>
	async Task Leave(ZenlerioClient owner, RoomInfo data)
	{
		var confirm = await Dialogs.ShowQueued(Dialogs.Create(XamlRoot, Loc.T("Opustit chat?", "Leave chat?"),
			SecurityDialogs.Note(Loc.T("Chat zmizí ze seznamu. Do skupiny se můžeš vrátit jen na pozvání.", "The chat disappears from your list. You can only rejoin a group by invitation.")), Loc.T("Opustit", "Leave")));
		if (confirm != ContentDialogResult.Primary) return;
		try
		{
			await owner.LeaveRoom(data.RoomId);
			Left?.Invoke(data.RoomId);
		}
		catch (ZenlerioException exception)
		{
			notice = AppModel.ErrorText(exception);
			Rebuild();
		}
	}

	/// <summary>
	/// Runs unawaited from MemberRow and replaces the avatar's placeholder once Avatars.Load
	/// completes.
	/// </summary>
	static async Task Fill(PersonPicture avatar, ZenlerioClient owner, string source)
		=> avatar.ProfilePicture = await Avatars.Load(owner, source);

	/// <summary>
	/// Adds a section heading to Body, coloured with the accent brush from the application
	/// resources.
	/// </summary>
	void Section(string title)
		=> Body.Children.Add(new TextBlock
		{
			Text = title,
			FontSize = 13,
			FontWeight = Microsoft.UI.Text.FontWeights.SemiBold,
			Margin = new Thickness(0, 14, 0, 2),
			Foreground = (Microsoft.UI.Xaml.Media.Brush)Application.Current.Resources["ZenlerioAccentSoftBrush"],
		});

	/// <summary>
	/// Changes are sent straight away without reloading. On a ZenlerioException the notice is set
	/// and the panel is rebuilt, and the new switch starts from the value Rebuild passes in.
	/// </summary>
	void Toggle(string title, bool value, Func<bool, Task> change)
	{
		var toggle = new ToggleSwitch { IsOn = value, OnContent = "", OffContent = "", MinWidth = 0 };
		toggle.Toggled += async (_, _) =>
		{
			try { await change(toggle.IsOn); }
			catch (ZenlerioException exception) { notice = AppModel.ErrorText(exception); Rebuild(); }
		};
		Body.Children.Add(Row(title, "", toggle));
	}

	/// <summary>
	/// The title and an optional note go in a star column, and the control goes in an auto column
	/// on the right. The control must be a FrameworkElement, because it is cast to one to set its
	/// column.
	/// </summary>
	static Grid Row(string title, string note, UIElement control)
	{
		var grid = new Grid
		{
			ColumnSpacing = 12,
			Padding = new Thickness(14, 10, 14, 10),
			CornerRadius = new CornerRadius(8),
			Background = new Microsoft.UI.Xaml.Media.SolidColorBrush(
				Windows.UI.Color.FromArgb(24, 128, 128, 128)),
		};
		grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
		grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
		var text = new StackPanel { VerticalAlignment = VerticalAlignment.Center };
		text.Children.Add(new TextBlock { Text = title, FontWeight = Microsoft.UI.Text.FontWeights.SemiBold, Foreground = Ink, TextWrapping = TextWrapping.Wrap });
		if (note.Length > 0)
			text.Children.Add(new TextBlock { Text = note, FontSize = 12, Foreground = Muted, TextWrapping = TextWrapping.Wrap });
		grid.Children.Add(text);
		Grid.SetColumn((FrameworkElement)control, 1);
		grid.Children.Add(control);
		return grid;
	}
}
