/*
 * Provides AES encryption and decryption through the algorithm instance that Aes.Create returns
 * for the configured provider name, with key size and cipher mode fixed at construction and
 * PadMode adjustable afterwards. Each call creates and disposes its own algorithm instance, so
 * instances share no crypto state between calls. Encrypt can generate the key and IV itself and
 * hands them back through its ref parameters. Decrypt must then be given that same key and IV,
 * with the same mode and padding, to recover the data.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using Torritix.Client.Framework.Security.Interfaces;

namespace Torritix.Client.Framework.Security
{
    /// <summary>
    /// This class provides FIPS compatible AES encryption / decryption using the sytem provided 
    /// FIPS compatible AES encyption library.
    /// 
    /// The AES implementation will return the same results as AESManaged for keys of length 128, 192 and 256 
    /// when both implementations are configured for ECB or CBC mode. While the implementations behave the same 
    /// for keys of length 128, 192 and 256, AESCryptoServiceProvider should be preferred over AESManaged 
    /// because of its FIPS compliance.
    /// 
    /// </summary>
    [System.Runtime.Versioning.SupportedOSPlatform("windows")]
    public class FipsAes
    {
        /// <summary>
        /// Key sizes in bits; 128, 192 and 256 give keys of 16, 24 and 32 bytes.
        /// </summary>
        public const int KEY_SIZE_128 = 128;
        public const int KEY_SIZE_192 = 192;
        public const int KEY_SIZE_256 = 256;

        /// <summary>
        /// initialization contructor
        /// </summary>
        public FipsAes(int keySize = KEY_SIZE_256, CipherMode cipherMode = CipherMode.CBC)
        {
            // The constructor always overwrites the field initializers below, and PadMode starts
            // as Zeros but can be changed later through its setter.
            KeySize = keySize;
            CipherMode = cipherMode;
            PadMode = PaddingMode.Zeros;
        }

        /// <summary>
        /// Generate a random key
        /// </summary>
        /// <returns>byte[]</returns>
        public SecureByteArray GenerateRandomKey()
        {
            SecureByteArray key = null;

            // A fresh instance is used per call. Setting KeySize before GenerateKey makes the key
            // KeySize/8 bytes long, so 256 gives 32 bytes.
            using (var aesAlgorithm = Aes.Create(AesAlgorithm.AesCryptoServiceProvider.Name()))
            {
                aesAlgorithm.Mode = CipherMode;
                aesAlgorithm.KeySize = KeySize;
                aesAlgorithm.GenerateKey();
                key = new SecureByteArray(aesAlgorithm.Key);
            }

            return key;
        }

        public PinnedArray<byte> Encrypt(PinnedArray<byte> plaintext, ref SecureByteArray key, ref PinnedArray<byte> IV)
        {
            PinnedArray<byte> encryptedData = null;
            using (var aesAlgorithm = Aes.Create(AesAlgorithm.AesCryptoServiceProvider.Name()))
            {
                aesAlgorithm.KeySize = KeySize;
                aesAlgorithm.Mode = CipherMode;
                aesAlgorithm.Padding = PadMode;

                // A null key is replaced by a generated one and handed back through the ref
                // parameter; the caller must keep it, because Decrypt needs the same key.
                if (key == null) // generate a key
                {
                    aesAlgorithm.GenerateKey();
                    key = new SecureByteArray(aesAlgorithm.Key);
                }
                else
                {
                    // Assigning the key resets the algorithm's key size to the key's own length,
                    // so a 16-byte key encrypts as AES-128 even when KeySize is 256.
                    aesAlgorithm.Key = key.ToDecryptedBytes(DataProtectionScope.LocalMachine).Data;
                }

                // A null IV is generated (one 16-byte AES block) and returned by ref the same way
                // as the key; Decrypt needs it too.
                if (IV == null)
                {
                    aesAlgorithm.GenerateIV();
                    IV = new PinnedArray<byte>(aesAlgorithm.IV);
                }
                else
                {
                    aesAlgorithm.IV = IV.Data;
                }

                using (ICryptoTransform encryptor = aesAlgorithm.CreateEncryptor())
                {
                    // memoryStream is set to null once the CryptoStream owns it, so the finally
                    // block disposes it only if the CryptoStream constructor threw. Disposing the
                    // CryptoStream disposes the inner stream.
                    MemoryStream memoryStream = null;
                    try
                    {
                        memoryStream = new MemoryStream();
                        using (var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                        {
                            MemoryStream tempStream = memoryStream;
                            memoryStream = null;
                            cryptoStream.Write(plaintext.Data, 0, plaintext.Length);
                            // The final block must be flushed before ToArray, or the last partial
                            // block would be missing. The check avoids a second FlushFinalBlock,
                            // which throws. With Zeros padding a 20-byte plaintext becomes 32
                            // bytes, and a 32-byte plaintext stays 32 bytes.
                            if (!cryptoStream.HasFlushedFinalBlock)
                            {
                                cryptoStream.FlushFinalBlock();
                            }

                            encryptedData = new PinnedArray<byte>(tempStream.ToArray());
                        }
                    }
                    finally
                    {
                        memoryStream?.Dispose();
                    }
                }
            }
            return encryptedData;
        }

        /// <summary>
        /// Returns a decrypted instance of PinnedArray 
        /// This assumes that the encrypted data was encrpyted with the above Encrypt function.
        /// </summary>
        /// <param name="encryptedData">encrypted data</param>
        /// <param name="key">AES key</param>
        /// <param name="IV">IV for AES</param>
        /// <returns>PinnedArray</returns>
        public PinnedArray<byte> Decrypt(PinnedArray<byte> encryptedData, SecureByteArray key, PinnedArray<byte> IV)
        {
            // A missing key throws, while null encryptedData simply returns null without creating
            // an algorithm instance.
            if (key == null)
            {
                throw new ArgumentNullException(nameof(key));
            }

            PinnedArray<byte> decryptedData = null;
            if (encryptedData != null)
            {
                using (var aesAlg = Aes.Create(AesAlgorithm.AesCryptoServiceProvider.Name()))
                {
                    aesAlg.Mode = CipherMode;
                    // No KeySize is set here; the assigned key's length decides it. Mode and
                    // PadMode must match the values Encrypt used.
                    aesAlg.Key = key.ToDecryptedBytes(DataProtectionScope.LocalMachine).Data;
                    aesAlg.Padding = PadMode;
                    // In ECB mode no IV is used.
                    if (IV != null)
                    {
                        aesAlg.IV = IV.Data;
                    }

                    using (ICryptoTransform decryptor = aesAlg.CreateDecryptor())
                    {
                        MemoryStream memoryStream = null;
                        try
                        {
                            // The same ownership handoff as in Encrypt: after the CryptoStream
                            // takes the stream, the finally block no longer disposes it.
                            memoryStream = new MemoryStream(encryptedData.Data);
                            using (CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
                            {
                                memoryStream = null;
                                // The output buffer takes the ciphertext's length and Zeros
                                // padding is not stripped: a 20-byte plaintext encrypted to 32
                                // bytes decrypts to 32 bytes ending in 12 zero bytes.
                                byte[] data = new byte[encryptedData.Length];
                                int totalRead = 0;
                                int bytesRead;
                                // Read can return fewer bytes than requested, so the loop repeats
                                // until the buffer is full or Read returns 0 at end of stream; any
                                // unfilled tail stays zero.
                                while (totalRead < data.Length && (bytesRead = cryptoStream.Read(data, totalRead, data.Length - totalRead)) > 0)
                                {
                                    totalRead += bytesRead;
                                }
                                decryptedData = new PinnedArray<byte>(data);
                            }
                        }
                        finally
                        {
                            memoryStream?.Dispose();
                        }
                    }
                }
            }
            return decryptedData;
        }

        /// <summary>
        /// Must hold the same value for Encrypt and Decrypt of one ciphertext.
        /// </summary>
        public PaddingMode PadMode { get; set; }

        /// <summary>
        /// Fixed at construction; only Encrypt and GenerateRandomKey read KeySize.
        /// </summary>
        private readonly int KeySize = KEY_SIZE_256;
        private readonly CipherMode CipherMode = CipherMode.CBC;

    }

}
