using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Torritix.Client.Framework.Security.Interfaces;

namespace Torritix.Client.Framework.Security
{
    /// <summary>
    /// Represents a signer which uses the RSA PKCS1v1.5 signing padding with a hashing algorithm.
    /// </summary>
    public sealed class RsaPkcs1Signer : RsaSigner
    {
        /// <summary>
        /// Both fields are fixed at construction, and the signing algorithm is derived from the
        /// hash, so the pair always matches.
        /// </summary>
        private readonly SigningAlgorithmType _signingAlgorithm;
        private readonly HashType _hashingAlgorithm;

        /// <summary>
        /// Creates an RSA signer using PKCS1 v1.5 padding with the SHA256 hashing algorithm.
        /// </summary>
        /// <returns>RsaPkcs1Signer instance using SHA256.</returns>
        public static RsaPkcs1Signer Create()
        {
            // SHA256 is the default hash.
            return Create(HashType.Sha256);
        }

        /// <summary>
        /// Creates an RSA signer instance using PKCS1 v1.5 padding with the provided hashing algorithm type.
        /// </summary>
        /// <param name="hashType"></param>
        /// <returns>RsaPkcs1Signer instance using the provided hashtype algorithm.</returns>
        public static RsaPkcs1Signer Create(HashType hashType)
        {
            return new RsaPkcs1Signer(hashType);
        }

        /// <summary>
        /// Creates an RSA signer instance using PKCS1 v1.5 padding with the provided hashing algorithm type.
        /// </summary>
        /// <param name="hashType"></param>
        public RsaPkcs1Signer(HashType hashType)
        {
            // IsDefined rejects casts such as (HashType)99. A defined value with no case below
            // reaches default and throws InvalidOperationException instead.
            if (!Enum.IsDefined(typeof(HashType), hashType))
            {
                throw new ArgumentOutOfRangeException(nameof(hashType), $"Invalid hash type: {hashType}");
            }

            _hashingAlgorithm = hashType;
            // Each hash maps to one algorithm, e.g. SHA384 gives RsaPkcs1WithSha384.
            switch (_hashingAlgorithm)
            {
                case HashType.Sha256:
                    {
                        _signingAlgorithm = SigningAlgorithmType.RS256;
                        break;
                    }
                case HashType.Sha384:
                    {
                        _signingAlgorithm = SigningAlgorithmType.RS384;
                        break;
                    }
                case HashType.Sha512:
                    {
                        _signingAlgorithm = SigningAlgorithmType.RS512;
                        break;
                    }
                default:
                    {
                        throw new InvalidOperationException($"Received unsupported hashing algorithm when creating PKCS1 signer: {hashType}");
                    }
            }
        }

        /// <summary>
        /// Gets the signing algorithm used when signing data.
        /// </summary>
        public override SigningAlgorithmType SigningAlgorithm => _signingAlgorithm;

        /// <summary>
        /// Gets the signing algorithm name used when signing data.
        /// </summary>
        public override string SigningAlgorithmName => SigningHelper.SigningAlgorithmTypeToString(SigningAlgorithm);

        /// <summary>
        /// Gets the hashtype algorithm used when signing data.
        /// </summary>
        public override HashType HashingAlgorithm => _hashingAlgorithm;

        /// <summary>
        /// Handles the PKCS1 signing padding and hashing of data using the provided RSA object.
        /// </summary>
        /// <param name="rsa">RSA object to use for signing.</param>
        /// <param name="bytesToSign">Bytes we are signing.</param>
        /// <returns>The generated signature bytes.</returns>
        protected override byte[] HandleSigning(RSA rsa, byte[] bytesToSign)
        {
            HashAlgorithmName hashAlgorithmName = CryptoHelper.HashTypeToHashAlgorithmName(HashingAlgorithm);
            // SignData hashes the bytes itself, so raw data is passed rather than a digest. PKCS1
            // v1.5 is deterministic: the same key and data always give identical signature bytes.
            return rsa.SignData(bytesToSign, hashAlgorithmName, RSASignaturePadding.Pkcs1);
        }

        /// <summary>
        /// Handles the PKCS1 signing padding and hashing verification of data using the provided RSA object.
        /// </summary>
        /// <param name="rsa">RSA object to use for signing.</param>
        /// <param name="bytesToVerify">Bytes we are verifying.</param>
        /// <param name="signatureBytes">Signature bytes to verify.</param>
        /// <returns>The verification of the provided signature bytes to the payload bytes.</returns>
        protected override bool HandleVerifying(RSA rsa, byte[] bytesToVerify, byte[] signatureBytes)
        {
            HashAlgorithmName hashAlgorithmName = CryptoHelper.HashTypeToHashAlgorithmName(HashingAlgorithm);
            // Verification uses this signer's hash and padding, so a PSS signature or one made
            // with another hash returns false here.
            return rsa.VerifyData(bytesToVerify, signatureBytes, hashAlgorithmName, RSASignaturePadding.Pkcs1);
        }
    }
}
