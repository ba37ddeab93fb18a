/*
 * Runs the app lock, recovery and device verification against accounts from Stand, checking both
 * the core's answers and the models that interpret them. The verification tests feed listener
 * callbacks into BlockingCollections and read them with Stand.Wait. Stand.Wait discards every
 * value that fails its test, so each wait consumes the steps up to the one it matches, and the
 * order of waits must follow the order of steps. The link test calls CheckLink directly, with no
 * account.
 */
using uniffi.zenlerio_ffi;
using Xunit;

namespace SyreVik.Tests;

/// <summary>The app lock, encryption state and verification, through AppLockController, EncryptionModel and the bindings.</summary>
public class SecurityTests
{
    [Fact]
    public async Task TheAppLockLocksRefusesWrongPinsAndAsksForAWipe()
    {
        var (client, _, _) = await Stand.Account("lock");
        var controller = new AppLockController();
        // lockNow is asked for, yet nothing locks because no PIN is enabled yet.
        await controller.Attach(client, lockNow: true);
        Assert.False(controller.Locked);

        // A PIN of one repeated digit is refused.
        await Assert.ThrowsAsync<ZenlerioException.InvalidPin>(() => controller.Enable("111111", false, 60));
        // With 0 as the last argument, Left() locks at once below.
        await controller.Enable("274916", false, 0);
        controller.Left();
        Assert.True(controller.Locked);

        var wrong = Assert.IsType<UnlockOutcome.WrongPin>(await controller.Unlock("000001"));
        // One wrong PIN leaves four attempts.
        Assert.Equal(4u, wrong.AttemptsLeft);
        Assert.True(controller.Locked);
        Assert.IsType<UnlockOutcome.Unlocked>(await controller.Unlock("274916"));
        Assert.False(controller.Locked);

        await controller.SetWipe(true);
        var wiped = false;
        controller.WipeRequested += () => wiped = true;
        // Counting from 1 means that, with the final Unlock, exactly AppLockWipeAttempts() wrong
        // PINs are entered. This relies on the earlier successful unlock starting the count over.
        for (uint i = 1; i < ZenlerioFfiMethods.AppLockWipeAttempts(); i++)
            Assert.IsType<UnlockOutcome.WrongPin>(await controller.Unlock("000001"));
        Assert.IsType<UnlockOutcome.Wipe>(await controller.Unlock("000001"));
        // WipeRequested fires, and the lock is switched off in the core.
        Assert.True(wiped);
        Assert.False((await client.AppLock()).Enabled);
    }

    [Fact]
    public async Task ASecondDeviceNeedsVerificationUntilItRecovers()
    {
        var name = Stand.NewName("crypto");
        var first = await ZenlerioFfiMethods.CreateClient(Stand.Store(), null, null);
        await first.Register(name, "long words-joined!", "invite", "laptop");
        // A recovery passphrase equal to the account password is refused as weak.
        await Assert.ThrowsAsync<ZenlerioException.WeakPassphrase>(() => first.EnableRecovery("long words-joined!", "long words-joined!"));
        var key = await first.EnableRecovery("long words-joined!", "three words-joined!");
        Assert.True((await first.EncryptionStatus()).DeviceVerified);

        var second = await ZenlerioFfiMethods.CreateClient(Stand.Store(), null, null);
        await second.Login(name, "long words-joined!", "desktop");
        var model = new EncryptionModel();
        model.Set(await second.EncryptionStatus());
        // A fresh login on another device starts unverified.
        Assert.True(model.NeedsVerification);

        await Assert.ThrowsAsync<ZenlerioException.InvalidRecoveryKey>(() => second.Recover("not the key"));
        // Recover returns the new encryption status, which clears NeedsVerification.
        model.Set(await second.Recover(key));
        Assert.False(model.NeedsVerification);
    }

    /// <summary>Two devices of one account: one asks, the other accepts, both see the same emoji and confirm.</summary>
    [Fact]
    public async Task SelfVerificationBetweenTwoDevicesEndsVerified()
    {
        var name = Stand.NewName("verify");
        var laptop = await ZenlerioFfiMethods.CreateClient(Stand.Store(), null, null);
        await laptop.Register(name, "password1", "invite", "laptop");
        var desktop = await ZenlerioFfiMethods.CreateClient(Stand.Store(), null, null);
        await desktop.Login(name, "password1", "desktop");
        var requests = new Requests();
        using var watching = laptop.ObserveVerificationRequests(requests);

        var asked = await desktop.RequestSelfVerification();
        // The request reaches the laptop through its listener, while the desktop's own handle is
        // outgoing.
        var incoming = Stand.Wait(requests.Received, _ => true);
        Assert.True(incoming.IsSelfVerification() && incoming.IsIncoming());
        Assert.False(asked.IsIncoming());
        var askedSteps = new Steps();
        var incomingSteps = new Steps();
        using var a = asked.Observe(askedSteps);
        using var b = incoming.Observe(incomingSteps);
        Assert.IsType<VerificationStep.Requested>(Stand.Wait(askedSteps.Seen, _ => true));
        Assert.IsType<VerificationStep.Incoming>(Stand.Wait(incomingSteps.Seen, _ => true));

        await incoming.Accept();
        // Accepting moves both sides to emoji comparison, and both must show the same seven emoji.
        var mine = (VerificationStep.Emojis)Stand.Wait(askedSteps.Seen, s => s is VerificationStep.Emojis);
        var theirs = (VerificationStep.Emojis)Stand.Wait(incomingSteps.Seen, s => s is VerificationStep.Emojis);
        Assert.Equal(mine.EmojisValue, theirs.EmojisValue);
        Assert.Equal(7, mine.EmojisValue.Length);

        await asked.Confirm();
        // One confirmation is not enough: the asker sees Confirmed, and sees Done only after the
        // other side confirms.
        Assert.IsType<VerificationStep.Confirmed>(Stand.Wait(askedSteps.Seen, _ => true));
        await incoming.Confirm();
        Assert.IsType<VerificationStep.Done>(Stand.Wait(askedSteps.Seen, s => s is VerificationStep.Done));
        Assert.True((await desktop.EncryptionStatus()).DeviceVerified);
        // Describe reports Done as finished even without a name.
        Assert.True(VerificationDialog.Describe(new VerificationStep.Done(), null).Finished);
    }

    [Fact]
    public async Task AMismatchCancelsTheVerificationForBothSides()
    {
        var (alice, _, _) = await Stand.Account("alice");
        var (bob, bobId, _) = await Stand.Account("bob");
        var requests = new Requests();
        using var watching = bob.ObserveVerificationRequests(requests);
        var asked = await alice.RequestUserVerification(bobId);
        var incoming = Stand.Wait(requests.Received, _ => true);
        Assert.False(incoming.IsSelfVerification());
        await incoming.Accept();

        var aliceSteps = new Steps();
        using var watch = asked.Observe(aliceSteps);
        // Bob rejects the emoji, so Alice's side ends Cancelled with ByUs false.
        await incoming.Mismatch();
        var cancelled = (VerificationStep.Cancelled)Stand.Wait(aliceSteps.Seen, s => s is VerificationStep.Cancelled);
        Assert.False(cancelled.ByUs);
        Assert.True(VerificationDialog.Describe(cancelled, "Bob").Finished);
        // The cancelled check leaves Bob without a trusted identity, and confirming afterwards
        // fails.
        Assert.Equal(UserTrust.NoIdentity, await alice.UserTrust(bobId));
        await Assert.ThrowsAsync<ZenlerioException.Other>(() => asked.Confirm());
    }

    [Fact]
    public void ALinkThatHidesWhereItLeadsAsksFirst()
    {
        // A loopback address with a port, a host hidden after an "@", and a host containing a
        // Cyrillic letter all warn, even when the shown text equals the target.
        foreach (var url in new[] { "http://127.0.0.1:8080/login", "https://mybank.example@evil.test/", "https://p\u0430ypal.example/" })
            Assert.True(ZenlerioFfiMethods.CheckLink(url, url)!.Warn, url);
        // The reported host is the part after the "@", taken from the second argument even when
        // the first differs.
        Assert.Equal("evil.test", ZenlerioFfiMethods.CheckLink("x", "https://mybank.example@evil.test/")!.Host);
        Assert.False(ZenlerioFfiMethods.CheckLink("https://example.org/a", "https://example.org/a")!.Warn);
    }

    sealed class Requests : VerificationRequestListener
    {
        /// <summary>
        /// Filled from the listener callback, while the test thread blocks on it through
        /// Stand.Wait.
        /// </summary>
        public readonly System.Collections.Concurrent.BlockingCollection<Verification> Received = new();
        public void OnRequest(Verification verification) => Received.Add(verification);
    }

    sealed class Steps : VerificationListener
    {
        public readonly System.Collections.Concurrent.BlockingCollection<VerificationStep> Seen = new();
        public void OnStep(VerificationStep step) => Seen.Add(step);
    }
}
