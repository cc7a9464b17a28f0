using Torritix.DordeTor.Client.Logger;
using System;
using System.Security.Cryptography;
using System.Text;

namespace Torritix.DordeTor.Client.SecurityHelper
{
    /// <summary>
    /// Every key string taken by these methods is Base64 of UTF-8 text of the form
    /// "&lt;keySize&gt;!&lt;RSA XML key&gt;".
    /// </summary>
    public static class AsymmetricValidation
    {
        private static ILogger Logger = LogManager.GetLogger(typeof(AsymmetricValidation));

        public static string EncryptDataInString(string key, string cipherText)
        {
            try
            {
                int keySize;
                // An unparseable or empty key gives an empty XML string, and FromXmlString then
                // throws into the catch, so this returns an empty string.
                string publicKeyXml = GetKeyFromEncryptionString(key, out keySize);
                byte[] encryptedByteData = EncryptDataInBytes(Encoding.UTF8.GetBytes(cipherText), keySize, publicKeyXml);

                return Convert.ToBase64String(encryptedByteData);
            }
            catch (Exception ex)
            {
                Logger.Error("Error occurred while encryption. " + ex.Message);
                // Failure returns string.Empty here but null in HashAndSignData and
                // DecryptUsingRSAKey, so callers must check for each.
                return string.Empty;
            }
        }

        /// <summary>
        /// Decrypt the given string using the key passed. It is the Key which was encrypted and shared within the Message.
        /// RSA is Asymmetric encryption algorithm, where Public key is used for encrypting a message,
        /// and Private key is used for Decrypting the message.In this method a new key is created using "SignatureHelper.BinaryObject",
        /// it will have PublicKey +PrivateKey, then this Key is used for Encryption. Once this key pair is used for Encryption, 
        /// PublicKey is extracted, encoded and then sent as plain text in the Clink Message.
        /// This plain text public key which is part of Clink Message, then deserialized, decoded and used for Decrypting.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="cipherText"></param>
        /// <returns></returns>
        public static string DecryptDataInString(string key, string cipherText)
        {
            try
            {
                int keySize;
                string publicAndPrivateKeyXml = GetKeyFromEncryptionString(key, out keySize);
                byte[] plainBytes = DecryptDataInBytes(Convert.FromBase64String(cipherText), keySize, publicAndPrivateKeyXml);

                return Encoding.UTF8.GetString(plainBytes);
            }
            catch (Exception ex)
            {
                Logger.Error("Error occurred while decryption. " + ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// Used to sign the data.
        /// </summary>
        /// <param name="randomValidationValue"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static byte[] SignData(string randomValidationValue, string key)
        {
            try
            {
                string xmlPrivateKey;
                int keySize;
                xmlPrivateKey = GetKeyFromEncryptionString(key, out keySize);

                RSACryptoServiceProvider rsaObj = new RSACryptoServiceProvider(keySize);
                rsaObj.FromXmlString(xmlPrivateKey);

                byte[] bytInput = Encoding.UTF8.GetBytes(randomValidationValue);
                return rsaObj.SignData(bytInput, SHA256.Create());
            }
            catch (Exception ex)
            {
                Logger.Error("Error occurred while SignData. " + ex.Message);
                // An empty array signals failure; callers must check its length before sending it.
                return new byte[0];
            }
        }

        /// <summary>
        /// Used to verify the data.
        /// </summary>
        /// <param name="randomValidationValue"></param>
        /// <param name="key"></param>
        /// <param name="signData"></param>
        /// <returns></returns>
        public static bool VerifyData(string randomValidationValue, string key, byte[] signData)
        {
            try
            {
                byte[] bytInput = Encoding.UTF8.GetBytes(randomValidationValue.ToString());
                string xmlPublicKey;
                int keySize;

                xmlPublicKey = GetKeyFromEncryptionString(key, out keySize);
                RSACryptoServiceProvider rsaObj = new RSACryptoServiceProvider(keySize);
                rsaObj.FromXmlString(xmlPublicKey);

                return rsaObj.VerifyData(bytInput, SHA256.Create(), signData);
            }
            catch (Exception ex)
            {
                Logger.Error("Error occurred while VerifyData. " + ex.Message);
                return false;
            }
        }

        private static byte[] EncryptDataInBytes(byte[] data, int keySize, string publicKeyXml)
        {
            using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(keySize))
            {
                rsa.FromXmlString(publicKeyXml);
                // The true argument selects OAEP padding; DecryptDataInBytes also passes true, so
                // the two stay compatible.
                return rsa.Encrypt(data, true);
            }
        }

        private static byte[] DecryptDataInBytes(byte[] data, int keySize, string publicAndPrivateKeyXml)
        {
            using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(keySize))
            {
                rsa.FromXmlString(publicAndPrivateKeyXml);
                return rsa.Decrypt(data, true);
            }
        }

        /// <summary>
        /// Only the first '!' splits the string, so the XML part may itself contain '!'. Example:
        /// "2048!&lt;RSAKeyValue&gt;..." gives keySize 2048.
        /// </summary>
        private static string GetKeyFromEncryptionString(string rawkey, out int keySize)
        {
            keySize = 0;
            string xmlKeys = string.Empty;

            // Null, empty or '!'-less input returns an empty string with keySize 0 and raises no
            // error. A non-Base64 string throws here, and the caller's catch handles it.
            if (rawkey != null
                && rawkey.Length > 0)
            {
                byte[] bytes = Convert.FromBase64String(rawkey);
                string detailsKey = Encoding.UTF8.GetString(bytes);

                if (detailsKey.Contains('!'))
                {
                    string[] keySplit = detailsKey.Split(new char[] { '!' }, 2);
                    try
                    {
                        keySize = int.Parse(keySplit[0]);
                        xmlKeys = keySplit[1];
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("Error occurred while GetKeyFromEncryptionString. " + ex.Message);
                        return string.Empty;
                    }
                }
            }

            return xmlKeys;
        }

        /// <summary>
        /// Generates and exports public-private key pair. If includePrivateKey is true, it includes both public-private; else only public key. 
        /// Generated string is xml representation of the key. There should NOT be leading/trailing white spaces while using for asymmentric encryption.
        /// </summary>
        /// <param name="includePrivateKey">flag that includes private key in the result</param>
        /// <returns>public-private (or) public key pair in xml</returns>
        public static string GenerateAndExportKeys(bool includePrivateKey = true)
        {
            // The key size is fixed at 2048 bits, so the exported XML carries no "size!" prefix.
            // Wrap it before passing it to methods that use GetKeyFromEncryptionString.
            using (var rsa = new RSACryptoServiceProvider(2048))
            {
                rsa.ExportParameters(includePrivateKey);
                return rsa.ToXmlString(includePrivateKey);
            }
        }

        /// <summary>
        /// Hashes the passed string using SHA256(Known as SHA-2)
        /// </summary>
        /// <param name="dataToSign">String to be hashed</param>
        /// <param name="signingKey">private portion of RSA asymmetric key to be used for signing</param>
        /// <returns>returns Hashed string</returns>
        public static string HashAndSignData(string dataToSign, string signingKey)
        {
            try
            {
                var rsa = new RSACryptoServiceProvider(2048);
                rsa.FromXmlString(signingKey);
                byte[] byteData = Encoding.UTF8.GetBytes(dataToSign);
                SHA256 sha256 = SHA256.Create();

                return Convert.ToBase64String(rsa.SignData(byteData, sha256));
            }
            catch (Exception ex)
            {
                Logger.Error("Error occurred while signing. " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Decrypts encrypted string using RSA private key provided in xml format and returns the decrypted string
        /// </summary>
        /// <param name="cipherTextToDecrypt">encrypted string to be decrypted</param>
        /// <param name="rsaKeyXmlString">RSA private key in valid xml string format to be used for Decryption.
        /// Exported RSACryptoServiceProvider public and private should NOT have leading/trailing white spaces.
        /// Expects key in same format as output of @method GenerateAndExportKeys
        /// </param>
        /// <param name="useOeapPadding">fOAEP (Optimal Asymmetric Encryption Padding) is set to true to specify OAEP padding</param>
        /// <returns>returns decrypted string</returns>
        public static string DecryptUsingRSAKey(byte[] cipherTextToDecrypt, string rsaKeyXmlString, bool useOeapPadding)
        {
            try
            {
                // Importing the XML replaces the generated key, so 2048 here does not limit the
                // key size that is read.
                using (var rsa = new RSACryptoServiceProvider(2048))
                {
                    rsa.FromXmlString(rsaKeyXmlString);
                    byte[] plainText = rsa.Decrypt(cipherTextToDecrypt, useOeapPadding);

                    return Encoding.UTF8.GetString(plainText);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Error occurred while decrypting- " + ex.Message);
                return null;
            }
        }
    }
}
