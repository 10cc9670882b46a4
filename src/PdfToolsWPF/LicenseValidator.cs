/*
 * Checks keys of the form PREFIX-XXXX-XXXX-XXXXXXXX-XXXXXXXX by recomputing an HMAC-SHA256 tag
 * over the first three groups and comparing it with the last two groups. IsProUnlocked reads a key
 * file, checks it through VerifyKey, and caches the outcome; InvalidateCache makes the next call
 * read the file again.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace PdfToolsWPF
{
    // ── Ed25519-independent HMAC-SHA256 license validation ───────────────────
    internal static class LicenseValidator
    {
        // XOR-scrambled secret.
        // Not cryptographically hidden, but prevents casual string-grep extraction.
        private static readonly byte[] _enc = {
            /* LICENSE_SECRET_PLACEHOLDER: XOR-scrambled secret bytes */
        };
        /// <summary>
        /// Recovers the HMAC key by XORing each stored byte with a fixed byte and decoding the
        /// result as UTF-8, and does this again on every access.
        /// </summary>
        private static string Secret
        {
            get
            {
                var d = new byte[_enc.Length];
                for (int i = 0; i < d.Length; i++) d[i] = (byte)(_enc[i] ^ 0x5A);
                return Encoding.UTF8.GetString(d);
            }
        }

        // ── In-session cache — avoids repeated file reads per operation ───────
        private static bool _cacheValid;
        private static bool _cachedResult;

        internal static void InvalidateCache() => _cacheValid = false;

        internal static bool IsProUnlocked(string licensePath)
        {
            // Once set, the cached answer is returned for any path argument until InvalidateCache
            // runs.
            if (_cacheValid) return _cachedResult;
            try
            {
                if (!File.Exists(licensePath))
                {
                    _cachedResult = false;
                    _cacheValid   = true;
                    return false;
                }
                string raw = File.ReadAllText(licensePath).Trim();
                // An empty file counts as unlicensed, and read errors reach the catch and are
                // cached as false.
                _cachedResult = !string.IsNullOrWhiteSpace(raw) && VerifyKey(raw);
            }
            catch { _cachedResult = false; }
            _cacheValid = true;
            return _cachedResult;
        }

        internal static bool VerifyKey(string key)
        {
            try
            {
                // A null key throws here and the catch returns false.
                key = key.ToUpper().Trim().Replace(" ", "").Replace("\t", "");
                // Dùng split thường, không dùng regex
                var parts = key.Split('-');
                if (parts.Length != 5 || (parts[0] != "PDFT" && parts[0] != "ALL")) return false;
                // Group lengths of 4, 4, 8 and 8 leave a 16-character tag.
                if (parts[1].Length != 4 || parts[2].Length != 4 || parts[3].Length != 8 || parts[4].Length != 8) return false;

                string email = $"{parts[0]}-{parts[1]}-{parts[2]}";
                string given = (parts[3] + parts[4]);

                using var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(Secret));
                // Hex digits after dash removal; the first 16 are the HMAC's first 8 bytes. For
                // example, PDFT-AB12-CD34-0011AABB-2233CCDD passes only if the HMAC of
                // PDFT-AB12-CD34 starts with 0011AABB2233CCDD.
                var hash = BitConverter.ToString(hmac.ComputeHash(Encoding.UTF8.GetBytes(email)))
                           .Replace("-", "").Substring(0, 16).ToUpper();

                return string.Equals(hash, given, StringComparison.OrdinalIgnoreCase);
            }
            catch { return false; }
        }
    }
}
