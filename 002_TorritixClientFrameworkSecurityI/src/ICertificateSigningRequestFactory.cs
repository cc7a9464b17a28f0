/*
 * Builds certificate signing requests from CertProperties, optionally with a chosen
 * SigningAlgorithmType, a caller-supplied RSA key, or both.
 */
using System.Security.Cryptography;

namespace Torritix.Client.Framework.Security.Interfaces
{
    public interface ICertificateSigningRequestFactory
    {
        ICertificateSigningRequest CreateCsr(CertProperties properties);
        ICertificateSigningRequest CreateCsr(CertProperties properties, SigningAlgorithmType signingAlgorithmType);
        /// <summary>
        /// disposeRsa defaults to true, so a caller that keeps using rsa afterwards should pass
        /// false.
        /// </summary>
        ICertificateSigningRequest CreateCsr(CertProperties properties, RSA rsa, bool disposeRsa = true);
        ICertificateSigningRequest CreateCsr(CertProperties properties, RSA rsa, SigningAlgorithmType signingAlgorithmType, bool disposeRsa = true);
    }
}
