using System;
using System.Threading.Tasks;
using uniffi.zenlerio_ffi;

namespace SyreVik;

/// <summary>
/// Stav zámku aplikace. PIN, pokusy i odemykání drží schránka, tady se
/// jen drží a ohlašuje stav zámku.
/// </summary>
internal sealed class AppLockController
{
    private ZenlerioClient? client;
    private DateTime? leftAt;
    public AppLock? Settings { get; private set; }

    public bool Locked { get; private set; }
    public bool Enabled => Settings?.Enabled == true;

    public event Action? Changed;

    /// <summary>
    /// Po příliš mnoha špatných pokusech došlo ke smazání; tohle je jen ohlášení.
    /// </summary>
    public event Action? WipeRequested;

    /// <summary>
    /// Locks immediately only when asked and when the store reports the lock as enabled; Refresh
    /// must finish first so Enabled reflects the store.
    /// </summary>
    public async Task Attach(ZenlerioClient owner, bool lockNow)
    {
        client = owner;
        await Refresh();
        if (lockNow && Settings == null) await Refresh();
        if (lockNow && Enabled)
        {
            Locked = true;
            Changed?.Invoke();
        }
    }

    /// <summary>Odpojení od schránky.</summary>
    public void Detach()
    {
        client = null;
        Settings = null;
        Locked = false;
        leftAt = null;
        Changed?.Invoke();
    }

    public async Task Refresh()
    {
        if (client == null) return;
        try
        {
            Settings = await client.AppLock();
        }
        catch (ZenlerioException)
        {
            Changed?.Invoke();
            return;
        }
        Changed?.Invoke();
    }

    /// <summary>Okno bylo z popředí pryč (jiné okno, jiná pracovní plocha).</summary>
    public void Left()
    {
        if (!Enabled || Locked) return;
        leftAt = DateTime.UtcNow;
        // A timeout of zero locks at the moment of leaving rather than waiting for Returned.
        if (Settings?.TimeoutSeconds == 0) Lock();
    }

    public void Returned()
    {
        // Bylo pryč déle než nastavený čas.
        if (Enabled && !Locked && leftAt is { } t && (DateTime.UtcNow - t).TotalSeconds >= Settings!.TimeoutSeconds)
            Lock();
        // Cleared in every case so a later Returned without a new Left never locks on a stale
        // time.
        leftAt = null;
    }

    public void Lock()
    {
        if (!Enabled || Locked) return;
        Locked = true;
        Changed?.Invoke();
    }

    public async Task<UnlockOutcome> Unlock(string pin)
    {
        var outcome = await client!.UnlockApp(pin);
        if (outcome is UnlockOutcome.Unlocked)
        {
            Locked = false;
            Changed?.Invoke();
        }
        else
        {
            await Settled(outcome);
        }
        return outcome;
    }

    /// <summary>False, když Hello není zapnuté nebo ověření neprojde.</summary>
    public async Task<bool> UnlockWithHello()
    {
        // Windows Hello is only asked when biometrics are on in the stored settings; the store
        // must still accept the biometric unlock.
        if (client == null || Settings?.Biometrics != true || !await Hello.Verify(Loc.T("Odemknout SyreVik", "Unlock SyreVik")))
            return false;
        try
        {
            await client!.UnlockAppWithBiometrics();
        }
        catch (ZenlerioException)
        {
            return false;
        }
        Locked = false;
        Changed?.Invoke();
        return true;
    }

    public async Task Enable(string pin, bool hello, uint timeoutSeconds)
    {
        await client!.EnableAppLock(pin, hello, timeoutSeconds);
        await Refresh();
    }

    public async Task Update(bool hello, uint timeoutSeconds)
    {
        await client!.UpdateAppLock(hello, timeoutSeconds);
        await Refresh();
    }

    public async Task<UnlockOutcome> Disable(string pin)
    {
        var outcome = await client!.DisableAppLock(pin);
        await Settled(outcome);
        return outcome;
    }

    public async Task SetWipe(bool wipe)
    {
        await client!.SetAppLockWipe(wipe);
        await Refresh();
    }

    /// <summary>
    /// Za kolik dalších špatných pokusů dojde ke smazání. Počítá se
    /// z načteného nastavení, bez dotazu do schránky.
    /// </summary>
    public uint? WipeIn => Settings is { WipeAfterFailures: true, FailedAttempts: var a }
        ? Math.Max(1, ZenlerioFfiMethods.AppLockWipeAttempts() - a)
        : null;

    private async Task Settled(UnlockOutcome outcome)
    {
        // After a wipe the stored settings are gone, so there is nothing to refresh.
        if (outcome is UnlockOutcome.Wipe) WipeRequested?.Invoke();
        else await Refresh();
    }
}
