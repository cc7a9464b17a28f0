using System;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Torritix.TrustedDevice.Common;
using Torritix.TrustedDevice.Common.DataObjects;
using Xunit;

namespace Security.Tests.Part013
{
    public class CryptoTests
    {
        [Fact]
        public void BiosPayloadValidation_AcceptsTheSignedPayloadOnly()
        {
            using var rsa = RSA.Create(2048);
            using var cert = new CertificateRequest("CN=bios", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1)
                .CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(1));
            byte[] payload = Encoding.UTF8.GetBytes("{\"result\":0}");
            string x509 = Convert.ToBase64String(cert.RawData);
            string pss = Convert.ToBase64String(rsa.SignData(payload, HashAlgorithmName.SHA384, RSASignaturePadding.Pss));
            string pkcs1 = Convert.ToBase64String(rsa.SignData(payload, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));
            var validation = new BiosPayloadValidation();

            Assert.True(validation.ValidatePayload(pss, Convert.ToBase64String(payload), x509, "PSS", "sha384"));
            Assert.True(validation.ValidatePayload(pkcs1, Convert.ToBase64String(payload), x509, "pkcs1", "SHA256"));
            // A changed payload, the wrong padding or hash, or an unknown name is refused.
            Assert.False(validation.ValidatePayload(pkcs1, Convert.ToBase64String(Encoding.UTF8.GetBytes("{\"result\":1}")), x509, "pkcs1", "sha256"));
            Assert.False(validation.ValidatePayload(pkcs1, Convert.ToBase64String(payload), x509, "pss", "sha256"));
            Assert.False(validation.ValidatePayload(pkcs1, Convert.ToBase64String(payload), x509, "pkcs1", "sha512"));
            Assert.False(validation.ValidatePayload(pkcs1, Convert.ToBase64String(payload), x509, "oaep", "sha256"));
            Assert.False(validation.ValidatePayload(pkcs1, Convert.ToBase64String(payload), x509, "pkcs1", "md5"));
        }

        [Fact]
        public void BiosAbstractLayer_HashesTheKeyAndJoinsTheAuthData()
        {
            using var rsa = RSA.Create(2048);
            string pem = rsa.ExportSubjectPublicKeyInfoPem();
            var layer = new BiosAbstractLayer(new LogHelper());

            layer.RetrievePublicKeyInfo(pem, out string keyHash, out RSAParameters parameters);

            byte[] expectedHash = SHA256.HashData(rsa.ExportSubjectPublicKeyInfo());
            Assert.Equal(Jose.Base64Url.Encode(expectedHash), keyHash);
            Assert.Equal(rsa.ExportParameters(false).Modulus, parameters.Modulus);

            byte[] aad = layer.GetPopulatedAdditionAuthData("img", "1.2", "ABC1234", "hw", 3, Convert.ToBase64String(new byte[] { 9, 8 }), keyHash, "20240101", 42);
            byte[] expected = new byte[] { 9, 8 }.Concat(expectedHash).Concat(Encoding.UTF8.GetBytes("img1.2hwABC1234320240101" + "42")).ToArray();
            Assert.Equal(expected, aad);
            Assert.ThrowsAny<FormatException>(() => layer.GetPopulatedAdditionAuthData("i", "v", "s", "h", 1, "not base64!", keyHash, "t", 1));
        }

        [Fact]
        public void Sha256AndRandom_FillTheirOutput()
        {
            Assert.Equal(SHA256.HashData(new byte[] { 1 }), new TorritixSha256().Hash(new System.IO.MemoryStream(new byte[] { 1 })));
            var bytes = new byte[64];
            new TorritixRandomNumberGenerator().GetBytes(bytes);
            Span<byte> span = stackalloc byte[64];
            TorritixRandomNumberGenerator.GetBytes(span);
            Assert.True(bytes.Any(b => b != 0) && span.ToArray().Any(b => b != 0));
            Assert.NotEqual(bytes, span.ToArray());
        }
    }
}
