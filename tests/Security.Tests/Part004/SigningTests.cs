using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;
using Torritix.Client.Framework.Security;
using Torritix.Client.Framework.Security.Interfaces;
using Torritix.Client.Framework.Security.Signing.Signers;
using Xunit;

namespace Security.Tests.Part004
{
    public class SigningTests
    {
        private static readonly X509Certificate2 Cert = TestCerts.SelfSigned("signer");
        private static readonly CertProperties Subject = new CertProperties { IssueTo = "agent, test", FriendlyName = "agent", Email = "agent@example.test" };

        [Theory]
        [InlineData("RS256")]
        [InlineData("PS512")]
        public void Signer_SignsAndVerifies_AndRefusesChangedData(string alg)
        {
            using var signer = SigningFactory.CreateSigner(alg);
            var data = Encoding.UTF8.GetBytes("payload");
            var signature = signer.Sign(Cert, data);

            Assert.Equal(alg, signer.SigningAlgorithmName);
            Assert.True(signer.Verify(Cert, new MemoryStream(data), signature));
            Assert.False(signer.Verify(Cert, Encoding.UTF8.GetBytes("payloaD"), signature));
        }

        [Fact]
        public void XmlDocumentSigner_EnvelopesASignatureOverTheDocument()
        {
            var document = new XmlDocument { PreserveWhitespace = true };
            document.LoadXml(XmlDocumentSigner.Sign("<config><mode>strict</mode></config>", Cert, HashType.Sha256));
            var signedXml = new SignedXml(document);
            signedXml.LoadXml((XmlElement)document.GetElementsByTagName("Signature")[0]);

            Assert.True(signedXml.CheckSignature(Cert, true));
            document.GetElementsByTagName("mode")[0].InnerText = "off";
            Assert.False(signedXml.CheckSignature(Cert, true));
        }

        [Fact]
        public void CreateCsr_GivesASignedPemRequestForTheSubject()
        {
            using var csr = new CertificateSigningRequestFactory().CreateCsr(Subject);
            var request = CertificateRequest.LoadSigningRequestPem(csr.PublicPem, HashAlgorithmName.SHA256, CertificateRequestLoadOptions.Default, RSASignaturePadding.Pss);

            Assert.Equal("CN=\"agent, test\", E=agent@example.test", request.SubjectName.Name);
            Assert.Equal(2048, request.PublicKey.GetRSAPublicKey().KeySize);
        }

        [Fact]
        public void SelfSignedCert_CreatesAndExportsTheCertificate()
        {
            using var selfSigned = new SelfSignedCert(Subject, SigningAlgorithmType.PS256, 10);
            var cert = selfSigned.GetCertificate();
            var dir = Directory.CreateTempSubdirectory().FullName;
            selfSigned.ExportToCerFile(Path.Combine(dir, "a.cer"));
            selfSigned.ExportToPfxFile(Path.Combine(dir, "a.pfx"));

            Assert.Equal(cert.Subject, cert.Issuer);
            Assert.Equal("1.2.840.113549.1.1.10", cert.SignatureAlgorithm.Value);
            Assert.Equal(cert, X509CertificateLoader.LoadCertificateFromFile(Path.Combine(dir, "a.cer")));
            Assert.True(X509CertificateLoader.LoadPkcs12FromFile(Path.Combine(dir, "a.pfx"), null).HasPrivateKey);
            Directory.Delete(dir, true);
        }
    }
}
