using Torritix.DordeTor.Client.Logger;
using System;
using System.Security.Cryptography;
using System.Text;

namespace Torritix.DordeTor.Client.SecurityHelper
{
    /// <summary>
    /// Encryption/Decryption for the AES algorithm.
    /// </summary>
    public class AesGcmEncryptionDecryption : IAesGcmEncryptionDecryption
    {
        private readonly ILogger Logger = LogManager.GetLogger(typeof(AesGcmEncryptionDecryption));

        /// <summary>
        /// Tag length for Authentication. Max value accepted is 128bits. Do not change.
        /// </summary>
        private readonly int TAG_LENGTH_BIT = 128;

        /// <summary>
        /// Init vector length.Max value accepted is 96bits. Do not change.
        /// </summary>
        private readonly int IV_LENGTH_BYTE = 12;

        /// <summary>
        /// Length for Salt. Do not change.
        /// </summary>
        private readonly int SALT_LENGTH_BYTE = 16;

        private readonly Encoding UTF_8 = Encoding.UTF8;

        /// <summary>
        /// Encrypts plainTextString with AesGcm algorithm using symmetricKey and returns a base64 encoded string
        /// </summary>
        /// <param name="plainText">Plain text message to be encrypted</param>
        /// <param name="symmetricKey">Key used for validation</param>
        /// <returns>Returns the encrypted message</returns>
        public string Encrypt(string plainText, string symmetricKey)
        {
            try
            {
                byte[] plainTextBytes = UTF_8.GetBytes(plainText);

                // A fresh random PBKDF2 salt per call means the same password yields a different AES
                // key for every message.
                var salt = GetRandomNonce(SALT_LENGTH_BYTE);

                // A fresh random 12-byte IV per call keeps each key and IV pair unique, which GCM
                // needs.
                var iv = GetRandomNonce(IV_LENGTH_BYTE);

                using (var aesGcm = new AesGcm(GetAesKeyFromPassword(symmetricKey, salt), AesGcm.TagByteSizes.MaxSize))
                {
                    byte[] cipherTextBytes = new byte[plainTextBytes.Length];
                    byte[] tag = new byte[TAG_LENGTH_BIT / 8];

                    aesGcm.Encrypt(iv, plainTextBytes, cipherTextBytes, tag);

                    // Output layout is IV(12) + salt(16) + ciphertext + tag(16); Decrypt slices in
                    // exactly this order, so both must change together. Example: a 5-byte
                    // plaintext gives 49 bytes, which is 68 Base64 characters.
                    byte[] encryptedDataByte = new byte[iv.Length + salt.Length + cipherTextBytes.Length + tag.Length];

                    Buffer.BlockCopy(iv, 0, encryptedDataByte, 0, iv.Length);
                    Buffer.BlockCopy(salt, 0, encryptedDataByte, iv.Length, salt.Length);
                    Buffer.BlockCopy(cipherTextBytes, 0, encryptedDataByte, iv.Length + salt.Length, cipherTextBytes.Length);
                    Buffer.BlockCopy(tag, 0, encryptedDataByte, iv.Length + salt.Length + cipherTextBytes.Length, tag.Length);

                    return Convert.ToBase64String(encryptedDataByte);
                }
            }
            catch (Exception e)
            {
                Logger.Error("Error while encrypting: " + e.Message);
                Logger.Debug("Error while encrypting: " + e.StackTrace);
                // Callers get null on any failure, including a null plaintext or a bad password.
                return null;
            }
        }

        /// <summary>
        /// Decrypts c with AesGcm algorithm using symmetricKey and returns plain text
        /// </summary>
        /// <param name="cText">encrypted message to be decrypted</param>
        /// <param name="symmetricKey">Key used for validation</param>
        /// <returns>Returns decrypted string</returns>
        public string Decrypt(string cText, string symmetricKey)
        {
            try
            {
                byte[] encryptedDataByte = Convert.FromBase64String(cText);
                byte[] iv = new byte[IV_LENGTH_BYTE];
                byte[] salt = new byte[SALT_LENGTH_BYTE];
                byte[] tag = new byte[TAG_LENGTH_BIT / 8];
                // Input shorter than 44 bytes makes this length negative and throws, which the
                // catch turns into null.
                byte[] cipherTextBytes = new byte[encryptedDataByte.Length - iv.Length - tag.Length - salt.Length];

                Buffer.BlockCopy(encryptedDataByte, 0, iv, 0, iv.Length);
                Buffer.BlockCopy(encryptedDataByte, iv.Length, salt, 0, salt.Length);
                Buffer.BlockCopy(encryptedDataByte, iv.Length + salt.Length, cipherTextBytes, 0, cipherTextBytes.Length);
                Buffer.BlockCopy(encryptedDataByte, iv.Length + salt.Length + cipherTextBytes.Length, tag, 0, tag.Length);

                using (var aesGcm = new AesGcm(GetAesKeyFromPassword(symmetricKey, salt), AesGcm.TagByteSizes.MaxSize))
                {
                    byte[] plainTextBytes = new byte[cipherTextBytes.Length];
                    // Throws if the tag does not match, which happens with a wrong password or
                    // altered data, so nothing unauthenticated is returned.
                    aesGcm.Decrypt(iv, cipherTextBytes, tag, plainTextBytes);

                    return UTF_8.GetString(plainTextBytes);
                }
            }
            catch (Exception e)
            {
                Logger.Error("Error while decrypting: " + e.Message);
                Logger.Debug("Error while decrypting: " + e.StackTrace);
                return null;
            }
        }

        private static byte[] GetAesKeyFromPassword(string password, byte[] salt)
        {
            // Changing the iteration count, hash or 32-byte key length makes earlier ciphertexts
            // undecryptable.
            int iterations = 65536;
            return Rfc2898DeriveBytes.Pbkdf2(password, salt, iterations, HashAlgorithmName.SHA256, 32);
        }

        private static byte[] GetRandomNonce(int numBytes)
        {
            return RandomNumberGenerator.GetBytes(numBytes);
        }
    }
}
