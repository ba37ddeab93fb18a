/*
 * Collects a username, password and invitation code, enables submission only when all three are
 * valid, and passes them to the model's Register. While the call runs, every input is disabled and
 * a spinner shows. On failure the error is logged and shown, and the form is re-enabled.
 */
using System.Linq;

using Microsoft.UI.Input;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;

using uniffi.zenlerio_ffi;

using Windows.System;

namespace SyreVik;

/// Account creation through an invitation code.
public sealed partial class RegisterPage : Microsoft.UI.Xaml.Controls.Page
{
    private const int MinPassword = 8;
    private readonly AppModel model = App.Model;
    private bool busy;

    public RegisterPage()
    {
        InitializeComponent();
        Title.Text = Loc.T("Vytvořit účet", "Create account");
        Subtitle.Text = Loc.T(
            "Registrace na serveru " + model.DefaultServer + " vyžaduje pozvánkový kód.",
            "Signing up on " + model.DefaultServer + " needs an invitation code.");
        UsernameLabel.Text = Loc.T("Uživatelské jméno", "Username");
        PasswordLabel.Text = Loc.T("Heslo", "Password");
        PasswordHint.Text = Loc.T($"Alespoň {MinPassword} znaků.", $"At least {MinPassword} characters.");
        InviteLabel.Text = Loc.T("Pozvánkový kód", "Invitation code");
        SubmitButton.Content = Loc.T("Vytvořit účet", "Create account");
    }

    // Keeps the holder at least as tall as the viewport so the card stays centred while there is
    // room and scrolls once there is not.
    private void OnScrollerSized(object sender, SizeChangedEventArgs e) =>
        Holder.MinHeight = e.NewSize.Height;

    /// <summary>
    /// A whitespace-only username or invite counts as empty. The password is checked untrimmed, so
    /// eight spaces pass the length rule.
    /// </summary>
    private bool CanSubmit =>
        !busy && Username.Text.Trim().Length > 0 && Password.Password.Length >= MinPassword
        && Invite.Text.Trim().Length > 0;

    private void Refresh()
    {
        SubmitButton.IsEnabled = CanSubmit;
        Username.IsEnabled = Password.IsEnabled = Invite.IsEnabled = BackButton.IsEnabled = !busy;
        Busy.IsActive = busy;
        Busy.Visibility = busy ? Visibility.Visible : Visibility.Collapsed;
    }

    private void OnFieldChanged(object sender, object e)
    {
        // Accept a full MXID and keep only the localpart.
        if (sender == Username)
        {
            // Example: " @name:host" loses its spaces and the leading @, then everything from the
            // colon onward, leaving "name".
            var stripped = string.Concat(Username.Text.Where(c => !char.IsWhiteSpace(c))).TrimStart('@');
            var colon = stripped.IndexOf(':');
            if (colon >= 0) stripped = stripped[..colon];
            // Writing the text back only when it differs stops the resulting change event from
            // looping. The caret is then moved to the end.
            if (stripped != Username.Text)
            {
                Username.Text = stripped;
                Username.SelectionStart = stripped.Length;
            }
        }
        Refresh();
    }

    private void OnKeyDown(object sender, KeyRoutedEventArgs e)
    {
        // Enter submits only through CanSubmit, so a keypress while busy does nothing.
        if (e.Key == VirtualKey.Enter && CanSubmit) OnSubmit(sender, e);
    }

    private void OnBack(object sender, RoutedEventArgs e) => Frame.GoBack();

    private async void OnSubmit(object sender, RoutedEventArgs e)
    {
        if (!CanSubmit) return;
        // Setting busy before Refresh disables the button at once, so a second click cannot start
        // another registration.
        busy = true;
        ErrorText.Visibility = Visibility.Collapsed;
        Refresh();
        try
        {
            await model.Register(Username.Text, Password.Password, Invite.Text);
        }
        catch (Exception ex)
        {
            Diagnostics.Write("signup", ex);
            ErrorText.Text = AppModel.ErrorText(ex);
            ErrorText.Visibility = Visibility.Visible;
            // Only the failure path clears busy; after success the form stays disabled.
            busy = false;
            Refresh();
        }
    }
}
