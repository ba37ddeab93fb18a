/*
 * Checks that a downloaded update carries the same signer as the running executable.
 * SameSignerAsApp reads the certificate subject of the process's own file through SignerOf. It
 * then requires a successful WinVerifyTrust check of the update through Valid and an equal subject
 * string read from the update.
 */
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;

namespace SyreVik;

/// Ověřuje podpis stažené aktualizace. Projde jen tehdy, když je soubor
/// platně podepsaný a zároveň subjekt certifikátu souhlasí s certifikátem
/// spuštěné aplikace. Aktualizace podepsaná cizím dodavatelem projde
/// prvním testem, ale ve druhém selže.
internal static class Signature
{
    /// Akce ověření podpisu (WINTRUST_ACTION_GENERIC_VERIFY_V2).
    private static readonly Guid VerifyAction = new Guid("00AAC56B-CD44-11d0-8CC2-00C04FC295EE");

    /// <summary>
    /// When the running executable yields no subject, the result is true without the update being
    /// inspected. A null ProcessPath ends up here too, because the empty path fails File.Exists.
    /// Otherwise &amp;&amp; short-circuits, so a subject is read only from files that passed Valid.
    /// </summary>
    public static bool SameSignerAsApp(string file)
    {
        var signer = SignerOf(Environment.ProcessPath ?? "");
        if (signer == null)
            return true; // spuštěná aplikace není podepsaná, není s čím srovnávat
        return Valid(file) && SignerOf(file) == signer;
    }

    /// <summary>
    /// Returns null for a missing file and for one whose certificate cannot be read, which
    /// CreateFromSignedFile reports as CryptographicException; any other exception propagates.
    /// </summary>
    private static string? SignerOf(string path)
    {
        if (!File.Exists(path))
            return null;
        try
        {
            using var cert = X509Certificate.CreateFromSignedFile(path);
            return cert.Subject;
        }
        catch (System.Security.Cryptography.CryptographicException)
        {
            return null;
        }
    }

    // Struktury WinTrust (wintrust.h) pro WinVerifyTrust.

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct FileInfo
    {
        /// <summary>
        /// Fields keep the wintrust.h order because the layout is sequential, and the nint members
        /// keep pointer width correct in 32- and 64-bit processes.
        /// </summary>
        public uint Size;
        [MarshalAs(UnmanagedType.LPWStr)] public string FilePath;
        public nint FileHandle;
        public nint KnownSubject;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct TrustData
    {
        public uint Size;
        public nint PolicyCallbackData;
        public nint SipClientData;
        public uint UiChoice;
        public uint RevocationChecks;
        public uint UnionChoice;
        public nint File;
        public uint StateAction;
        public nint StateData;
        public nint UrlReference;
        public uint ProviderFlags;
        public uint UiContext;
        public nint SignatureSettings;
    }

    [DllImport("wintrust.dll", CharSet = CharSet.Unicode)]
    private static extern int WinVerifyTrust(nint window, ref Guid action, ref TrustData data);

    private static bool Valid(string path)
    {
        var file = new FileInfo { Size = (uint)Marshal.SizeOf<FileInfo>(), FilePath = path };
        var filePtr = Marshal.AllocHGlobal(Marshal.SizeOf<FileInfo>());
        try
        {
            Marshal.StructureToPtr(file, filePtr, false);
            var data = new TrustData
            {
                Size = (uint)Marshal.SizeOf<TrustData>(),
                UiChoice = 2, // WTD_UI_NONE
                RevocationChecks = 1, // WTD_REVOKE_NONE
                UnionChoice = 1, // WTD_CHOICE_FILE
                File = filePtr,
                StateAction = 0, // WTD_STATEACTION_IGNORE
                ProviderFlags = 0x40, // WTD_REVOCATION_CHECK_CHAIN
            };
            var action = VerifyAction;
            // Zero means the signature verified; any other code, including the one for an unsigned
            // file, makes the file invalid.
            return WinVerifyTrust(nint.Zero, ref action, ref data) == 0;
        }
        finally
        {
            // DestroyStructure frees the unmanaged string that StructureToPtr created for
            // FilePath, so it must run before the block itself is released.
            Marshal.DestroyStructure<FileInfo>(filePtr);
            Marshal.FreeHGlobal(filePtr);
        }
    }
}
