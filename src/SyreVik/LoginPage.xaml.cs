/*
 * Sign-in page: it localizes its labels, prefills the server from the app model, and keeps the
 * sign-in button enabled only while CanSubmit holds, re-evaluated by Refresh on every field
 * change. Submitting by button or Enter marks the page busy, disables the inputs and awaits the
 * model's sign-in. A failure is logged, shown in the error text, and re-enables the form. A notice
 * the model leaves at sign-out is shown once and then cleared.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;

using Windows.System;

namespace SyreVik;

public sealed partial class LoginPage : Page
{
    private readonly AppModel model = App.Model;
    private bool busy;

    public LoginPage()
    {
        InitializeComponent();
        Subtitle.Text = Loc.T("Přihlas se do komunity Mirobex.", "Sign in to the Mirobex community.");
        UsernameLabel.Text = Loc.T("Uživatelské jméno", "Username");
        PasswordLabel.Text = Loc.T("Heslo", "Password");
        Username.PlaceholderText = Loc.T("jmeno", "username");
        ServerExpander.Header = Loc.T("Server", "Server");
        Server.Text = model.DefaultServer;
        SignInButton.Content = Loc.T("Přihlásit se", "Sign in");
        RegisterButton.Content = Loc.T("Nemáš účet? Vytvořit účet", "No account? Create one");

        if (model.SignedOutNotice is string notice)
        {
            // Clearing the notice before showing it means a later visit to this page doesn't show
            // it again.
            model.SignedOutNotice = null;
            ErrorText.Text = notice;
            ErrorText.Visibility = Visibility.Visible;
        }
    }

    // Stretch MinHeight to the ScrollViewer's viewport so the centered card stays
    // centered while still resizable. Never set Height: leaving it Auto lets the panel
    // grow past the viewport instead of clipping.
    private void OnScrollerSized(object sender, SizeChangedEventArgs e) =>
        Holder.MinHeight = e.NewSize.Height;

    /// <summary>
    /// A whitespace-only username or server counts as empty, since "  " trims to length 0; the
    /// password is not trimmed, so a single space is accepted.
    /// </summary>
    private bool CanSubmit =>
        !busy && Username.Text.Trim().Length > 0 &&
        Password.Password.Length > 0 && Server.Text.Trim().Length > 0;

    private void Refresh()
    {
        SignInButton.IsEnabled = CanSubmit;
        // While busy, every input is disabled, including the register link, so nothing can change
        // mid-request.
        Username.IsEnabled = Password.IsEnabled = Server.IsEnabled = RegisterButton.IsEnabled = !busy;
        Busy.IsActive = busy;
        Busy.Visibility = busy ? Visibility.Visible : Visibility.Collapsed;
    }

    private void OnFieldChanged(object sender, object e) => Refresh();

    private void OnKeyDown(object sender, KeyRoutedEventArgs e)
    {
        // Checking CanSubmit here keeps Enter from starting a second sign-in while one is running;
        // OnSignIn checks it again as well.
        if (e.Key == VirtualKey.Enter && CanSubmit) OnSignIn(sender, e);
    }

    private async void OnSignIn(object sender, RoutedEventArgs e)
    {
        if (!CanSubmit) return;
        busy = true;
        ErrorText.Visibility = Visibility.Collapsed;
        Refresh();
        try
        {
            // Values are passed untrimmed; trimming is used only for the enable check.
            await model.SignIn(Username.Text, Password.Password, Server.Text);
        }
        catch (System.Exception error)
        {
            Diagnostics.Write("signin", error);
            ErrorText.Text = AppModel.ErrorText(error);
            ErrorText.Visibility = Visibility.Visible;
            // Only the failure path clears busy; on success the form stays disabled.
            busy = false;
            Refresh();
        }
    }

    private void OnRegister(object sender, RoutedEventArgs e) =>
        Frame.Navigate(typeof(RegisterPage));
}
