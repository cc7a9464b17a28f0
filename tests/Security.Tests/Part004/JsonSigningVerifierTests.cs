using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Torritix.Client.Framework.Security;
using Torritix.Client.Framework.Security.Interfaces;
using Xunit;

namespace Security.Tests.Part004
{
    public class JsonSigningVerifierTests
    {
        private const string Text = "{\"policy\":\"strict\"}";
        private static readonly X509Certificate2 Signer = TestCerts.SelfSigned("json signer");

        /// <summary>The signed JSON form that JsonSignedModel reads: PS256 over the UTF-8 of the base64 payload.</summary>
        private static string Sign(string text, X509Certificate2 cert)
        {
            var payload = Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
            using var signer = SigningFactory.CreateSigner(SigningAlgorithmType.PS256);
            var signature = Convert.ToBase64String(signer.Sign(cert, Encoding.UTF8.GetBytes(payload)));
            return $"{{\"payload\":{{\"value\":\"{payload}\"}},\"signature\":[{{\"value\":\"{signature}\",\"alg\":\"PS256\"}}]}}";
        }

        private static JsonSigningVerifier Verifier(VerifierOption options = JsonSigningVerifier.DefaultOptions)
            => new JsonSigningVerifier(options, new[] { Signer }) { TrustedRootCerts = new Certs { Signer } };

        [Fact]
        public void Verify_SignedText_ReturnsThePayload()
        {
            Assert.Equal(0, Verifier().Verify(Sign(Text, Signer), out string validated));
            Assert.Equal(Text, validated);
        }

        [Fact]
        public void Verify_LockedFile_ReadsThroughTheLock()
        {
            var path = TestCerts.TempFile(Sign(Text, Signer));
            using (var fileLock = new FileLock(path))
            {
                Assert.Equal(0, Verifier().Verify(fileLock, out string validated));
                Assert.Equal(Text, validated);
                // The lock's handle stays open: a second verify reads through it again.
                Assert.Equal(0, Verifier().Verify(fileLock, out validated));
                Assert.Equal(Text, validated);
            }
            File.Delete(path);
        }

        [Fact]
        public void Verify_RefusesTamperedUnsignedAndUntrustedDocuments()
        {
            var signed = Sign(Text, Signer);
            var tampered = signed.Replace(Convert.ToBase64String(Encoding.UTF8.GetBytes(Text)), Convert.ToBase64String(Encoding.UTF8.GetBytes("{\"policy\":\"off\"}")));

            Assert.Equal(766, Verifier().Verify(tampered, out string validated));
            Assert.Null(validated);
            Assert.Equal(unchecked((int)0x800B010B), Verifier().Verify(signed.Substring(0, signed.IndexOf(",\"signature\"")) + "}"));
            Assert.Equal(unchecked((int)0x800B0109), new JsonSigningVerifier(new[] { Signer }).Verify(signed));
        }

        [Fact]
        public void CheckTamper_AcceptsAnExpiredUntrustedSignerButNotTampering()
        {
            var expired = TestCerts.SelfSigned("expired", -30, -1);
            var verifier = new JsonSigningVerifier(VerifierOption.CheckTamper, new[] { expired }, omitDefaultOptions: true);

            Assert.Equal(0, verifier.Verify(Sign(Text, expired)));
            Assert.Equal(766, verifier.Verify(Sign(Text, Signer)));
        }
    }
}
