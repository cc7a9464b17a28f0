using System.IdentityModel.Tokens;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Torritix.DordeTor.Client.SecurityHelper;
using Xunit;

namespace Security.Tests.Part010
{
    public class UrlRulesTests
    {
        private readonly CertificateUtility _utility = new();

        [Theory]
        [InlineData("https://api.torritix.com/path", true)]
        [InlineData("https://API.Torritix.CA", true)]
        [InlineData("http://api.torritix.com", false)]
        [InlineData("https://torritix.com", false)]
        [InlineData("https://torritix.com.evil.example", false)]
        [InlineData("https://evil.example/?u=.torritix.com", false)]
        [InlineData("https://api.servicecentral.com", false)]
        [InlineData("not a url", false)]
        [InlineData("", false)]
        public void IsValidUrl_TakesHttpsHostsOfTheProductionDomainsOnly(string url, bool valid)
        {
            Assert.Equal(valid, _utility.IsValidUrl(url));
        }

        [Fact]
        public void ValidateDomain_LooksAtTheHostWhateverTheScheme()
        {
            Assert.True(_utility.ValidateDomain("http://www.microsoft.com"));
            Assert.False(_utility.ValidateDomain("https://microsoft.com.example/"));
        }
    }

    public class ServerCertificateTests : IClassFixture<TrustedTestRoot>
    {
        private readonly TrustedTestRoot _root;
        private readonly CertificateUtility _utility = new();

        public ServerCertificateTests(TrustedTestRoot root)
        {
            _root = root;
        }

        [UnixFact]
        public void ValidateUrlCertificate_TakesATrustedCertificateOfAnAllowedName_InItsCommonNameOrItsSubjectAlternativeName()
        {
            Assert.True(_utility.ValidateUrlCertificate(_root.Issue("api.torritix.com"), SslPolicyErrors.None));
            Assert.True(_utility.ValidateUrlCertificate(_root.Issue("portal.example.org", sanDnsName: "api.torritix.com"), SslPolicyErrors.None));
            Assert.True(_utility.ValidateUrlCertificate(_root.Issue("portal.example.org"), SslPolicyErrors.None, new List<string> { "example.org" }));
        }

        [UnixFact]
        public void ValidateUrlCertificate_RefusesOtherNamesUntrustedRevokedOrPolicyErrors()
        {
            Assert.False(_utility.ValidateUrlCertificate(_root.Issue("portal.example.org"), SslPolicyErrors.None));
            Assert.False(_utility.ValidateUrlCertificate(_root.Issue("api.torritix.com.example.org"), SslPolicyErrors.None));
            Assert.False(_utility.ValidateUrlCertificate(_root.Issue("portalexample.org"), SslPolicyErrors.None, new List<string> { "example.org" }));
            Assert.False(_utility.ValidateUrlCertificate(TrustedTestRoot.SelfSigned("api.torritix.com"), SslPolicyErrors.None));
            Assert.False(_utility.ValidateUrlCertificate(_root.Issue("api.torritix.com", TrustedTestRoot.RevokedSerial), SslPolicyErrors.None));
            Assert.False(_utility.ValidateUrlCertificate(_root.Issue("api.torritix.com"), SslPolicyErrors.RemoteCertificateNameMismatch));
        }

        [UnixFact]
        public void ValidateUrlCertificate_SkipsRevocationOnlyWhenAskedAndTheCertificateNamesACrlPoint()
        {
            var silentCrlPoint = _root.Issue("api.torritix.com", crlUrl: $"http://localhost:{Part008.LoopbackWebSocketServer.FreePort()}/root.crl");
            Assert.False(_utility.ValidateUrlCertificate(silentCrlPoint, SslPolicyErrors.None));
            CertificateUtility.CanSkipRevocationCheck = true;
            try
            {
                Assert.True(_utility.ValidateUrlCertificate(silentCrlPoint, SslPolicyErrors.None));
                Assert.False(_utility.ValidateUrlCertificate(_root.Issue("api.torritix.com", crlUrl: null), SslPolicyErrors.None));
            }
            finally
            {
                CertificateUtility.CanSkipRevocationCheck = false;
            }
        }

        [Fact]
        public void ValidateCnName_MatchesTheDnsNamesOfTheSubjectAlternativeName()
        {
            var validator = new ValidateCnName();
            var domains = new List<string> { ".torritix.com" };

            Assert.True(validator.ValidateSubject(_root.Issue("x", sanDnsName: "api.torritix.com"), domains));
            Assert.False(validator.ValidateSubject(_root.Issue("x", sanDnsName: "api.example.org"), domains));
            Assert.False(validator.ValidateSubject(_root.Issue("x", sanDnsName: "evilexample.org"), new List<string> { "example.org" }));
            Assert.False(validator.ValidateSubject(_root.Issue("api.torritix.com"), domains));
        }

        [UnixFact]
        public void CustomX509CertificateValidator_PassesATrustedAllowedCertificate_AndThrowsForOthers()
        {
            var validator = new CertificateUtilityExtn.CustomX509CertificateValidator();

            validator.Validate(_root.Issue("api.torritix.com"));
            Assert.Throws<SecurityTokenValidationException>(() => validator.Validate(_root.Issue("api.example.org")));
            Assert.Throws<SecurityTokenValidationException>(() => validator.Validate(TrustedTestRoot.SelfSigned("api.torritix.com")));
        }
    }

    public class WebSocketCertificateTests
    {
        private static readonly string Host = System.Net.Dns.GetHostName();

        private static X509Chain BuildChain(X509Certificate2 certificate)
        {
            var chain = new X509Chain();
            chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
            chain.Build(certificate);
            return chain;
        }

        [Fact]
        public void ValidateWebSocketCertificate_TakesTheLocalSelfSignedCertificateByThumbprint()
        {
            var extn = new CertificateUtilityExtn(new CertificateUtility());
            var certificate = TrustedTestRoot.SelfSigned(Host);

            Assert.True(extn.ValidateWebSocketCertificate(certificate.Thumbprint, certificate, BuildChain(certificate), Host));
            Assert.False(extn.ValidateWebSocketCertificate(TrustedTestRoot.SelfSigned(Host).Thumbprint, certificate, BuildChain(certificate), Host));
            Assert.False(extn.ValidateWebSocketCertificate(certificate.Thumbprint, certificate, BuildChain(certificate), "other-host"));
        }
    }
}
