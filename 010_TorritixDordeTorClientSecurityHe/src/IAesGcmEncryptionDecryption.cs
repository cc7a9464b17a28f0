/*
 * Contract for string encryption and decryption with a caller-supplied symmetric key.
 */
namespace Torritix.DordeTor.Client.SecurityHelper
{
  public interface IAesGcmEncryptionDecryption
  {
    string Encrypt(string plainText, string symmetricKey);
    string Decrypt(string cText, string symmetricKey);
  }
}
