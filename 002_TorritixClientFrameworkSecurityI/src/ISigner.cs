/*
 * Signs and verifies data, given as bytes or a stream, with a certificate, and reports the signing
 * and hashing algorithms it uses.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;

namespace Torritix.Client.Framework.Security.Interfaces
{
    public interface ISigner : IDisposable
    {
        SigningAlgorithmType SigningAlgorithm { get; }
        string SigningAlgorithmName { get; }
        HashType HashingAlgorithm { get; }

        byte[] Sign(X509Certificate2 signingCert, byte[] bytesToSign);
        byte[] Sign(X509Certificate2 signingCert, Stream stream);

        /// <summary>
        /// Takes signature bytes like those Sign returns and reports whether they match the data.
        /// </summary>
        bool Verify(X509Certificate2 signingCert, byte[] bytesToVerify, byte[] signatureBytes);
        bool Verify(X509Certificate2 signingCert, Stream stream, byte[] signatureBytes);
    }
}
