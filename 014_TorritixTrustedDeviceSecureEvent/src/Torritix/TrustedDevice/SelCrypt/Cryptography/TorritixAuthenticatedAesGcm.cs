using System.Security.Cryptography;

namespace Torritix.TrustedDevice.SelCrypt.Cryptography
{
    /// <summary>
    /// AES-GCM with a 16-byte tag: the cipher of the IOCTL channel to the driver.
    /// </summary>
    public class TorritixAuthenticatedAesGcm
    {
        public const int TagLength = 16;

        public (byte[] cipherText, byte[] tag) Encrypt(byte[] key, byte[] iv, byte[] plainText)
        {
            var cipherText = new byte[plainText.Length];
            var tag = new byte[TagLength];
            using (var aes = new AesGcm(key, TagLength))
            {
                aes.Encrypt(iv, plainText, cipherText, tag);
            }
            return (cipherText, tag);
        }

        /// <summary>
        /// Throws AuthenticationTagMismatchException when the data or tag was changed.
        /// </summary>
        public byte[] Decrypt(byte[] key, byte[] iv, byte[] cipherText, byte[] tag)
        {
            var plainText = new byte[cipherText.Length];
            using (var aes = new AesGcm(key, TagLength))
            {
                aes.Decrypt(iv, cipherText, tag, plainText);
            }
            return plainText;
        }
    }
}
