using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Security;

namespace Torritix.DordeTor.Client.Utilities
{
    /// <summary>
    /// String helpers for paths, proxy credentials and comparisons.
    /// </summary>
    public static class ExtensionUtility
    {
        /// <summary>
        /// The path without the characters a path may not hold; empty for a null or blank path or
        /// when nothing is left, which callers take as "skip".
        /// </summary>
        public static string ToSafeFileName(this string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                return string.Empty;
            }

            char[] invalidChars = Path.GetInvalidPathChars();
            string safePath = new string(path.Where(c => !invalidChars.Contains(c)).ToArray());
            return string.IsNullOrWhiteSpace(safePath) ? string.Empty : safePath;
        }

        /// <summary>
        /// False for a null or blank path, for one holding a character a path may not hold (on every
        /// platform: control characters, quotes, wildcards and redirection), and for one that climbs
        /// out of its folder through a ".." segment.
        /// </summary>
        public static bool IsValidFilePath(this string path)
        {
            if (string.IsNullOrWhiteSpace(path) || path.Any(c => char.IsControl(c) || "\"<>|?*".Contains(c)) || path.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
            {
                return false;
            }

            return !path.Split('\\', '/').Any(segment => segment.Trim() == "..");
        }

        public static SecureString ToSecureString(this string value)
        {
            var secureString = new SecureString();
            foreach (char c in value ?? string.Empty)
            {
                secureString.AppendChar(c);
            }

            secureString.MakeReadOnly();
            return secureString;
        }

        public static string SecureStrToString(this SecureString value)
        {
            if (value == null)
            {
                return string.Empty;
            }

            IntPtr buffer = Marshal.SecureStringToGlobalAllocUnicode(value);
            try
            {
                return Marshal.PtrToStringUni(buffer) ?? string.Empty;
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(buffer);
            }
        }

        /// <summary>
        /// The URL-decoded text (a proxy address may arrive encoded).
        /// </summary>
        public static string ToDecodedString(this string value)
        {
            return WebUtility.UrlDecode(value);
        }

        /// <summary>
        /// The domain of a "DOMAIN\user" entry; a plain entry is the domain itself.
        /// </summary>
        public static string GetProxyDomain(this string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            int separator = value.IndexOf('\\');
            return separator < 0 ? value : value.Substring(0, separator);
        }

        /// <summary>
        /// The user of a "DOMAIN\user" entry; a plain entry is the user itself.
        /// </summary>
        public static string GetProxyUserName(this string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            int separator = value.IndexOf('\\');
            return separator < 0 ? value : value.Substring(separator + 1);
        }

        public static bool EqualsIgnoreCase(this string value, string other)
        {
            return string.Equals(value, other, StringComparison.OrdinalIgnoreCase);
        }
    }
}
