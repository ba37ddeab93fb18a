using uniffi.zenlerio_ffi;

namespace SyreVik;

/// <summary>Where the app is: starting, restoring a session, signed out or signed in.</summary>
internal enum AppState
{
    Launching,
    Loading,
    SignedOut,
    SignedIn,
}

/// <summary>The app-level model shared by every view.</summary>
internal sealed class AppModel
{
    /// <summary>
    /// Starts at Launching and changes only through Move, so every state change also raises
    /// Changed.
    /// </summary>
    public AppState State { get; private set; } = AppState.Launching;
    public ZenlerioClient? Client { get; private set; }
    public DevicePreferences? Prefs { get; private set; }

    /// <summary>The server address used when no other one is given.</summary>
    public string DefaultServer { get; } = ZenlerioFfiMethods.DefaultServer();
    public LiveLocationController Live { get; } = new();
    public EncryptionModel Encryption { get; } = new();
    public PresenceTracker Presence { get; } = new();
    public AppLockController Lock { get; } = new();

    /// <summary>This account's own display name, for "Me" labels. Empty until loaded.</summary>
    public string OwnName { get; private set; } = "";
    public event Action? PrefsChanged;
    // Set when the onboarding flow was asked for explicitly.
    public bool OnboardingForced { get; set; }
    public event Action? OnboardingRequested;
    public void ShowOnboarding()
    {
        OnboardingForced = true;
        OnboardingRequested?.Invoke();
    }

    /// <summary>
    /// Sent with each login or registration as the device's label on the server, and fixed for the
    /// process's lifetime.
    /// </summary>
    private static readonly string DeviceName = "SyreVik Windows · " + Environment.MachineName;

    /// <summary>Why the last session ended, shown once on the next main-window open and then cleared.</summary>
    public string? SignedOutNotice { get; set; }
    public event Action? Changed;

    /// <summary>Restores the saved session, if there is one.</summary>
    public async Task Resume()
    {
        // A missing session is the normal first-run case and goes straight to SignedOut without
        // creating a client.
        string? session = SessionStore.LoadSession();
        if (session is null)
        {
            Move(AppState.SignedOut);
            return;
        }
        Move(AppState.Loading);
        try
        {
            // Any ZenlerioException from restoring, attaching the lock or loading preferences drops
            // the saved session, so a bad session is never retried on the next launch.
            Client = await ZenlerioFfiMethods.RestoreClient(session, SessionStore.StorePath, SessionStore.DatabasePassphrase());
            await Lock.Attach(Client, lockNow: true);
            await LoadPrefs();
            Move(AppState.SignedIn);
        }
        catch (ZenlerioException)
        {
            // The session is no longer valid (signed out elsewhere, or tokens rejected).
            SessionStore.Clear();
            Move(AppState.SignedOut);
        }
    }

    /// <summary>Signs in with a password and starts a fresh store.</summary>
    public async Task SignIn(string username, string password, string server)
    {
        // Trimmed before the comparison, so a default address typed with surrounding spaces skips
        // the server check.
        server = server.Trim();
        if (server != DefaultServer)
        {
            // A custom server is checked before anything is created for it.
            await ZenlerioFfiMethods.CheckServer(server);
        }
        // The old session is cleared before a new store is made, so a failed sign-in leaves no
        // session behind.
        SessionStore.Clear();
        ZenlerioClient client = await ZenlerioFfiMethods.CreateClient(
            SessionStore.NewStorePath(), SessionStore.DatabasePassphrase(), server);
        string session;
        try
        {
            // If login throws, the new client is disposed and the error goes up to the caller
            // unchanged; Client keeps its previous value.
            session = await client.Login(username.Trim(), password, DeviceName);
        }
        catch
        {
            client.Dispose();
            throw;
        }
        // The session is saved before the lock and preferences are attached, so a failure in those
        // steps still leaves a session to resume.
        SessionStore.SaveSession(session);
        Client = client;
        await Lock.Attach(client, lockNow: false);
        await LoadPrefs();
        Move(AppState.SignedIn);
    }

    /// <summary>Registers a new account with an invitation code and signs in.</summary>
    public async Task Register(string username, string password, string inviteCode)
    {
        // Registration always targets DefaultServer; only SignIn accepts another server.
        SessionStore.Clear();
        ZenlerioClient client = await ZenlerioFfiMethods.CreateClient(
            SessionStore.NewStorePath(), SessionStore.DatabasePassphrase(), DefaultServer);
        string session;
        try
        {
            // Disposed on failure for the same reason as in SignIn, so a rejected invitation code
            // holds no open client.
            session = await client.Register(username.Trim(), password, inviteCode.Trim(), DeviceName);
        }
        catch
        {
            client.Dispose();
            throw;
        }
        SessionStore.SaveSession(session);
        Client = client;
        await Lock.Attach(client, lockNow: false);
        await LoadPrefs();
        Move(AppState.SignedIn);
    }

    /// <summary>
    /// Ends the session because of too many wrong PINs and wipes the local stores. The network
    /// logout is given at most five seconds.
    /// </summary>
    public async Task Wipe()
    {
        // Set before SignOut, which raises Changed, so the notice is already there when handlers
        // run.
        SignedOutNotice = Loc.T("Po příliš mnoha chybných PINech se data v tomto zařízení smazala. Přihlas se znovu.",
                                "After too many wrong PINs the data on this device was erased. Sign in again.");
        await SignOut(limit: TimeSpan.FromSeconds(5));
        // Runs after SignOut, by which point the client is released and the stores are no longer
        // in use.
        SessionStore.CleanStores();
    }

    /// <summary>Ends the session for real and wipes everything local.</summary>
    /// <param name="limit">
    /// Only for the wipe path: the network logout is raced against this, so a dead network cannot
    /// stop the wipe from completing.
    /// </param>
    public async Task SignOut(TimeSpan? limit = null)
    {
        if (Client is not null)
        {
            try
            {
                Task logout = Client.Logout();
                // When the delay wins, the logout task is left running and the local wipe goes
                // ahead anyway.
                if (limit is { } timeout) { await Task.WhenAny(logout, Task.Delay(timeout)); }
                else { await logout; }
            }
            catch (ZenlerioException) { }
        }
        // Local teardown happens whether or not the logout succeeded.
        SessionStore.Clear();
        Live.Detach();
        Encryption.Detach();
        Presence.Detach();
        Lock.Detach();
        Prefs = null;
        Client?.Dispose();
        Client = null;
        Move(AppState.SignedOut);
    }

    public async Task LoadPrefs()
    {
        // PrefsChanged is not raised when there is no client.
        if (Client is null) return;
        try
        {
            // If Preferences succeeds and DisplayName then fails, Prefs is updated but OwnName
            // keeps its old value.
            Prefs = await Client.Preferences();
            OwnName = await Client.DisplayName();
        }
        catch (ZenlerioException) { }
        // Raised even after a failed load, so listeners refresh with whatever values are current.
        PrefsChanged?.Invoke();
    }

    public async Task ChangePrefs(Func<DevicePreferences, DevicePreferences> change)
    {
        if (Client is null || Prefs is null) return;
        DevicePreferences next = change(Prefs);
        // Prefs changes only after the server accepts the save; a throw leaves it unchanged and
        // reaches the caller.
        await Client.SavePreferences(next);
        Prefs = next;
        PrefsChanged?.Invoke();
    }

    /// <summary>Saves the current session.</summary>
    public void SaveSession()
    {
        string? session = Client?.ExportSession();
        if (session is not null) SessionStore.SaveSession(session);
    }

    private void Move(AppState state)
    {
        State = state;
        Changed?.Invoke();
    }

    /// <summary>A user-facing description of an error.</summary>
    public static string ErrorText(Exception error) => error switch
    {
        ZenlerioException.InvalidCredentials => Loc.T("Nesprávné jméno nebo heslo.", "Wrong username or password."),
        ZenlerioException.UserDeactivated => Loc.T("Tento účet byl deaktivován.", "This account has been deactivated."),
        ZenlerioException.RateLimited => Loc.T("Příliš mnoho pokusů. Zkus to za chvíli.", "Too many attempts. Try again in a moment."),
        ZenlerioException.ServerNotFound => Loc.T("Takový Matrix server se nepodařilo najít.", "That Matrix server could not be found."),
        ZenlerioException.PasswordLoginUnsupported => Loc.T("Tenhle server nepovoluje přihlášení heslem.", "This server does not allow signing in with a password."),
        ZenlerioException.Network => Loc.T("Server není dostupný. Zkontroluj adresu serveru a připojení.", "The server is unreachable. Check the server address and your connection."),
        ZenlerioException.NotLoggedIn or ZenlerioException.InvalidSession => Loc.T("Přihlášení vypršelo. Přihlas se znovu.", "Your session expired. Sign in again."),
        ZenlerioException.UsernameTaken => Loc.T("Toto uživatelské jméno je už obsazené.", "That username is already taken."),
        ZenlerioException.InvalidInviteCode => Loc.T("Pozvánkový kód není platný.", "The invitation code is not valid."),
        ZenlerioException.RegistrationUnavailable => Loc.T("Na tomto serveru se nedá registrovat.", "Registration is not available on this server."),
        ZenlerioException.WeakPassword => Loc.T("Heslo je příliš slabé.", "The password is too weak."),
        ZenlerioException.Other other => Loc.T("Něco se pokazilo. Zkus to znovu.", "Something went wrong. Try again.") + Detail(other.Message),
        _ => Loc.T("Něco se pokazilo. Zkus to znovu.", "Something went wrong. Try again.") + Detail(error.GetType().Name + ": " + error.Message),
    };

    // A single line of the detail, capped.
    private static string Detail(string text)
    {
        string line = text.ReplaceLineEndings(" ").Trim();
        // Keeps at most 160 characters, so a 300-character message shows as " (" plus its first
        // 160 characters plus ")".
        return line.Length == 0 ? "" : " (" + (line.Length > 160 ? line[..160] : line) + ")";
    }
}
