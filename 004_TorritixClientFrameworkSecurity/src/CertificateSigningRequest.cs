using Torritix.Client.Framework.Security.Interfaces;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Torritix.Client.Framework.Security
{
    /// <summary>
    /// Contains methods for certificate signing requests (CSRs).
    /// </summary>
    internal sealed class CertificateSigningRequest : ICertificateSigningRequest, IDisposable
    {
        /// <summary>
        /// The certification properties
        /// </summary>
        private readonly CertProperties _properties;

        /// <summary>
        /// The RSA key pair
        /// </summary>
        private readonly RSA _rsa;

        /// <summary>
        /// Determines if <see cref="_rsa"/> should be disposed by this class
        /// </summary>
        private readonly bool _disposeRsa;

        /// <summary>
        /// The signing algorithm to be used with this CSR
        /// </summary>
        private readonly SigningAlgorithmType _signingAlgorithmType;

        /// <inheritdoc />
        public string PublicPem { get; private set; }

        /// <summary>
        /// Tracks whether or not the object has been disposed
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Creates a new certificate signing request.
        /// </summary>
        /// <param name="properties">The certificate properties.</param>
        /// <param name="signingAlgorithmType">The signing algorithm to use.</param>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="signingAlgorithmType"/> is not defined in <see cref="SigningAlgorithmType"/></exception>
        /// <exception cref="SigningException">Failed to generate certificate signing request</exception>
        public CertificateSigningRequest(
            CertProperties properties,
            SigningAlgorithmType signingAlgorithmType)
        {
            // Rejected before the key is generated, so no RSA key is created for an unknown
            // algorithm.
            if (!Enum.IsDefined(typeof(SigningAlgorithmType), signingAlgorithmType))
            {
                throw new ArgumentOutOfRangeException(nameof(signingAlgorithmType), signingAlgorithmType,
                    "Unknown signing alrogithm type");
            }

            _properties = properties ?? throw new ArgumentNullException(nameof(properties));
            // The key is generated here, so this instance owns it and always disposes it.
            _rsa = RSA.Create(properties.KeySizeBits);
            _disposeRsa = true;
            _signingAlgorithmType = signingAlgorithmType;

            Initialize();
        }

        /// <summary>
        /// Creates a new certificate signing request from the given RSA key pair.
        /// </summary>
        /// <param name="properties">The certificate properties.</param>
        /// <param name="rsa">The RSA key pair.</param>
        /// <param name="signingAlgorithmType">The signing algorithm to use.</param>
        /// <param name="disposeRsa">Determines whether or not the <paramref name="rsa"/> should be disposed by this class.</param>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="signingAlgorithmType"/> is not defined in <see cref="SigningAlgorithmType"/></exception>
        /// <exception cref="SigningException">Failed to generate certificate signing request</exception>
        public CertificateSigningRequest(
            CertProperties properties,
            RSA rsa,
            SigningAlgorithmType signingAlgorithmType,
            bool disposeRsa = true)
        {
            if (!Enum.IsDefined(typeof(SigningAlgorithmType), signingAlgorithmType))
            {
                throw new ArgumentOutOfRangeException(nameof(signingAlgorithmType), signingAlgorithmType,
                    "Unknown signing alrogithm type");
            }

            _properties = properties ?? throw new ArgumentNullException(nameof(properties));
            _rsa = rsa ?? throw new ArgumentNullException(nameof(rsa));
            // When false, the caller keeps ownership and must dispose the key.
            _disposeRsa = disposeRsa;
            _signingAlgorithmType = signingAlgorithmType;

            // The CSR is built eagerly, so any failure surfaces from the constructor as
            // SigningException.
            Initialize();
        }

        /// <summary>
        /// Intializes the certificate signing request object
        /// </summary>
        /// <exception cref="SigningException">Failed to generate certificate signing request</exception>
        private void Initialize()
        {
            // Initialized only to satisfy definite assignment; every case that does not throw
            // overwrites it.
            HashType hashType = HashType.Sha256;
            RSASignaturePadding signaturePaddingType;

            switch (_signingAlgorithmType)
            {
                case SigningAlgorithmType.RS256:
                    hashType = HashType.Sha256;
                    signaturePaddingType = RSASignaturePadding.Pkcs1;
                    break;
                case SigningAlgorithmType.RS384:
                    hashType = HashType.Sha384;
                    signaturePaddingType = RSASignaturePadding.Pkcs1;
                    break;
                case SigningAlgorithmType.RS512:
                    hashType = HashType.Sha512;
                    signaturePaddingType = RSASignaturePadding.Pkcs1;
                    break;
                case SigningAlgorithmType.PS256:
                    hashType = HashType.Sha256;
                    signaturePaddingType = RSASignaturePadding.Pss;
                    break;
                case SigningAlgorithmType.PS384:
                    hashType = HashType.Sha384;
                    signaturePaddingType = RSASignaturePadding.Pss;
                    break;
                case SigningAlgorithmType.PS512:
                    hashType = HashType.Sha512;
                    signaturePaddingType = RSASignaturePadding.Pss;
                    break;
                default:
                    throw new SigningException($"Signing algorithm not supported for creating a certificate signing request: {_signingAlgorithmType}"
                    );
            }

            try
            {
                // The request is signed with the private key, so the key must still be alive at
                // this point.
                CertificateRequest request = new CertificateRequest(_properties.DistinguishName(), _rsa, CryptoHelper.HashTypeToHashAlgorithmName(hashType), signaturePaddingType);
                PublicPem = request.CreateSigningRequestPem();
            }
            catch (Exception e)
            {
                throw new SigningException("Failed to generate CSR", e);
            }
        }

        /// <summary>
        /// Disposable resources
        /// </summary>
        /// <param name="disposing"><c>true</c> if disposing, otherwise <c>false</c></param>
        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                // Only managed state is owned; there is no finalizer path to handle.
                if (disposing)
                {
                    // free managed resources
                    if (_disposeRsa)
                    {
                        // A borrowed key is left to its owner.
                        _rsa.Dispose();
                    }
                }

                _disposed = true;
            }
        }

        #region IDisposable Members

        /// <inheritdoc />
        public void Dispose()
        {
            // Dispose of managed resources.
            Dispose(true);

            // Tell GC not to call it's finalizer
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
