/*
 * Builds Base64 HMAC-SHA512 signatures with a UTF-8 secret key, over either request parameters or
 * raw text, and produces random 24-character strings. GenerateHmac turns a name/value collection
 * into one canonical string and passes it to ComputeHash. The string overload of ComputeHash
 * encodes its input as UTF-8 and delegates to the byte overload.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;

namespace Torritix.Pla.LogFile.Capture.SDK.Helpers
{
    public static class HmacHelper
    {

        /// <summary>
        /// This parameter name is skipped, compared ignoring case, so a collection that carries its
        /// own signature can be signed again to check it.
        /// </summary>
        private const string HMAC_KEY_NAME = "hmac";
        private static readonly char[] _pipeCharacterArray = new[] { '|' };

        #region GenerateHmac Method
        /// <summary>
        /// Keys are sorted with the default string comparer and joined as "key=value" pairs
        /// separated by "|"; e.g. {b=2, a=1, HMAC=x} signs "a=1|b=2". A key with several values
        /// contributes them comma-joined, as NameValueCollection's indexer returns them.
        /// </summary>
        public static string GenerateHmac(string secretKey, NameValueCollection nameValueCollection)
        {
            var buffer = new StringBuilder();
            var isFirstValue = true;
            var keys = nameValueCollection.AllKeys.OrderBy(k => k);
            foreach (var key in keys)
            {
                if (string.Equals(key, HMAC_KEY_NAME, StringComparison.OrdinalIgnoreCase))
                    continue;
                if (isFirstValue)
                {
                    isFirstValue = false;
                }
                else
                {
                    buffer.Append("|");
                }

                buffer.AppendFormat("{0}={1}", key, nameValueCollection[key]);
            }
            return ComputeHash(secretKey, buffer.ToString());
        }
        #endregion GenerateHmac Method

        #region ComputeHash
        public static string ComputeHash(string secretKey, string hash)
        {
            //Convert to bytes
            var dataBytes = Encoding.UTF8.GetBytes(hash);
            return ComputeHash(secretKey, dataBytes);
        }

        /// <summary>
        /// HMAC-SHA512 yields 64 bytes, which Base64 encodes as 88 characters.
        /// </summary>
        public static string ComputeHash(string secretKey, byte[] hashBytes)
        {
            //Get Bytes
            var secretKeyBytes = Encoding.UTF8.GetBytes(secretKey);
            using (var hmac = new HMACSHA512(secretKeyBytes))
            {
                var hashOfInputBytes = hmac.ComputeHash(hashBytes);
                return Convert.ToBase64String(hashOfInputBytes);
            }
        }

        /// <summary>
        /// Each of the 24 characters is taken by index from the fixed character set using
        /// SecureRandom. The generator is disposed in finally even if drawing throws.
        /// </summary>
        public static string MakeRandomString()
        {
            SecureRandom rand = null;
            try
            {
                rand = new SecureRandom();
                var sbRet = new StringBuilder();
                for (var i = 0; i < 24; i++)
                {
                    var pos = rand.Next(0, "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz!@#$*/()-+".Length);
                    sbRet.Append("0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz!@#$*/()-+".ToCharArray()[pos]);
                }
                return sbRet.ToString();
            }
            finally
            {
                if (rand != null)
                    rand.Dispose();
            }
        }
        #endregion ComputeHash
    }
}
