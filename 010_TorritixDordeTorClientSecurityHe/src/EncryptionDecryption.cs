/*
 * Symmetric string encryption using AES in 8-bit CFB mode with a SHA-256 integrity hash, returned
 * as Base64. EncryptString encrypts with a fresh IV, hashes the ciphertext and writes a package of
 * one tag byte, the 16-byte IV, the 32-byte hash and then the ciphertext. DecryptString reads the
 * same offsets, rejects a wrong tag or a hash mismatch and only then decrypts.
 * DecryptStringUsingSHA1 reads a layout with a 20-byte SHA-1 hash instead. An optional user key is
 * spliced into the main key by MergeKeys before either direction, so both sides must pass the same
 * user key.
 */
using Torritix.DordeTor.Client.Logger;
using Torritix.DordeTor.Client.SecurityHelper;
using System.Security.Cryptography;

namespace Torritix.DordeTor.Client.SecurityHelper
{
    public class EncryptionDecryption : IEncryptionDecryption
    {
        /// <summary>
        /// Tag written as the first byte of every package. Decryptor is the value that byte must
        /// equal on the way back, so the two must stay equal.
        /// </summary>
        private static readonly EncryptionType Encryptor = EncryptionType.Rijndael256;
        private static EncryptionType Decryptor = EncryptionType.Rijndael256;
        private readonly ILogger Logger = LogManager.GetLogger(typeof(EncryptionDecryption));
        /// <summary>
        /// Per-instance retry count that only ever grows. Once it passes 1, every later call on
        /// this instance logs an error and returns an empty string.
        /// </summary>
        private int retryCountRandomNumber = 0;
        private const int IvLength = 16;
        private const int SHA1HashLength = 20;
        private const int SHA256HashLength = 32;

        /// <summary>
        /// Generates more secure random key using Rijndael_256 Algoritham.
        /// if there is exception occurs, Retry one more time to get the random number using Aes.
        /// </summary>
        /// <returns>Returns a secure random key of size 32 bits</returns>
        public string GenerateRandomSecureKey()
        {
            if (retryCountRandomNumber <= 1)
            {
                try
                {
                    // Setting KeySize after GenerateKey resets the key, so reading Key creates a
                    // new 192-bit key. That is 24 random bytes, which becomes 32 Base64
                    // characters, the exact key length EncryptString accepts.
                    Aes aesAlg = Aes.Create();
                    aesAlg.GenerateIV();
                    aesAlg.GenerateKey();
                    aesAlg.KeySize = 192;
                    return Convert.ToBase64String(aesAlg.Key);
                }
                catch (Exception ex)
                {
                    Logger.Error("Generate Random Number Failed with exception : " + ex.Message + " .Retrying the generation");
                    retryCountRandomNumber++;
                    GenerateRandomSecureKey();
                }
            }
            else
            {
                Logger.Error("Generate Random Number Failed more than once. The DordeTorapplication won't function as expecetd without the key");
            }
            return String.Empty;
        }

        /// <summary>
        /// Encrypts the string input using Rijndael_256 Algoritham
        /// </summary>
        /// <param name="plainText">String to be encrypted</param>
        /// <param name="key">Key used for the encryption</param>
        /// <returns>Base64 encoded string of encrypted package</returns>
        public string? EncryptString(string plainText, string key, string userKey = null)
        {
            try
            {
                // Empty or null text or key gives null rather than an exception.
                if ((string.IsNullOrEmpty(plainText)) || (string.IsNullOrEmpty(key)))
                {
                    Logger.Debug("Cannot encrypt an empty string!");
                    return null;
                }

                byte[] keyBytes = System.Text.Encoding.UTF8.GetBytes(key);
                // The key is measured in UTF-8 bytes and must be exactly 32, which selects
                // AES-256. A 32-character ASCII key passes; any non-ASCII character makes it
                // longer than 32 bytes.
                if (keyBytes.Length != SHA256HashLength)
                {
                    Logger.Error("The key used for this algorithm must be 32-bits");
                    return null;
                }
                if (!string.IsNullOrEmpty(userKey))
                {
                    byte[] userKeybytes = System.Text.Encoding.UTF8.GetBytes(userKey);
                    // Overwrites bytes of keyBytes in place, so the key actually used differs from
                    // the key passed in.
                    MergeKeys(keyBytes, userKeybytes);
                }
                byte[] plainTextBytes;
                byte[] iv;
                byte[] encryptedBytes;
                byte[] hashedBytes;

                // Encrypt the string into a byte array
                plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
                encryptedBytes = EncryptBlock(plainTextBytes, keyBytes, out iv);

                // EncryptBlock returns a one-byte array for empty input, and plainText is
                // non-empty by now, so this tests for an empty cipher result.
                if (encryptedBytes.Length == 0)
                {
                    return null;
                }

                // Hash the encrypted data
                hashedBytes = CalculatedHash(encryptedBytes);
                // Capacity is only a starting size. The hash adds 32 more bytes and the stream
                // grows to fit.
                using (MemoryStream msEncrypt = new MemoryStream(encryptedBytes.Length + EncryptionDecryption.IvLength + 1))
                {
                    using (System.IO.BinaryWriter bw = new BinaryWriter(msEncrypt))
                    {
                        // Package layout: byte 0 is the tag, bytes 1–16 are the IV, bytes 17–48
                        // are the SHA-256 of the ciphertext, and the ciphertext starts at byte 49.
                        // N ciphertext bytes give 49 + N bytes before Base64.
                        bw.Write((byte)Encryptor);
                        bw.Write(iv);
                        bw.Write(hashedBytes);
                        bw.Write(encryptedBytes);
                    }
                    return Convert.ToBase64String(msEncrypt.ToArray());
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Error occured while encrypting " + ex.Message);
            }
            return null;
        }
        /// <summary>
        /// Decrypts the string input using Rijndael_256 Algoritham
        /// </summary>
        /// <param name="cipherText">String to be be decrypted</param>
        /// <param name="key">Key used for the encryption</param>
        /// <returns>Decrypted string</returns>
        public string? DecryptString(string cipherText, string key, string userKey = null)
        {
            try
            {
                if ((string.IsNullOrEmpty(cipherText)))
                {
                    Logger.Debug("Cannot decrypt an empty string!");
                    return null;
                }
                // Here the key is measured in characters, not UTF-8 bytes as in EncryptString.
                if (key.Length != SHA256HashLength)
                {
                    Logger.Error("The key used for this algorithm must be 32 bytes");
                    return null;
                }

                byte[] keyBytes = System.Text.Encoding.UTF8.GetBytes(key);
                if (!string.IsNullOrEmpty(userKey))
                {
                    byte[] userKeybytes = System.Text.Encoding.UTF8.GetBytes(userKey);
                    MergeKeys(keyBytes, userKeybytes);
                }
                byte[] encryptedBytes = Convert.FromBase64String(cipherText);
                // Packages whose first byte is not the expected tag are rejected before any
                // slicing.
                if (encryptedBytes[0] != (int)Decryptor)
                {
                    Logger.Error("The specified string was not encrypted using Rijndael256");
                    return null;
                }
                byte[] iv = new byte[EncryptionDecryption.IvLength];
                byte[] hashedBytes = new byte[SHA256HashLength];
                // Get the ciphertext
                byte[] encryptedBlock = new byte[encryptedBytes.Length - EncryptionDecryption.IvLength - SHA256HashLength - 1];
                // Offsets 1, 17 and 49 mirror the layout written by EncryptString. A package
                // shorter than 49 bytes gives a negative array size, and the catch turns that into
                // null.
                Array.Copy(encryptedBytes, 1, iv, 0, EncryptionDecryption.IvLength);
                Array.Copy(encryptedBytes, 17, hashedBytes, 0, SHA256HashLength);
                Array.Copy(encryptedBytes, 49, encryptedBlock, 0, encryptedBlock.Length);
                // Hash the encrypted block of data and check that the hash value matches

                byte[] calculatedHash = CalculatedHash(encryptedBlock);
                // Every hash byte must match before decryption is tried, so a changed ciphertext,
                // IV-free corruption or truncation is caught here and returns null.
                for (int i = 0; i < SHA256HashLength; ++i)
                {
                    if (hashedBytes[i] != calculatedHash[i])
                    {
                        Logger.Error("The SHA-1 hash of the block does not match what the encryptor calculated.  The encrypted block is corrupt!");
                        return null;
                    }
                }
                // Decrypt the string
                byte[] decryptedBlock = DecryptBlock(encryptedBlock, keyBytes, iv);

                // A decrypted block of zero length is reported as null, not as an empty string.
                return decryptedBlock.Length > 0 ? System.Text.Encoding.UTF8.GetString(decryptedBlock) : null;
            }
            catch (Exception ex)
            {
                Logger.Error("Error occured while decrypting " + ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Decrypts the string whose integrity hash was calculated with SHA1
        /// </summary>
        public string? DecryptStringUsingSHA1(string cipherText, string key, string userKey = null)
        {
            try
            {
                if ((string.IsNullOrEmpty(cipherText)))
                {
                    Logger.Debug("Cannot decrypt an empty string!");
                    return null;
                }
                if (key.Length != SHA256HashLength)
                {
                    Logger.Error("The key used for this algorithm must be 32 bytes");
                    return null;
                }

                byte[] keyBytes = System.Text.Encoding.UTF8.GetBytes(key);
                if (!string.IsNullOrEmpty(userKey))
                {
                    byte[] userKeybytes = System.Text.Encoding.UTF8.GetBytes(userKey);
                    MergeKeys(keyBytes, userKeybytes);
                }
                byte[] encryptedBytes = Convert.FromBase64String(cipherText);
                if (encryptedBytes[0] != (int)Decryptor)
                {
                    Logger.Error("The specified string was not encrypted using Rijndael256");
                    return null;
                }
                byte[] iv = new byte[EncryptionDecryption.IvLength];
                byte[] hashedBytes = new byte[EncryptionDecryption.SHA1HashLength];
                // Get the ciphertext
                byte[] encryptedBlock = new byte[encryptedBytes.Length - EncryptionDecryption.IvLength - EncryptionDecryption.SHA1HashLength - 1];
                Array.Copy(encryptedBytes, 1, iv, 0, EncryptionDecryption.IvLength);
                Array.Copy(encryptedBytes, 17, hashedBytes, 0, EncryptionDecryption.SHA1HashLength);
                Array.Copy(encryptedBytes, 37, encryptedBlock, 0, encryptedBlock.Length);
                // Hash the encrypted block of data and check that the hash value matches
                byte[] calculatedHash;
                using (SHA1 sha = SHA1.Create())
                {
                    calculatedHash = sha.ComputeHash(encryptedBlock);
                }
                for (int i = 0; i < EncryptionDecryption.SHA1HashLength; ++i)
                {
                    if (hashedBytes[i] != calculatedHash[i])
                    {
                        Logger.Error("The SHA-1 hash of the block does not match what the encryptor calculated.  The encrypted block is corrupt!");
                        return null;
                    }
                }
                // Decrypt the string
                byte[] decryptedBlock = DecryptBlock(encryptedBlock, keyBytes, iv);

                return decryptedBlock.Length > 0 ? System.Text.Encoding.UTF8.GetString(decryptedBlock) : null;
            }
            catch (Exception ex)
            {
                Logger.Error("Error occured while decrypting " + ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Used to generate the GUID
        /// </summary>
        /// <param name="value">values used to generated the guid</param>
        /// <returns>String containg GUID, empty string for a blank value</returns>
        public string GenerateGuid(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return string.Empty;
            }
            var strValueToBytes = System.Text.Encoding.UTF8.GetBytes(value);
            var hashByte = CalculatedHash(strValueToBytes);
            return BitConverter.ToString(hashByte, 0, Math.Min(strValueToBytes.Length + 1, hashByte.Length));
        }

        /// <summary>
        /// Each call makes a new random 16-byte IV, which is returned through iv and must travel
        /// with the ciphertext. CFB with an 8-bit feedback size works byte by byte, and PKCS7
        /// padding is then added.
        /// </summary>
        private byte[] EncryptBlock(byte[] input, byte[] key, out byte[] iv)
        {
            const int blockSize = 128;
            byte[] encryptedBytes;
            if ((input == null) || (input.Length < 1))
            {
                Logger.Debug("Cannot encrypt an empty block!");
                iv = null;
                // Empty input gives a single zero byte and a null IV.
                return new byte[1]; // If the only byte is zero, it's the end of file/string
            }
            // Set up the encryption objects
            using (Aes aesCryptoProvider = Aes.Create())
            {
                aesCryptoProvider.BlockSize = blockSize;
                aesCryptoProvider.Mode = CipherMode.CFB;
                aesCryptoProvider.FeedbackSize = 8;
                aesCryptoProvider.Padding = PaddingMode.PKCS7;
                // Generate the IV
                aesCryptoProvider.GenerateIV();
                iv = aesCryptoProvider.IV;
                using (ICryptoTransform encryptor = aesCryptoProvider.CreateEncryptor(key, iv))
                {
                    using (MemoryStream msEncrypt = new MemoryStream())
                    {
                        // Disposing the CryptoStream flushes the final block and padding, so the
                        // memory stream is read only after this using block ends.
                        using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                        {
                            csEncrypt.Write(input, 0, input.Length);
                        }
                        encryptedBytes = msEncrypt.ToArray();
                    }
                }
            }
            return encryptedBytes;
        }
        /// <summary>
        /// Writes the user key's bytes into every second byte of the key, starting at index 11:
        /// positions 11, 13, 15 and so on. A 3-byte user key replaces bytes 11, 13 and 15. More
        /// than 11 bytes would run past index 31 of a 32-byte key and throw
        /// IndexOutOfRangeException, which the callers' catch turns into null.
        /// </summary>
        private static void MergeKeys(byte[] key, byte[] secureKey)
        {
            int j = 11;
            for (int i = 0; i < secureKey.Length; i++)
            {
                key[j] = secureKey[i];
                j += 2;
            }
        }
        
        /// <summary>
        /// Must use the same mode, feedback size, padding, key and IV as EncryptBlock. A mismatch
        /// usually throws a padding error when the stream is disposed.
        /// </summary>
        private byte[] DecryptBlock(byte[] encryptedBytes, byte[] key, byte[] iv)
        {
            const int blockSize = 128;
            if ((encryptedBytes == null) || (encryptedBytes.Length < 1))
            {
                Logger.Debug("Cannot decrypt an empty block!");
                return new byte[1]; // If the only byte is zero, it's the end of file/string
            }
            // An extra check on the byte length, since DecryptString checks only the character
            // count.
            if (key.Length != SHA256HashLength)
            {
                Logger.Error("The key used for this algorithm must be 256-bits");
                return new byte[1];
            }
            // Set up the decryption objects
            using (Aes aesCryptoProvider = Aes.Create())
            {
                aesCryptoProvider.BlockSize = blockSize;
                aesCryptoProvider.Mode = CipherMode.CFB;
                aesCryptoProvider.FeedbackSize = 8;
                aesCryptoProvider.Padding = PaddingMode.PKCS7;
                using (ICryptoTransform? decryptor = aesCryptoProvider.CreateDecryptor(key, iv))
                {
                    using (MemoryStream msDecrypt = new MemoryStream())
                    {
                        using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Write))
                        {
                            csDecrypt.Write(encryptedBytes, 0, encryptedBytes.Length);
                        }
                        return msDecrypt.ToArray();
                    }
                }
            }
        }

        /// <summary>
        /// SHA-256 gives 32 bytes. It is used for package integrity and for GenerateGuid.
        /// </summary>
        private static byte[] CalculatedHash(byte[] encryptedBlock)
        {
            byte[] hashedBytes;
            using (SHA256 sha = SHA256.Create())
            {
                hashedBytes = sha.ComputeHash(encryptedBlock);
            }
            return hashedBytes;
        }
    }
}
