using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Torritix.Client.Framework.Security;
using Torritix.Client.Framework.Security.Interfaces;
using Xunit;

namespace Security.Tests.Part004
{
    public class SslCertVerifierTests
    {
        private const int CertExpired = -2146762495, UntrustedRoot = unchecked((int)0x800B0109), ConstraintFailed = unchecked((int)0x800B0111);
        private static readonly X509Certificate2 Server = TestCerts.SelfSigned("server");

        [Fact]
        public void Verify_AcceptsAPinnedRootAnSpkiPinAndAMetConstraint()
        {
            Assert.Equal(0, new SslCertVerifier { TrustedRootCerts = new Certs { Server } }.Verify(Server, SslPolicyErrors.None));
            ISslCertVerifier pinned = new SslCertVerifier
            {
                TrustedRootCerts = new SubjectPublicKeyInfoHashes(HashType.Sha256) { Server },
                Constraints = new LeafCertConstraints(new ThumbprintHashes { Server }),
            };
            Assert.True(pinned.Verify(null, Server, SslPolicyErrors.RemoteCertificateChainErrors));
        }

        [Fact]
        public void Verify_RefusesExpiredUntrustedAndMismatchedCertificates()
        {
            var expired = TestCerts.SelfSigned("expired", -30, -1);
            var other = TestCerts.SelfSigned("other");

            Assert.Equal(CertExpired, new SslCertVerifier { TrustedRootCerts = new Certs { expired } }.Verify(expired, SslPolicyErrors.None));
            Assert.Equal(CertExpired, new SslCertVerifier(VerifierOption.AllowUnknownCertificateAuthority).Verify(expired, SslPolicyErrors.None));
            Assert.Equal(UntrustedRoot, new SslCertVerifier().Verify(Server, SslPolicyErrors.None));
            Assert.Equal(UntrustedRoot, new SslCertVerifier { TrustedRootCerts = new SubjectPublicKeyInfoHashes(HashType.Sha256) { other } }.Verify(Server, SslPolicyErrors.None));
            var wrongLeaf = new SslCertVerifier { TrustedRootCerts = new Certs { Server }, Constraints = new LeafCertConstraints(new ThumbprintHashes { other }) };
            Assert.Equal(ConstraintFailed, wrongLeaf.Verify(Server, SslPolicyErrors.None));
            Assert.Equal(1212, new SslCertVerifier { TrustedRootCerts = new Certs { Server } }.Verify(Server, SslPolicyErrors.RemoteCertificateNameMismatch));
            Assert.Equal(766, new SslCertVerifier().Verify(null, SslPolicyErrors.RemoteCertificateNotAvailable));
        }
    }
}
