using System.Security.Cryptography;
using System.Text;
using Torritix.DordeTor.Client.SecurityHelper;
using Xunit;

namespace Security.Tests.Part010
{
    public class EncryptionDecryptionTests
    {
        private readonly IEncryptionDecryption _crypto = new EncryptionDecryption();

        [Fact]
        public void EncryptString_RoundTripsWithAGeneratedKey_WithAndWithoutAUserKey()
        {
            string key = _crypto.GenerateRandomSecureKey();

            Assert.Equal("secret text", _crypto.DecryptString(_crypto.EncryptString("secret text", key), key));
            string withUser = _crypto.EncryptString("secret text", key, "user-1");
            Assert.Equal("secret text", _crypto.DecryptString(withUser, key, "user-1"));
            Assert.NotEqual("secret text", _crypto.DecryptString(withUser, key));
        }

        [Fact]
        public void DecryptString_RefusesAlteredDataAndKeysOfTheWrongLength()
        {
            string key = _crypto.GenerateRandomSecureKey();
            byte[] data = Convert.FromBase64String(_crypto.EncryptString("secret text", key));
            data[^1] ^= 1;

            Assert.Null(_crypto.DecryptString(Convert.ToBase64String(data), key));
            Assert.Null(_crypto.EncryptString("secret text", "short"));
            Assert.NotEqual("secret text", _crypto.DecryptString(_crypto.EncryptString("secret text", key), _crypto.GenerateRandomSecureKey()));
        }
    }

    public class AesGcmEncryptionDecryptionTests
    {
        [Fact]
        public void Encrypt_RoundTripsWithThePassword_AndGivesNullForAnotherOrAlteredData()
        {
            var aes = new AesGcmEncryptionDecryption();
            string cipher = aes.Encrypt("payload", "password");
            byte[] altered = Convert.FromBase64String(cipher);
            altered[30] ^= 1;

            Assert.Equal("payload", aes.Decrypt(cipher, "password"));
            Assert.Null(aes.Decrypt(cipher, "other"));
            Assert.Null(aes.Decrypt(Convert.ToBase64String(altered), "password"));
        }
    }

    public class AsymmetricValidationTests
    {
        private static string Wrap(string xml) => Convert.ToBase64String(Encoding.UTF8.GetBytes("2048!" + xml));

        private static readonly string Private = AsymmetricValidation.GenerateAndExportKeys();
        private static readonly string Public = XmlOfPublicPart(Private);
        private static readonly string OtherPrivate = AsymmetricValidation.GenerateAndExportKeys();

        private static string XmlOfPublicPart(string privateXml)
        {
            using var rsa = new RSACryptoServiceProvider();
            rsa.FromXmlString(privateXml);
            return rsa.ToXmlString(false);
        }

        [Fact]
        public void EncryptDataInString_IsReadOnlyWithThePrivateKey()
        {
            string cipher = AsymmetricValidation.EncryptDataInString(Wrap(Public), "hello");

            Assert.Equal("hello", AsymmetricValidation.DecryptDataInString(Wrap(Private), cipher));
            Assert.Equal(string.Empty, AsymmetricValidation.DecryptDataInString(Wrap(OtherPrivate), cipher));
            Assert.Equal(string.Empty, AsymmetricValidation.EncryptDataInString("not base64", "hello"));
        }

        [Fact]
        public void SignData_VerifiesWithItsPublicKeyOnly()
        {
            byte[] signature = AsymmetricValidation.SignData("nonce-1", Wrap(Private));

            Assert.True(AsymmetricValidation.VerifyData("nonce-1", Wrap(Public), signature));
            Assert.False(AsymmetricValidation.VerifyData("nonce-2", Wrap(Public), signature));
            Assert.False(AsymmetricValidation.VerifyData("nonce-1", Wrap(XmlOfPublicPart(OtherPrivate)), signature));
        }

        [Fact]
        public void HashAndSignData_AndDecryptUsingRSAKey_TakeBareXmlKeys()
        {
            using var rsa = new RSACryptoServiceProvider();
            rsa.FromXmlString(Public);
            byte[] signature = Convert.FromBase64String(AsymmetricValidation.HashAndSignData("data", Private));

            Assert.True(rsa.VerifyData(Encoding.UTF8.GetBytes("data"), SHA256.Create(), signature));
            Assert.Equal("hi", AsymmetricValidation.DecryptUsingRSAKey(rsa.Encrypt(Encoding.UTF8.GetBytes("hi"), true), Private, true));
            Assert.Null(AsymmetricValidation.DecryptUsingRSAKey(rsa.Encrypt(Encoding.UTF8.GetBytes("hi"), true), OtherPrivate, true));
        }
    }

    public class HashUtilityTests
    {
        [Fact]
        public void GetHashFromFile_IsUpperHexSha256_AndNullForAMissingFile()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            File.WriteAllText(file, "abc");
            try
            {
                Assert.Equal("BA7816BF8F01CFEA414140DE5DAE2223B00361A396177A9CB410FF61F20015AD", HashUtility.GetHashFromFile(file));
                Assert.Null(HashUtility.GetHashFromFile(file + ".missing"));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void GetHashFromString_JoinsTheSha256BytesInDecimal()
        {
            Assert.Equal(string.Concat(SHA256.HashData(Encoding.UTF8.GetBytes("abc")).Select(b => b.ToString())), HashUtility.GetHashFromString("abc"));
            Assert.Equal(string.Empty, HashUtility.GetHashFromString(null));
        }
    }
}
