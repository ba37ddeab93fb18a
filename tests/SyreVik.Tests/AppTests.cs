/*
 * Checks the app rules that need no window: size and date formatting, chat-list previews and row
 * flags, error texts shown to the user, the bundled changelog, and update snoozing, scheduling and
 * hash checks. Tests build plain Room, LastMessage and AppUpdate values through small helpers and
 * assert on the text or flags the app derives from them. Several tests write static AppSettings
 * fields, so each of those tests sets the values it relies on just before making its calls.
 */
using uniffi.zenlerio_ffi;
using Xunit;

namespace SyreVik.Tests;

/// <summary>The app's own rules that run without WinUI: texts, the chat list rows, the changelog and updates.</summary>
public class AppTests
{
    /// <summary>
    /// Fixing the language once for the class makes every expected English string below hold
    /// whatever the machine's settings are. The static constructor runs before any test in this
    /// class.
    /// </summary>
    static AppTests() => AppSettings.Language = LanguageChoice.English;

    /// <summary>
    /// Converts a local wall-clock time to Unix milliseconds, the unit that Format's day and time
    /// functions take. DateTime.Now and its Date keep the Local kind, so the local offset is
    /// applied.
    /// </summary>
    static ulong Ms(DateTime local) => (ulong)new DateTimeOffset(local).ToUnixTimeMilliseconds();

    [Fact]
    public void FormatGivesSizesAndTimesAtTheirBoundaries()
    {
        // Sizes switch units at 1024: 1023 stays in bytes, 1024 becomes 1 KB and 1536 is 1.5 KB.
        // Twelve MiB plus 100 bytes prints as 12 MB, so small leftovers are not shown.
        Assert.Equal("1023 B", Format.Size(1023));
        Assert.Equal("1 KB", Format.Size(1024));
        Assert.Equal("1.5 KB", Format.Size(1536));
        Assert.Equal("12 MB", Format.Size(12 * 1024 * 1024 + 100));

        var now = DateTime.Now;
        Assert.Equal("Today", Format.Day(Ms(now)));
        // Noon of the previous day keeps the timestamp inside yesterday whatever the current hour
        // is.
        Assert.Equal("Yesterday", Format.Day(Ms(now.Date.AddDays(-1).AddHours(12))));
        // Within today the list shows a 24-hour clock. Thirty days back it shows day and month in
        // the d.M. pattern.
        Assert.Equal(now.ToString("HH:mm"), Format.ListTime(Ms(now)));
        Assert.Equal(now.Date.AddDays(-30).ToString("d.M.", System.Globalization.CultureInfo.GetCultureInfo("en")),
            Format.ListTime(Ms(now.Date.AddDays(-30).AddHours(12))));
    }

    [Fact]
    public void APreviewSaysWhoWroteWhatOnlyWhereItMatters()
    {
        // The newline in the body must collapse to a space in every preview below.
        var text = new MessageContent.Text("Ahoj\nhola");
        // Group previews prefix the sender: "You" for the own message and the display name for
        // another's. A direct chat drops the prefix, and an image with no sender name shows an
        // icon and a word.
        Assert.Equal("You: Ahoj hola", Format.Preview(new LastMessage("@me:x", "Me", true, text, MessageDelivery.Sent), direct: false));
        Assert.Equal("Eva: Ahoj hola", Format.Preview(new LastMessage("@eva:x", "Eva", false, text, null), direct: false));
        Assert.Equal("Ahoj hola", Format.Preview(new LastMessage("@eva:x", "Eva", false, text, null), direct: true));
        Assert.Equal("📷 Photo", Format.Preview(new LastMessage("@eva:x", null, false, new MessageContent.Image(), null), direct: true));
    }

    [Fact]
    public async Task ErrorsFromTheCoreReadAsTheUserShouldSeeThem()
    {
        // Signing in under a freshly generated name is refused, which yields an InvalidCredentials
        // exception from the core to translate.
        var client = await ZenlerioFfiMethods.CreateClient(Stand.Store(), null, null);
        var refused = await Assert.ThrowsAsync<ZenlerioException.InvalidCredentials>(() => client.Login(Stand.NewName("nobody"), "x", "tests"));
        Assert.Equal("Wrong username or password.", AppModel.ErrorText(refused));
        Assert.Equal("Your session expired. Sign in again.", AppModel.ErrorText(new ZenlerioException.InvalidSession("gone")));
        // A 300-character message keeps only its first 160 characters inside the brackets, so long
        // core errors stay bounded.
        Assert.Equal("Something went wrong. Try again. (" + new string('a', 160) + ")",
            AppModel.ErrorText(new ZenlerioException.Other(new string('a', 300))));
    }

    static Room Room(ulong unread = 0, ulong mentions = 0, bool muted = false, bool invite = false, bool direct = true,
        LastMessage? last = null) =>
        new("!r:x", "Eva", null, last, 1, unread, mentions, false, direct, direct ? "@eva:x" : null, invite, false, muted);

    [Fact]
    public void ARoomRowCountsUnreadLoudlyUnlessMuted()
    {
        // Unread counts show loud unless the room is muted, and a mention makes a muted room loud
        // again. 120 unread caps to 99+, and zero unread sets neither flag.
        Assert.True(new RoomRow(Room(unread: 3)).UnreadLoud);
        var muted = new RoomRow(Room(unread: 3, muted: true));
        Assert.False(muted.UnreadLoud);
        Assert.True(muted.UnreadQuiet);
        Assert.True(new RoomRow(Room(unread: 3, mentions: 1, muted: true)).UnreadLoud);
        Assert.Equal("99+", new RoomRow(Room(unread: 120)).UnreadText);
        Assert.False(new RoomRow(Room()).UnreadQuiet || new RoomRow(Room()).UnreadLoud);
    }

    [Fact]
    public void AnInviteRowOffersItsButtonsInsteadOfTheLastMessage()
    {
        // An invite row shows its action buttons and hides the time and unread meta.
        var row = new RoomRow(Room(invite: true));
        Assert.True(row.ShowInviteActions);
        Assert.False(row.ShowMeta);
        Assert.Equal("Accept", row.AcceptText);
    }

    [Fact]
    public void PresenceAndTypingShowOnTheRow()
    {
        // A Read delivery state on the own last message turns on the read mark.
        var read = new LastMessage("@me:x", null, true, new MessageContent.Text("hi"), MessageDelivery.Read);
        var row = new RoomRow(Room(last: read));
        Assert.True(row.ShowRead);
        row.SetPresence(PresenceStatus.Online, []);
        Assert.True(row.Online);
        Assert.Equal(AvatarAura.Online, row.Aura);
        // A typist outranks online presence for the avatar aura. A direct chat shows "typing…"
        // without a name.
        row.SetPresence(PresenceStatus.Online, [new Typist("@eva:x", "Eva")]);
        Assert.Equal(AvatarAura.Typing, row.Aura);
        Assert.Equal("typing…", row.TypingText);

        var group = new RoomRow(Room(direct: false));
        // In a group, online presence does not mark the row online. Typists are listed by display
        // name, falling back to the user ID when the name is null.
        group.SetPresence(PresenceStatus.Online, [new Typist("@eva:x", "Eva"), new Typist("@jan:x", null)]);
        Assert.False(group.Online);
        Assert.Equal("Eva, @jan:x are typing…", group.TypingText);
    }

    [Fact]
    public void TheShippedChangelogDescribesThisBuild()
    {
        // The current version must give a nonzero code, while "0.0.0-none" gives 0. The first
        // entry of the loaded changelog must be this very version and must list at least one added
        // item.
        Assert.True(WindowsChangelog.CodeOf(AppVersion.Current) > 0);
        var latest = WindowsChangelog.Load("cs")[0];
        Assert.Equal(AppVersion.Current, latest.Version);
        Assert.NotEmpty(latest.Added);
        Assert.Equal(0u, WindowsChangelog.CodeOf("0.0.0-none"));
    }

    /// <summary>
    /// Builds an update offer with a given version code. Hash and size default to empty and absent,
    /// so each test sets only what it checks.
    /// </summary>
    static AppUpdate Update(uint code, string sha256 = "", ulong? size = null) =>
        new(code, "9.9", null, "https://updates.invalid/SyreVik.exe", sha256, size, [], []);

    [Fact]
    public void AnUpdatePutOffIsNotOfferedAgainForAWhile()
    {
        // Code 7 was snoozed at 1,000,000 ms. One minute later the same code is held back, but the
        // newer code 8 is offered; four days later code 7 is offered again.
        AppSettings.UpdateSnoozedCode = 7;
        AppSettings.UpdateSnoozedAt = 1_000_000;
        Assert.False(Updater.ShouldNotify(Update(7), 1_000_000 + 60_000));
        Assert.True(Updater.ShouldNotify(Update(8), 1_000_000 + 60_000));
        Assert.True(Updater.ShouldNotify(Update(7), 1_000_000 + 4L * 24 * 3600 * 1000));

        // With auto-update on and the last check at 5,000,000 ms, a check one minute later is not
        // due, while one seven hours later is. Turning auto-update off makes it not due at all.
        AppSettings.AutoUpdate = true;
        AppSettings.LastUpdateCheck = 5_000_000;
        Assert.False(Updater.Due(5_000_000 + 60_000));
        Assert.True(Updater.Due(5_000_000 + 7L * 3600 * 1000));
        AppSettings.AutoUpdate = false;
        Assert.False(Updater.Due(5_000_000 + 7L * 3600 * 1000));
    }

    [Fact]
    public async Task WithoutAServerTheUpdateCheckFailsAndADownloadMustMatchItsHash()
    {
        // The update check is expected to yield null here rather than throw.
        Assert.Null(await Updater.Check());
        var file = Path.GetTempFileName();
        await File.WriteAllTextAsync(file, "installer");
        // Hex SHA-256 over exactly the bytes written to the file; Convert.ToHexString gives
        // uppercase digits.
        var sha = Convert.ToHexString(System.Security.Cryptography.SHA256.HashData("installer"u8.ToArray()));
        // The file passes when its hash matches and the given size 9 equals the length of
        // "installer". After the content is rewritten, the same hash fails both in the core call
        // and through Updater.Verified.
        Assert.True(await ZenlerioFfiMethods.VerifyAppUpdate(Update(2, sha, 9), file));
        await File.WriteAllTextAsync(file, "tampered!");
        Assert.False(await ZenlerioFfiMethods.VerifyAppUpdate(Update(2, sha), file));
        Assert.False(await Updater.Verified(Update(2, sha), file));
    }
}
