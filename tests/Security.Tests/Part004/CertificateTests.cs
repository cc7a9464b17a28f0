using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Torritix.Client.Framework.Security;
using Torritix.Client.Framework.Security.Interfaces;
using Xunit;

namespace Security.Tests.Part004
{
    public class CertificateTests
    {
        private static readonly X509Certificate2 Cert = TestCerts.SelfSigned("store " + Guid.NewGuid());

        [Fact]
        public void CertificateStore_CurrentUser_AddsFindsAndRemoves()
        {
            var cert = X509CertificateLoader.LoadCertificate(Cert.RawData);
            using var store = CertificateStoreFactory.Create(new CertificateStoreSettings("My", StoreType.CurrentUser, OpenFlags.ReadWrite));
            store.Add(cert);
            try
            {
                Assert.True(store.TryGetByThumbprint(cert.GetThumbprint(HashType.Sha256), HashType.Sha256, out var found));
                Assert.Equal(cert, found);
                Assert.True(store.ContainsSubjectPublicKeyInfoHash(cert.GetSubjectPublicKeyInfoHash(), HashType.Sha256));
                Assert.Single(store.Search(c => c.Subject == cert.Subject));
            }
            finally
            {
                store.Remove(cert);
            }
            Assert.False(store.Contains(cert));
        }

        [Fact]
        public void Hashes_MatchTheCertificateAndItsPublicKey()
        {
            Assert.Equal(Cert.Thumbprint, CertHelper.GenerateThumbprint(Cert, HashType.Sha1), ignoreCase: true);
            Assert.Equal(Convert.ToHexString(SHA384.HashData(Cert.PublicKey.ExportSubjectPublicKeyInfo())),
                CertHelper.GenerateSubjectPublicKeyInfoHash(Cert, HashType.Sha384), ignoreCase: true);
            Assert.Equal(Convert.ToBase64String(SHA256.HashData(Cert.RawData)).TrimEnd('=').Replace('+', '-').Replace('/', '_'),
                Cert.JwtCompliantThumbprint());
        }
    }
}
