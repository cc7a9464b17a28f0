using System.Security.Cryptography;
using System.Text;
using Torritix.Client.Framework.Security;
using Torritix.Client.Framework.Security.Interfaces;
using Xunit;

namespace Security.Tests.Part004
{
    public class CryptoHelperTests
    {
        [Fact]
        public void Hash_AndPbkdf2_GiveTheStandardResults()
        {
            Assert.Equal("ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad",
                CryptoHelper.GenerateHashString(Encoding.ASCII.GetBytes("abc"), HashType.Sha256), ignoreCase: true);
            byte[] password = Encoding.UTF8.GetBytes("password"), salt = Encoding.UTF8.GetBytes("saltsalt");
            Assert.Equal(Rfc2898DeriveBytes.Pbkdf2(password, salt, 1000, HashAlgorithmName.SHA512, 48),
                CryptoHelper.Pbkdf2Hmac(password, salt, 1000, 48, HashType.Sha512));
            Assert.Throws<CryptoException>(() => CryptoHelper.Pbkdf2Hmac(password, new byte[7], 1000));
        }

        [Fact]
        public void AesGcm_RoundTrips_AndRefusesAChangedCiphertext()
        {
            var key = CryptoHelper.GenerateRandomBytes(32);
            var nonce = CryptoHelper.GenerateRandomBytes(12);
            var sealedBytes = CryptoHelper.AesGcmEncrypt(key, nonce, Encoding.UTF8.GetBytes("secret"), new byte[] { 1 });

            Assert.Equal("secret", Encoding.UTF8.GetString(CryptoHelper.AesGcmDecrypt(key, nonce, sealedBytes, new byte[] { 1 })));
            sealedBytes[0] ^= 1;
            Assert.Throws<CryptoException>(() => CryptoHelper.AesGcmDecrypt(key, nonce, sealedBytes, new byte[] { 1 }));
        }
    }
}
