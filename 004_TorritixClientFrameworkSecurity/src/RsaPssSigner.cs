using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Torritix.Client.Framework.Security.Interfaces;

namespace Torritix.Client.Framework.Security
{
    /// <summary>
    /// Represents a signer which uses the RSA PSS signing padding with a hashing algorithm.
    /// </summary>
    public sealed class RsaPssSigner : RsaSigner
    {
        /// <summary>
        /// Both fields are fixed at construction, and the signing algorithm is derived from the
        /// hash, so the pair always matches.
        /// </summary>
        private readonly SigningAlgorithmType _signingAlgorithm;
        private readonly HashType _hashingAlgorithm;

        /// <summary>
        /// Creates an RSA signer using PSS padding with the SHA256 hashing algorithm.
        /// </summary>
        /// <returns>RsaPssSigner instance using SHA256.</returns>
        public static RsaPssSigner Create()
        {
            // SHA256 is the default hash.
            return Create(HashType.Sha256);
        }

        /// <summary>
        /// Creates an RSA signer instance using PSS padding with the provided hashing algorithm type.
        /// </summary>
        /// <param name="hashType"></param>
        /// <returns>RsaPssSigner instance using the provided hashtype algorithm.</returns>
        public static RsaPssSigner Create(HashType hashType)
        {
            return new RsaPssSigner(hashType);
        }

        /// <summary>
        /// Creates an RSA signer instance using PSS padding with the provided hashing algorithm type.
        /// </summary>
        /// <param name="hashType">The hash algorithm to use (SHA256, SHA384, or SHA512)</param>
        public RsaPssSigner(HashType hashType)
        {
            // IsDefined rejects casts such as (HashType)99. A defined value with no case below
            // reaches default and throws InvalidOperationException instead.
            if (!Enum.IsDefined(typeof(HashType), hashType))
            {
                throw new ArgumentOutOfRangeException(nameof(hashType), $"Invalid hash type: {hashType}");
            }

            _hashingAlgorithm = hashType;
            // Each hash maps to one algorithm, e.g. SHA512 gives RsaPssWithSha512.
            switch (_hashingAlgorithm)
            {
                case HashType.Sha256:
                    {
                        _signingAlgorithm = SigningAlgorithmType.PS256;
                        break;
                    }
                case HashType.Sha384:
                    {
                        _signingAlgorithm = SigningAlgorithmType.PS384;
                        break;
                    }
                case HashType.Sha512:
                    {
                        _signingAlgorithm = SigningAlgorithmType.PS512;
                        break;
                    }
                default:
                    {
                        throw new InvalidOperationException($"Received unsupported hashing algorithm when creating PSS signer: {hashType}");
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
        /// Gets the current hashing algorithm used when singing.
        /// </summary>
        public override HashType HashingAlgorithm => _hashingAlgorithm;

        /// <summary>
        /// Performs RSA signing with PSS padding on the provided bytes using the configured hash algorithm.
        /// </summary>
        /// <param name="rsa">RSA provider used for signing.</param>
        /// <param name="bytesToSign">The serialized data bytes passed in to sign.</param>
        /// <returns>The signed payload bytes.</returns>
        protected override byte[] HandleSigning(RSA rsa, byte[] bytesToSign)
        {
            HashAlgorithmName hashAlgorithmName = CryptoHelper.HashTypeToHashAlgorithmName(HashingAlgorithm);
            // PSS uses a random salt, so signing the same data twice gives different bytes.
            // Compare signatures by verifying them, not by byte equality.
            return rsa.SignData(bytesToSign, hashAlgorithmName, RSASignaturePadding.Pss);
        }

        /// <summary>
        /// Handles the verification of the bytes to verify using the specified signing format and hashing algorithm.
        /// </summary>
        /// <param name="rsa">RSA provider we are verifying with.</param>
        /// <param name="bytesToVerify">Payload we are verifying.</param>
        /// <param name="signatureBytes">Signature passed in to verify against the payload.</param>
        /// <returns>Verification result of the RSA PSS algorithm.</returns>
        protected override bool HandleVerifying(System.Security.Cryptography.RSA rsa, byte[] bytesToVerify, byte[] signatureBytes)
        {
            HashAlgorithmName hashAlgorithmName = CryptoHelper.HashTypeToHashAlgorithmName(HashingAlgorithm);
            // The hash must match the one used at signing. A PKCS1 v1.5 signature returns false
            // here.
            return rsa.VerifyData(bytesToVerify, signatureBytes, hashAlgorithmName, RSASignaturePadding.Pss);
        }
    }
}
