/*
 * Provides static helpers for hashing, hex conversion, PBKDF2 key derivation, AES-GCM encryption
 * and random bytes, with no shared state between calls. Hashing goes through CreateHasher, which
 * builds a new HashFactory per call, and GenerateHashString hex-encodes the result with
 * ConvertToHexString. A HashType is turned into a name by upper-casing its enum name, and
 * HashTypeToHashAlgorithmName maps that name through CryptoConfig to an OID and then a
 * HashAlgorithmName for Pbkdf2Hmac. AES-GCM output is the ciphertext followed by a 16-byte tag,
 * and decryption splits input using that same layout.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Torritix.Client.Framework.Security.Interfaces;

namespace Torritix.Client.Framework.Security;

public static class CryptoHelper
{
   /// <summary>
   /// Each hex digit carries four bits, so an N-bit hash prints as N/4 characters; for example
   /// SHA-256 gives 256 / 4 = 64.
   /// </summary>
   private const int BitsPerHexDigit = 4;
   public const int Sha1HexLength = 160 / BitsPerHexDigit;
   public const int Sha256HexLength = 256 / BitsPerHexDigit;
   public const int Sha384HexLength = 384 / BitsPerHexDigit;
   public const int Sha512HexLength = 512 / BitsPerHexDigit;

   /// <summary>
   /// AES-GCM here takes only a 12-byte nonce and a 16-byte tag, and the tag is appended to the
   /// ciphertext.
   /// </summary>
   private const int AesGcmNonceSize = 12;
   private const int AesGcmTagSize = 16;

   /// <summary>
   ///    Method to generate the hash from the provided buffer
   /// </summary>
   /// <param name="buffer">The data buffer to hash</param>
   /// <param name="hashType">The hash algorithm to use</param>
   /// <param name="throwOnEmptyBuffer">
   ///    If set to true, will throw an ArgumentException if the
   ///    provided buffer is empty (length == 0)
   /// </param>
   /// <returns>On success, the computed hash</returns>
   public static byte[] GenerateHashBytes(byte[] buffer, HashType hashType, bool throwOnEmptyBuffer = true)
   {
      if (buffer == null)
      {
         throw new ArgumentNullException(nameof(buffer));
      }

      // When throwOnEmptyBuffer is false an empty buffer passes and the hash of empty input is
      // returned.
      if (buffer.Length == 0 & throwOnEmptyBuffer)
      {
         throw new ArgumentException($"{nameof(buffer)} cannot be empty", nameof(buffer));
      }

      // The hasher is disposed once the hash is computed.
      using var hasher = CreateHasher(hashType);
      return hasher.ComputeHash(buffer);
   }

   public static string GenerateHashString(byte[] buffer, HashType hashType, bool throwOnEmptyBuffer = true)
   {
      // No need to validate the arguments as GenerateHashBytes already does so
      return ConvertToHexString(GenerateHashBytes(buffer, hashType, throwOnEmptyBuffer));
   }

   public static string ConvertToHexString(byte[] bytes)
   {
      if (bytes == null)
      {
         throw new ArgumentNullException(nameof(bytes));
      }

      var builder = new StringBuilder();
      foreach (var b in bytes)
      {
         // "x2" gives two lower-case digits per byte, so 10 becomes "0a" and the output is twice
         // the byte count long.
         builder.Append(b.ToString("x2"));
      }

      return builder.ToString();
   }

   public static byte[] ConvertFromHexString(string hexString)
   {
      if (hexString == null)
      {
         throw new ArgumentNullException(nameof(hexString));
      }

      // Each byte needs two characters, so an odd length such as "abc" is rejected before any
      // parsing.
      if (hexString.Length % 2 != 0)
      {
         throw new ArgumentException($"{nameof(hexString)} is uneven value", nameof(hexString));
      }

      // +--------------------
      // | Convert the hex string to a byte array

      var hexLength = hexString.Length;
      var byteData = new byte[hexLength / 2];
      for (var x = 0; x < hexLength; x += 2)
      {
         try
         {
            // Each pair is parsed in base 16, so "0A" and "0a" both give 10; a non-hex pair such
            // as "zz" throws and is wrapped.
            byteData[x / 2] = Convert.ToByte(hexString.Substring(x, 2), 16);
         }
         catch (Exception ex)
         {
            throw new InvalidOperationException("Failed to convert part of hex string", ex);
         }
      }

      return byteData;
   }

   public static HashAlgorithm CreateHasher(HashType hashType)
   {
      // A new factory is made on every call, and the caller owns and must dispose the returned
      // HashAlgorithm.
      IHashFactory factory = new HashFactory();
      return factory.CreateHash(hashType);
   }

   public static bool IsPreferredHashingAlgorithm(HashType hashType)
   {
      // Undefined enum values throw here instead of returning false.
      if (!Enum.IsDefined(typeof(HashType), hashType))
      {
         throw new ArgumentOutOfRangeException(nameof(hashType), hashType, "Unknown hash type");
      }

      switch (hashType)
      {
         case HashType.Sha256:
         case HashType.Sha384:
         case HashType.Sha512:
            return true;

         default:
            return false;
      }
   }

   public static string HashTypeToString(HashType hashType)
   {
      // Converts HashType enum value to the string that is understood by CryptographicConfig
      // -> https://docs.microsoft.com/en-us/dotnet/api/system.security.cryptography.cryptoconfig.createfromname?view=netframework-4.7.2#remarks
      if (!Enum.IsDefined(typeof(HashType), hashType))
      {
         throw new ArgumentOutOfRangeException(nameof(hashType), hashType, "Unknown hash type");
      }

      // For example Sha256 becomes "SHA256", the form passed to CryptoConfig in
      // HashTypeToHashAlgorithmName.
      return hashType.ToString().ToUpper();
   }

   public static HashType HashTypeFromString(string hashName)
   {
      if (hashName == null)
      {
         throw new ArgumentNullException(nameof(hashName));
      }

      // Parsing ignores case, so "sha256" and "SHA256" both give the same value.
      if (!Enum.TryParse<HashType>(hashName, true, out var result))
      {
         throw new ArgumentException($"Unknown hash type string value: {hashName}", nameof(hashName));
      }

      return result;
   }

   public static bool IsValidHashHex(string hashHex, HashType hashType)
   {
      if (hashHex == null)
      {
         throw new ArgumentNullException(nameof(hashHex));
      }

      // Null throws, but an empty or whitespace-only string returns false.
      if (string.IsNullOrWhiteSpace(hashHex))
      {
         return false;
      }

      switch (hashType)
      {
         case HashType.Sha1:
            return IsValidHashHex(hashHex, Sha1HexLength);
         case HashType.Sha256:
            return IsValidHashHex(hashHex, Sha256HexLength);
         case HashType.Sha384:
            return IsValidHashHex(hashHex, Sha384HexLength);
         case HashType.Sha512:
            return IsValidHashHex(hashHex, Sha512HexLength);

         default:
            throw new ArgumentOutOfRangeException(nameof(hashType), hashType, "Unknown hash type");
      }
   }

   private static bool IsValidHashHex(string hashHex, int expectedLength)
   {
      // The anchors require the whole string to be exactly expectedLength hex characters of either
      // case; a 64-character hex string passes for Sha256 but fails for Sha1, which needs 40.
      return Regex.IsMatch(hashHex, $"^[0-9a-fA-F]{{{expectedLength}}}$", RegexOptions.Compiled);
   }

   public static byte[] Pbkdf2Hmac(
      byte[] passwordBytes,
      byte[] salt,
      int numIterations)
   {
      // HMAC SHA 256 by default
      // For increased key size, derived key byte length up to (2^32 - 1) * HmacAlgorithmLength octets
      const int defaultDerivedKeyLengthInBytes = 32; //256 bits
      // Defaults to a 32-byte key derived with HMAC-SHA256.
      return Pbkdf2Hmac(
         passwordBytes,
         salt,
         numIterations,
         defaultDerivedKeyLengthInBytes,
         HashType.Sha256);
   }

   public static byte[] Pbkdf2Hmac(
      byte[] passwordBytes,
      byte[] salt,
      int numIterations,
      int derivedKeyLengthInBytes,
      HashType hashType)
   {
      if (passwordBytes == null)
      {
         throw new ArgumentNullException(nameof(passwordBytes));
      }

      if (passwordBytes.Length == 0)
      {
         throw new ArgumentException($"{nameof(passwordBytes)} is invalid", nameof(passwordBytes));
      }

      if (salt == null)
      {
         throw new ArgumentNullException(nameof(salt));
      }

      if (salt.Length == 0)
      {
         throw new ArgumentException($"{nameof(salt)} is invalid", nameof(salt));
      }

      // An empty salt gives ArgumentException above, while a salt of 1 to 7 bytes gives
      // CryptoException here.
      if (salt.Length < 8)
      {
         throw new CryptoException("Provided salt does not meet the minimum 8 bytes requirement");
      }

      // Zero passes this check, but Rfc2898DeriveBytes rejects a non-positive count, and that
      // error is wrapped in CryptoException below.
      if (numIterations < 0)
      {
         throw new ArgumentException($"{nameof(numIterations)} is invalid", nameof(numIterations));
      }

      if (derivedKeyLengthInBytes < 0)
      {
         throw new ArgumentException($"{nameof(derivedKeyLengthInBytes)} is invalid", nameof(derivedKeyLengthInBytes));
      }

      // This mapping sits outside the try, so its exceptions reach the caller unwrapped.
      HashAlgorithmName hashAlg = HashTypeToHashAlgorithmName(hashType);

      try
      {
         return new Rfc2898DeriveBytes(passwordBytes, salt, numIterations, hashAlg).GetBytes(derivedKeyLengthInBytes);
      }
      catch (Exception ex)
      {
         throw new CryptoException($"Failed to derive key using PBKDF2 with HMAC {hashType}", ex);
      }
   }

   public static byte[] AesGcmEncrypt(byte[] key, byte[] nonce, byte[] plaintext, byte[] aad = null)
   {
      return AesGcmCrypt(key, nonce, plaintext, true, aad);
   }

   public static byte[] AesGcmDecrypt(byte[] key, byte[] nonce, byte[] ciphertext, byte[] aad = null)
   {
      return AesGcmCrypt(key, nonce, ciphertext, false, aad);
   }

   public static byte[] AesGcmCrypt(byte[] key, byte[] nonce, byte[] data, bool encrypt, byte[] aad = null)
   {
      if (key == null)
      {
         throw new ArgumentNullException(nameof(key), $"{nameof(key)} cannot be null");
      }

      if (key.Length == 0)
      {
         throw new ArgumentException($"{nameof(key)} is invalid", nameof(key));
      }

      if (nonce == null)
      {
         throw new ArgumentNullException(nameof(nonce), $"{nameof(nonce)} cannot be null");
      }

      if (nonce.Length == 0)
      {
         throw new ArgumentException($"{nameof(nonce)} is invalid", nameof(nonce));
      }

      if (data == null)
      {
         throw new ArgumentNullException(nameof(data), $"{nameof(data)} cannot be null");
      }

      if (data.Length == 0)
      {
         throw new ArgumentException($"{nameof(data)} is invalid", nameof(data));
      }

      // The size check runs only after the null and empty checks, so a wrong-length nonce raises
      // CryptoException rather than an argument exception.
      if (nonce.Length != AesGcmNonceSize)
      {
         throw new CryptoException(
            "Nonce is an invalid size");
      }

      // Decrypt input must hold the 16-byte tag plus at least one ciphertext byte, so the minimum
      // is 17 bytes.
      if (!encrypt && data.Length < AesGcmTagSize + 1)
      {
         throw new ArgumentException($"{nameof(data)} size is not large enough to contain a valid tag length", nameof(data));
      }

      if (encrypt)
      {
         var cipher = new byte[data.Length];
         var tag = new byte[AesGcmTagSize];

         try
         {
            using var aes = new AesGcm(key);
            aes.Encrypt(nonce, data, cipher, tag, aad);
         }
         catch (Exception ex)
         {
            throw new CryptoException("Failed during AES-GCM encryption", ex);
         }

         // Output is ciphertext then tag; for example a 5-byte plaintext yields 5 + 16 = 21 bytes.
         return cipher.Concat(tag).ToArray();
      }
      else
      {
         // For a 21-byte input, cipherLength is 5: the first 5 bytes are ciphertext and the last
         // 16 are the tag.
         var cipherLength = data.Length - AesGcmTagSize;
         var cipher = data[..cipherLength];
         var tag = data[cipherLength..];
         var plain = new byte[cipher.Length];

         try
         {
            using var aes = new AesGcm(key);
            // A wrong key, nonce or aad, or altered data, fails tag verification and throws, and
            // that error is wrapped below.
            aes.Decrypt(nonce, cipher, tag, plain, aad);
         }
         catch (Exception ex)
         {
            throw new CryptoException("Failed during AES-GCM decryption", ex);
         }

         return plain;
      }
   }

   public static byte[] GenerateRandomBytes(int numBytes)
   {
      if (numBytes <= 0)
      {
         throw new ArgumentException($"{nameof(numBytes)} is invalid: {numBytes}", nameof(numBytes));
      }

      // Bytes come from the platform cryptographic random generator.
      using var rand = RandomNumberGenerator.Create();
      var bytes = new byte[numBytes];
      rand.GetBytes(bytes);

      return bytes;
   }

   public static HashAlgorithmName HashTypeToHashAlgorithmName(HashType hashType)
   {
      var hashName = HashTypeToString(hashType);

      try
      {
         // Any failure in the name-to-OID lookup or the OID mapping is reported as
         // CryptoException.
         return HashAlgorithmName.FromOid(CryptoConfig.MapNameToOID(hashName));
      }
      catch (Exception ex)
      {
         throw new CryptoException($"Failed to retrieve hashing algorithm name based off hashing type: {hashType}", ex);
      }
   }
}
