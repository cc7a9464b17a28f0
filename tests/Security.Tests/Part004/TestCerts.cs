using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Security.Tests.Part004
{
    internal static class TestCerts
    {
        /// <summary>A self-signed RSA certificate with its key, valid from <paramref name="from"/> to <paramref name="to"/> days from now.</summary>
        public static X509Certificate2 SelfSigned(string cn, int from = -1, int to = 30)
        {
            using var rsa = RSA.Create(2048);
            var request = new CertificateRequest("CN=" + cn, rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            return request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(from), DateTimeOffset.UtcNow.AddDays(to));
        }

        public static string TempFile(string contents)
        {
            var path = System.IO.Path.GetTempFileName();
            System.IO.File.WriteAllText(path, contents);
            return path;
        }
    }
}
