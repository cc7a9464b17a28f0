using System;
using System.Text.RegularExpressions;

namespace Torritix.Pla.LogFile.Capture.SDK.Exceptions
{
    /// <summary>
    /// Masks the secrets an exception may carry (keys, secrets, HMACs, tokens, SAS signatures,
    /// passwords and URI credentials) before it is written to the SDK log.
    /// </summary>
    internal static class ExceptionAnalyzer
    {
        private const string Mask = "***";

        // name=value or name: value, e.g. "sig=abc", "Token: abc", "PlatinumHmac=abc".
        private static readonly Regex SecretPair = new Regex(
            @"(?<name>\b\w*(?:key|secret|hmac|token|sig|signature|password|pwd)\b)(?<sep>\s*[=:]\s*)(?<value>[^\s&;,'""|]+)",
            RegexOptions.IgnoreCase | RegexOptions.Compiled);

        // user:password@ in a URI, e.g. a proxy address.
        private static readonly Regex UriCredentials = new Regex(@"(?<scheme>://)[^/\s@]+@", RegexOptions.Compiled);

        /// <summary>
        /// Returns the exception's full text (messages, inner exceptions and stack) with secrets
        /// masked, or null for a null exception.
        /// </summary>
        internal static string HideSensitiveData(Exception exception)
        {
            if (exception == null) return null;

            var text = SecretPair.Replace(exception.ToString(), m => m.Groups["name"].Value + m.Groups["sep"].Value + Mask);
            return UriCredentials.Replace(text, "${scheme}" + Mask + "@");
        }
    }
}
