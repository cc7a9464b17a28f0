/*
 * Defines a predicate that receives one certificate and returns true when it matches the caller's
 * test.
 */
using System.Security.Cryptography.X509Certificates;

namespace Torritix.Client.Framework.Security.Interfaces
{
    public delegate bool CertificateMatchHandler(X509Certificate2 certificate);
}
