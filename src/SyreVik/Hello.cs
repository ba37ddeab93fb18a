/*
 * Wraps Windows Hello user consent. Available asks whether verification can run, and Verify shows
 * the prompt on the app's window with the given message. Both turn a COM exception into false, so
 * callers only ever see yes or no.
 */
using System;
using System.Threading.Tasks;
using Windows.Security.Credentials.UI;

namespace SyreVik;

/// <summary>
/// Opens the Windows Hello prompt on this app's window.
/// </summary>
internal static class Hello
{
    public static async Task<bool> Available()
    {
        try
        {
            var availability = await UserConsentVerifier.CheckAvailabilityAsync();
            return availability == UserConsentVerifierAvailability.Available;
        }
        catch (Exception ex) when (ex is System.Runtime.InteropServices.COMException) { return false; }
    }

    public static async Task<bool> Verify(string message)
    {
        try
        {
            // Canceled or any other result except Verified gives false.
            var result = await UserConsentVerifierInterop.RequestVerificationForWindowAsync(App.WindowHandle, message);
            return result == UserConsentVerificationResult.Verified;
        }
        catch (Exception ex) when (ex is System.Runtime.InteropServices.COMException) { return false; }
    }
}
