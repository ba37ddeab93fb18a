/*
 * Keeps per-user app data under the local application data folder: DPAPI-protected session and
 * database passphrase files, plus store directories chosen by a pointer file. NewStorePath writes
 * a fresh name to store-name.txt, which StorePath and CleanStores read back through
 * CurrentStoreName. Read and Write both use CurrentUser scope, so the files decrypt only for the
 * same Windows user.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace SyreVik {
    internal static class SessionStore
    {
        public static string Root { get; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            "SyreVik");

        private const string SessionFile = "session.bin";
        private const string DatabaseFile = "database.bin";
        private const string StoreNameFile = "store-name.txt";

        public static string StorePath => Path.Combine(Root, CurrentStoreName());

        public static string NewStorePath()
        {
            // Keeps 12 hex characters of a dashless GUID after the store- prefix.
            var name = "store-" + Guid.NewGuid().ToString("N")[..12];
            Directory.CreateDirectory(Root);
            File.WriteAllText(Path.Combine(Root, StoreNameFile), name);
            return Path.Combine(Root, name);
        }

        // Store directories are namespaced "store*": CleanStores must never
        // touch session.bin, database.bin or store-name.txt.
        public static void CleanStores()
        {
            if (!Directory.Exists(Root)) return;
            var current = CurrentStoreName();
            foreach (var directory in Directory.GetDirectories(Root, "store*"))
            {
                if (Path.GetFileName(directory) == current) continue;
                // Directories younger than two minutes are kept, so one created 90 seconds ago
                // survives this pass.
                if (DateTime.UtcNow - Directory.GetCreationTimeUtc(directory) < TimeSpan.FromMinutes(2)) continue;
                // Locked or inaccessible directories are skipped and left for a later call.
                try { Directory.Delete(directory, recursive: true); }
                catch (Exception e) when (e is IOException or UnauthorizedAccessException) { }
            }
        }

        static string CurrentStoreName()
        {
            try
            {
                var pointer = Path.Combine(Root, StoreNameFile);
                var name = File.Exists(pointer) ? File.ReadAllText(pointer).Trim() : "";
                // Falls back to store when the pointer file is missing or empty, lacks the store
                // prefix, or has invalid file name characters, so the result never holds a path
                // separator.
                return name.StartsWith("store") && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0
                    ? name
                    : "store";
            }
            catch (IOException) { return "store"; }
        }

        public static string? LoadSession() => Read(SessionFile);
        public static void SaveSession(string session) => Write(SessionFile, session);

        public static string DatabasePassphrase()
        {
            var stored = Read(DatabaseFile);
            // The first call creates the passphrase from 32 random bytes, stored as 44 Base64
            // characters. If the file cannot be decrypted, Read returns null and a new passphrase
            // overwrites it.
            if (stored is not null) return stored;
            var value = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32));
            Write(DatabaseFile, value);
            return value;
        }

        /// <summary>
        /// Store directories and store-name.txt are not removed here.
        /// </summary>
        public static void Clear()
        {
            Delete(SessionFile);
            Delete(DatabaseFile);
        }

        static string? Read(string name)
        {
            var path = Path.Combine(Root, name);
            if (!File.Exists(path)) return null;
            try
            {
                var protectedBytes = File.ReadAllBytes(path);
                var bytes = ProtectedData.Unprotect(protectedBytes, null, DataProtectionScope.CurrentUser);
                return Encoding.UTF8.GetString(bytes);
            }
            catch (CryptographicException)
            {
                // A corrupt file, or one protected for another user, reads as missing instead of
                // throwing.
                return null;
            }
        }

        static void Write(string name, string value)
        {
            Directory.CreateDirectory(Root);
            var plain = Encoding.UTF8.GetBytes(value);
            var protectedBytes = ProtectedData.Protect(plain, null, DataProtectionScope.CurrentUser);
            File.WriteAllBytes(Path.Combine(Root, name), protectedBytes);
        }

        static void Delete(string name)
        {
            var path = Path.Combine(Root, name);
            if (File.Exists(path)) File.Delete(path);
        }
    }
}
