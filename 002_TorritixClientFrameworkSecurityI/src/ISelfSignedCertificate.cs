/*
 * Holds a disposable self-signed certificate and hands it out through GetCertificate.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace Torritix.Client.Framework.Security.Interfaces
{
    public interface ISelfSignedCertificate : IDisposable
    {
        X509Certificate2 GetCertificate();
    }
}
