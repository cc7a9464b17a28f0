/*
 * Names encryption kinds by int code, with Unknown set apart at 255.
 */
namespace Torritix.DordeTor.Client.SecurityHelper
{
  public enum EncryptionType : int
  {
    Null = 0,
    Rijndael128 = 1,
    Rijndael256 = 2,
    Unknown = 255,
  }
}
