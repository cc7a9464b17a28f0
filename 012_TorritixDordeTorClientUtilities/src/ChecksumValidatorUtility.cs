using Torritix.DordeTor.Client.Logger;
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace Torritix.DordeTor.Client.Utilities
{
    public static class ChecksumValidatorUtility
    {
        /// <summary>
        /// Logger shared by all static members.
        /// </summary>
        private static readonly ILogger logger = LogManager.GetLogger(typeof(ChecksumValidatorUtility));

        /// <summary>
        /// Get a Checksum digest for given string.
        /// A Checksum digest is a random-looking collection of bytes produced by a one-way hash algorithm.
        /// </summary>
        /// <param name="input">Input whose Checksum digest is to be calculated.</param>
        public static string GetCheckSumValue(string input)
        {
            // Hashes the UTF-8 bytes of the input with SHA-256. A null input throws.
            byte[] hashBytes = SHA256.HashData(Encoding.UTF8.GetBytes(input));
            // SHA-256 yields 32 bytes, which become 64 lowercase hex characters.
            return ToHex(hashBytes);
        }

        /// <summary>
        /// Returns the certificate from the store.
        /// </summary>
        public static X509Certificate2 GetCertFromStore()
        {
            using (X509Store store = new X509Store(StoreName.Root, StoreLocation.LocalMachine))
            {
                store.Open(OpenFlags.ReadOnly);
                // The first certificate whose issuer contains the substring wins. Store order
                // decides which one is used if several match.
                foreach (X509Certificate2 certificate in store.Certificates)
                {
                    if (certificate.Issuer.Contains("CN=DordeTor"))
                    {
                        // Returning inside the using block still disposes the store, even though
                        // Close below is skipped.
                        return certificate;
                    }
                }
                store.Close();
                return null;
            }
        }

        /// <summary>
        /// Verify data against a signature.
        /// </summary>
        /// <param name="inputChecksum">The input checksum</param>
        /// <param name="signedInput">The signed input as string</param>
        public static bool VerifyData(string inputChecksum, string signedInput)
        {
            try
            {
                logger.Info("Verify Checksum.");

                // Get byte data of the checksum string.
                byte[] inputBytes = GetOneWayHash(inputChecksum);

                // Get byte array from signature string.
                byte[] signedInputBytes = GetByteDataFromSignature(signedInput);

                // Get certificate and public key used for decrypting.
                X509Certificate2 certificate = GetCertFromStore();
                // Without a matching root certificate, every verification fails.
                if (certificate != null)
                {
                    using RSA rsa = certificate.GetRSAPublicKey();

                    // Verify signature against the one-way hash of the original
                    // string (decrypt the signature).
                    return rsa.VerifyData(inputBytes, signedInputBytes, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                }
                return false;
            }
            catch (Exception ex)
            {
                logger.Error("Error in verifying data " + ex.Message);
                // Any exception yields false, so a malformed input reads the same as a bad
                // signature.
                return false;
            }
        }

        #region Self-Defined Utility Methods

        /// <summary>
        /// Convert byte data to a hexadecimal string.
        /// </summary>
        /// <param name="bytes">Byte data.</param>
        /// <returns>Return a hexadecimal string.</returns>
        private static string ToHex(byte[] bytes)
        {
            // Break the data up into groups of 2 and then what ever group we get, convert it to hex and return.
            StringBuilder str = new StringBuilder(bytes.Length * 2);
            for (int i = 0; i < bytes.Length; i++)
            {
                // "x2" pads each byte to two lowercase hex digits, so 0x0A becomes "0a".
                str.Append(bytes[i].ToString("x2"));
            }
            return str.ToString();
        }

        /// <summary>
        /// Convert a serialized string into byte.
        /// </summary>
        /// <param name="signatureString">The serialized string representing the signed data.</param>
        /// <returns>The byte data represented by string.</returns>
        private static byte[] GetByteDataFromSignature(string signatureString)
        {
            // An empty string decodes to an empty array, which then fails verification.
            return Convert.FromBase64String(signatureString);
        }

        /// <summary>
        /// Get the UTF-8 byte data of the given checksum string
        /// </summary>
        /// <param name="checksum">Checksum string.</param>
        /// <returns>Return the UTF-8 byte data of the string.</returns>
        public static byte[] GetOneWayHash(string checksum)
        {
            // Despite its name, this only encodes the string to UTF-8; it does not hash it.
            return System.Text.Encoding.UTF8.GetBytes(checksum);
        }

        #endregion
    }
}
