using System;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace Torritix.Client.Framework.Security.Interfaces
{
    /// <summary>
    /// Checks a TLS server certificate; the bool forms fit RemoteCertificateValidationCallback,
    /// the int forms return 0 or the code of the check that failed.
    /// </summary>
    public interface ISslCertVerifier : ISigningVerifier
    {
        [Obsolete("The chain parameter is not used; use Verify(object, X509Certificate, SslPolicyErrors).")]
        bool Verify(object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors sslPolicyErrors);
        [Obsolete("The chain parameter is not used; use Verify(X509Certificate, SslPolicyErrors, bool).")]
        int Verify(X509Certificate cert, X509Chain chain, SslPolicyErrors sslPolicyErrors, bool throwExceptions = false);
        bool Verify(object sender, X509Certificate cert, SslPolicyErrors sslPolicyErrors);
        int Verify(X509Certificate cert, SslPolicyErrors sslPolicyErrors, bool throwExceptions = false);
    }
}
