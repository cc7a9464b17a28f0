using System;
using System.Security.Cryptography;
using System.Text;
using Torritix.DordeTor.Client.DomainModel;
using Torritix.DordeTor.Client.Logger;
using System.Security.Cryptography.X509Certificates;
using System.Linq;
using System.IO;
using System.Security.Principal;
using System.Text.Json;

namespace Torritix.DordeTor.Client.SecurityHelper
{
	/// <summary>
	/// AES-CBC over strings with text keys. The IV is taken from the first 16 characters of the
	/// user key, so encrypting and decrypting must use the same user key.
	/// </summary>
	public class EncryptionDecryption : IEncryptionDecryption
  {
    /// <summary>
    /// Generates a random guid for initialization vector.
    /// </summary>
    /// <param name="value">Guid key</param>
    public string GenerateGuid(string value) => string.IsNullOrEmpty(value) ? Guid.NewGuid().ToString().Replace("-", "").Substring(0, 16) :
        value.Replace("-", "").Substring(0, 16);

    /// <summary>
    /// Generates secure key
    /// </summary>
    /// <returns>RSAParametersKey </returns>
    public string GenerateRandomSecureKey()
    {
      Logger.Info("Generating RSAParameters key secure key");

      using (RSA rsaProvider = new RSACryptoServiceProvider())
      {
        // ToXmlString(true) includes the private parameters, so the returned XML holds the whole
        // key pair.
        return rsaProvider.ToXmlString(true);
      }
    }

    /// <summary>
    /// Helper function to encrypt text.
    /// </summary> 
    /// <param name="plainText">Plain text to be encrypted.</param>
    /// <param name="key">Key to be encrypted along with the plain text.</param>
    /// <param name="userKey">User key that is passed as cipher text from data request.</param>
    /// <returns>cipher text</returns>
    public string EncryptString(string plainText, string key, string userKey)
    {
      // Blank input gives null rather than an empty cipher text, so callers must accept null.
      if (String.IsNullOrWhiteSpace(plainText))
        return null;

      // Create an encryptor to perform the stream transform.
      byte[] encryptedBytes = null;

      using (Aes aes = Aes.Create())
      {
        Logger.Info("preparing aes object for encryption");
        // Setting Key throws unless the ASCII key text is 16, 24 or 32 characters long.
        aes.Key = Encoding.ASCII.GetBytes(key);

        aes.Mode = CipherMode.CBC;
        // The IV must be exactly 16 bytes, so userKey needs at least 16 characters.
        aes.IV = Encoding.ASCII.GetBytes(userKey.Substring(0, 16));
        ICryptoTransform encryptor = aes.CreateEncryptor(aes.Key, aes.IV);

        // Create the streams used for encryption.
        using (MemoryStream msEncrypt = new MemoryStream())
        {
          using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
          {
            using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
            {
              //Write all data to the stream.
              Logger.Info("AES encryption");
              swEncrypt.Write(plainText);
            }
            // This read comes after the writer is disposed. Disposal flushes the CryptoStream,
            // which writes the final padded block; reading earlier would lose it.
            encryptedBytes = msEncrypt.ToArray();
          }
        }
      }

      // Return the encrypted bytes from the memory stream, in base64 string format.
      return Convert.ToBase64String(encryptedBytes);
    }

    #region Public Methods
    /// <summary>
    /// Function to decrypt a cipher text.
    /// </summary>
    /// <param name="cipherText">Cipher text to be decrypted.</param>
    /// <param name="key">Key corresponding to the value that was encrypted in the cipher text.</param>
    /// <param name="userKey">User key that is passed as cipher text from data request.</param>
    /// <returns>Decrypted text</returns>
    public string DecryptString(string cipherText, string key, string userKey)
    {
      if (String.IsNullOrWhiteSpace(cipherText))
        return null;
      // Create an decryptor to perform the stream transform.
      Logger.Info("Create AES decryptor");
      string returnVal = string.Empty;

      using (Aes aes = Aes.Create())
      {
        Logger.Info("preparing aes object for decryption");
        aes.Key = Encoding.ASCII.GetBytes(key);

        aes.Mode = CipherMode.CBC;
        // Key and IV must match those passed to EncryptString, or ReadToEnd throws
        // CryptographicException or returns garbled text.
        aes.IV = Encoding.ASCII.GetBytes(userKey.Substring(0, 16));
        ICryptoTransform decryptor = aes.CreateDecryptor(aes.Key, aes.IV);

        // Create the streams used for decryption.
        byte[] bytes = Convert.FromBase64String(cipherText);
        using (MemoryStream msDecrypt = new MemoryStream(bytes))
        {
          using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
          {
            using (StreamReader srDecrypt = new StreamReader(csDecrypt))
            {
              // Read the decrypted bytes from the decrypting stream and place them in a string.
              returnVal = srDecrypt.ReadToEnd();
            }
          }
        }
      }
      return returnVal;
    }

    /// <summary>
    /// This function is used to decrypt using SHA1.
    /// </summary>
    /// <param name="cipherText">Cipher Text</param>
    /// <param name="key">Key</param>
    /// <returns>Decrypted Text</returns>
    public string DecryptStringUsingSHA1(string cipherText, string key, string userKey)
    {
      //AES doesn't support IV length greater that 16. Hence taking substring.
      string guid = GenerateGuid(userKey).Substring(0, 16);
      var bKey = Encoding.ASCII.GetBytes(key);
      using (SHA1 sha = SHA1.Create())
      {
        // The key is the first 16 bytes of the 20-byte SHA-1 digest of the key text. This always
        // gives AES-128, whatever the key text's length.
        var sha1 = sha.ComputeHash(bKey);
        byte[] finalKey = new byte[16];
        Array.Copy(sha1, finalKey, 16);

        // The IV is the 16 ASCII characters that GenerateGuid returns for userKey.
        byte[] iv = Encoding.ASCII.GetBytes(guid);

        // Check arguments.
        if (cipherText == null || cipherText.Length <= 0)
          throw new ArgumentNullException("cipherText");
        if (finalKey == null || finalKey.Length <= 0)
          throw new ArgumentNullException("key");
        if (iv == null || iv.Length <= 0)
          throw new ArgumentNullException("iv");

        // Declare the string used to hold the decrypted text.  
        string plaintext = null;
        using (Aes aesAlg = Aes.Create())
        {
          Logger.Info("preparing aes object for decryption");
          // Set the mode, padding and the key.  
          aesAlg.Padding = PaddingMode.Zeros;
          // With zero padding no padding check runs, so trailing zero bytes of the last block come
          // back as '\0' characters.
          aesAlg.Mode = CipherMode.CBC;
          aesAlg.Key = finalKey;

          aesAlg.IV = iv;
          // Create a decryptor to perform the stream transform.  
          ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);

          // Create the streams used for decryption.  
          using (MemoryStream msDecrypt = new MemoryStream(Convert.FromBase64String(cipherText)))
          {
            using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor,
            CryptoStreamMode.Read))
            {
              using (StreamReader srDecrypt = new StreamReader(csDecrypt))
              {
                // Read the decrypted bytes from the decrypting stream and place them in a string.  
                plaintext = srDecrypt.ReadToEnd();
              }
            }
          }
        }
        return plaintext;
      }
    }

    #endregion

    #region private 
    /// <summary>
    /// Logger
    /// </summary>
    private static readonly ILogger Logger = LogManager.GetLogger(typeof(EncryptionDecryption));
    #endregion
  }
}
