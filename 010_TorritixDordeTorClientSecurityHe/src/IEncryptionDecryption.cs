/*
 * Contract for AES string encryption, decryption and key generation.
 */
namespace Torritix.DordeTor.Client.SecurityHelper
{
	public interface IEncryptionDecryption
  {
    string GenerateRandomSecureKey();
    /// <summary>
    /// In EncryptionDecryption the IV comes from userKey's first 16 characters, so pass at least
    /// 16.
    /// </summary>
    string EncryptString(string plainText, string key, string userKey = null);
    string DecryptString(string cipherText, string key, string userKey = null);
    string DecryptStringUsingSHA1(string cipherText, string key, string userKey = null);
    string GenerateGuid(string value);
  }
}
