/*
 * Builds CertificateSigningRequest objects. The overloads without an algorithm default to PS256
 * (SHA-256 with PSS padding) and forward to the explicit ones. With no RSA argument, the request
 * creates its own key. A supplied key is disposed together with the request unless disposeRsa is
 * false.
 */
using Torritix.Client.Framework.Security.Interfaces;
using System.Security.Cryptography;

namespace Torritix.Client.Framework.Security
{
    /// <summary>
    /// This class creates certificate signing request objects
    /// </summary>
    public class CertificateSigningRequestFactory : ICertificateSigningRequestFactory
    {
        /// <inheritdoc />
        public ICertificateSigningRequest CreateCsr(CertProperties properties)
        {
            return CreateCsr(properties, SigningAlgorithmType.PS256);
        }

        /// <inheritdoc />
        public ICertificateSigningRequest CreateCsr(CertProperties properties, SigningAlgorithmType signingAlgorithmType)
        {
            return new CertificateSigningRequest(properties, signingAlgorithmType);
        }

        /// <inheritdoc />
        public ICertificateSigningRequest CreateCsr(CertProperties properties, RSA rsa, bool disposeRsa = true)
        {
            return CreateCsr(properties, rsa, SigningAlgorithmType.PS256, disposeRsa);
        }

        /// <inheritdoc />
        public ICertificateSigningRequest CreateCsr(CertProperties properties, RSA rsa, SigningAlgorithmType signingAlgorithmType, bool disposeRsa = true)
        {
            return new CertificateSigningRequest(properties, rsa, signingAlgorithmType, disposeRsa);
        }
    }
}
