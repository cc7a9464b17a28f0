using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Torritix.Client.Framework.Security;
using Torritix.Client.Framework.Security.Interfaces;
using Torritix.TrustedDevice.Common;
using Torritix.TrustedDevice.Common.CertConstraints;
using Torritix.TrustedDevice.Common.CertVerifiers;
using Torritix.TrustedDevice.Common.Constants;
using Torritix.TrustedDevice.Common.Interfaces;
using Xunit;

namespace Security.Tests.Part013
{
    public class CertConstraintTests
    {
        private static X509Certificate2 Cert(string cn, params string[] dnsNames)
        {
            using var rsa = RSA.Create(2048);
            var request = new CertificateRequest("CN=" + cn, rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            if (dnsNames.Length > 0)
            {
                var san = new SubjectAlternativeNameBuilder();
                foreach (var dns in dnsNames) san.AddDnsName(dns);
                request.CertificateExtensions.Add(san.Build());
            }
            return request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(1));
        }

        private static IValidationInfo Chain(params X509Certificate2[] chain) => new ValidationInfo(new[] { new ValidationCert(chain) });

        [Fact]
        public void ProxyDetection_TripsOnAForeignChainAndClearsOnThePinnedOne()
        {
            var root = Cert("root");
            var leaf = Cert("leaf", "api.devicesecurity.example");
            var state = new ProxyDetectionState();
            var constraint = new ProxyDetectionConstraint(new Certs(new[] { root }), "api.devicesecurity.example", new LogHelper(), state);

            // The constraint never refuses; it only records what it saw.
            Assert.True(constraint.Verify(Chain(leaf, Cert("proxy root"))));
            Assert.True(state.ProxyDetected);
            Assert.True(constraint.Verify(Chain(leaf, root)));
            Assert.False(state.ProxyDetected);
            // A wildcard name is no exact match.
            new ProxyDetectionConstraint(new Certs(new[] { root }), "x.devicesecurity.example", new LogHelper(), state)
                .Verify(Chain(Cert("w", "*.devicesecurity.example"), root));
            Assert.True(state.ProxyDetected);
        }

        [Fact]
        public void LeafSanAllAndAny_CombineTheirChecks()
        {
            var leaf = Cert("solution.devicesecurity.example");
            var info = Chain(leaf);
            var match = new LeafSANCertConstraint("solution.devicesecurity.example", new LogHelper());
            var other = new LeafSANCertConstraint("solution.bios-dev.example", null);

            Assert.True(match.Verify(info));
            Assert.False(other.Verify(info));
            Assert.False(new LeafSANCertConstraint("SOLUTION.devicesecurity.example", null).Verify(info));
            Assert.False(match.Verify(null));
            Assert.True(new AnyCertConstraint(new ICertConstraints[] { other, match }).Verify(info));
            Assert.False(new AnyCertConstraint(new ICertConstraints[] { other }).Verify(info));
            Assert.True(new AllCertConstraint(new IConstraints[] { match }).Verify(info));
            Assert.False(new AllCertConstraint(new IConstraints[] { match, other }).Verify(info));
        }

        private sealed class Policy : IDeviceRegistrationPolicy, INetworkRetryPolicy
        {
            public List<string> Servers { get; set; } = new List<string> { "https://a.example", "https://b.example" };
            public int BaseUri { get; set; } = 1;
            public List<List<string>> ServerRootCertificates { get; set; } = ServerCommunicationConstants.DefaultServerRootCertificates.Take(2).ToList();
            public List<string> DevRegServers { get; set; } = new List<string> { "https://r.example", "https://s.example" };
            public List<List<string>> DevRegServerRootCertificates { get; set; } = ServerCommunicationConstants.DefaultServerRootCertificates.Take(2).ToList();
            public int WaitMillisecondsAfterReconnect { get; set; }
            public int SoftFailureRetryCount { get; set; } = 3;
            public int HardFailureRetryCount { get; set; } = 1;
        }

        private static string[] Members(IEnumerable<ValidationResult> results) => results.SelectMany(r => r.MemberNames).Distinct().OrderBy(m => m).ToArray();

        [Fact]
        public void Policies_AreValidatedAndCompared()
        {
            Assert.Empty(ServerCommunicationConstants.ValidateDeviceRegistrationPolicy(new Policy()));
            Assert.Empty(ServerCommunicationConstants.ValidateNetworkRetryPolicy(new Policy()));
            Assert.Equal(new[] { "BaseUri", "Servers" }, Members(ServerCommunicationConstants.ValidateDeviceRegistrationPolicy(new Policy { BaseUri = 2, Servers = new List<string> { "not a uri", "https://b.example" } })));
            Assert.Equal(new[] { "DevRegServerRootCertificates", "DevRegServers", "ServerRootCertificates", "Servers" },
                Members(ServerCommunicationConstants.ValidateDeviceRegistrationPolicy(new Policy { DevRegServerRootCertificates = new List<List<string>> { new List<string> { "x" } } })));
            Assert.Equal(new[] { "ServerRootCertificates" }, Members(ServerCommunicationConstants.ValidateDeviceRegistrationPolicy(new Policy { ServerRootCertificates = new List<List<string>> { new List<string> { " " }, new List<string>() } })));
            Assert.Equal(new[] { "HardFailureRetryCount", "SoftFailureRetryCount" }, Members(ServerCommunicationConstants.ValidateNetworkRetryPolicy(new Policy { SoftFailureRetryCount = -1, HardFailureRetryCount = -1 })));
            Assert.Single(ServerCommunicationConstants.ValidateNetworkRetryPolicy(null));

            Assert.True(ServerCommunicationConstants.EquivalentDeviceRegistrationPolicy(new Policy(), new Policy()));
            Assert.Equal(ServerCommunicationConstants.GetHashCodeDeviceRegistrationPolicy(new Policy()), ServerCommunicationConstants.GetHashCodeDeviceRegistrationPolicy(new Policy()));
            Assert.False(ServerCommunicationConstants.EquivalentDeviceRegistrationPolicy(new Policy(), new Policy { BaseUri = 0 }));
            Assert.False(ServerCommunicationConstants.EquivalentNetworkRetryPolicy(new Policy(), new Policy { SoftFailureRetryCount = 4 }));
        }
    }

    public class ProxyAwareSslCertVerifierTests : IClassFixture<Security.Tests.Part010.TrustedTestRoot>
    {
        private readonly Security.Tests.Part010.TrustedTestRoot _root;

        public ProxyAwareSslCertVerifierTests(Security.Tests.Part010.TrustedTestRoot root)
        {
            _root = root;
        }

        [Security.Tests.Part010.UnixFact]
        public void Verify_ChecksAsSslCertVerifier_AndFailsOnUnknownRevocationOnlyUnderAPinnedRoot()
        {
            using var strangerKey = ECDsa.Create();
            var strangerRequest = new CertificateRequest("CN=stranger root", strangerKey, HashAlgorithmName.SHA256);
            strangerRequest.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
            var stranger = strangerRequest.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1));
            using var leafKey = ECDsa.Create();
            var strangersLeaf = new CertificateRequest("CN=api.devicesecurity.example", leafKey, HashAlgorithmName.SHA256)
                .Create(stranger, DateTimeOffset.Now.AddHours(-1), DateTimeOffset.Now.AddHours(1), new byte[] { 1 });
            var unpinned = new ProxyAwareSslCertVerifier(new Certs());
            var pinned = new ProxyAwareSslCertVerifier(new Certs(new[] { _root.Certificate }));
            var noCrlPoint = _root.Issue("api.devicesecurity.example", crlUrl: null);

            Assert.Equal(unchecked((int)0x800B010A), unpinned.Verify(strangersLeaf, SslPolicyErrors.None));
            Assert.Equal(766, unpinned.Verify(null, SslPolicyErrors.RemoteCertificateNotAvailable));
            Assert.Equal(0, unpinned.Verify(noCrlPoint, SslPolicyErrors.None));
            Assert.Contains(pinned.Verify(noCrlPoint, SslPolicyErrors.None), new[] { unchecked((int)0x80092012), unchecked((int)0x80092013) });
        }
    }
}
