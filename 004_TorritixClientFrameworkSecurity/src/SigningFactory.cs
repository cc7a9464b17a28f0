using System;
using Torritix.Client.Framework.Security.Interfaces;

namespace Torritix.Client.Framework.Security
{
    /// <summary>
    /// Static class to create objects implementing Signer.
    /// </summary>
    public static class SigningFactory
    {
        /// <summary>
        /// Creates a signer with the default signing algorithm type.
        /// </summary>
        /// <returns>The signer.</returns>
        public static Signer CreateSigner()
        {
            // Forwards to the enum overload through Defaults.SigningAlgorithm, so changing that
            // constant changes what every parameterless caller gets. It is currently PS256, which
            // yields an RSA-PSS signer over SHA-256.
            return CreateSigner(Defaults.SigningAlgorithm);
        }

        /// <summary>
        /// Creates a signer.
        /// </summary>
        /// <param name="signingAlgorithmName">
        /// The name of the signing algorithm.
        /// </param>
        /// <returns>The signer.</returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="signingAlgorithmName" /> is <see langword="null" />.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// <paramref name="signingAlgorithmName" /> is empty.
        /// </exception>
        public static Signer CreateSigner(string? signingAlgorithmName)
        {
            // The null check comes first so that null raises ArgumentNullException rather than the
            // ArgumentException below, as the XML docs promise.
            if (signingAlgorithmName is null)
            {
                throw new ArgumentNullException(nameof(signingAlgorithmName), "signingAlgorithmName is null");
            }

            // This rejects whitespace-only names as well as empty ones, so a name like "  " fails
            // here and never reaches the parser.
            if (string.IsNullOrWhiteSpace(signingAlgorithmName))
            {
                throw new ArgumentException("signingAlgorithmName is empty", nameof(signingAlgorithmName));
            }

            // Parsing the name is left to SigningHelper. Any name it cannot map fails there or in
            // the switch of the enum overload.
            return CreateSigner(SigningHelper.SigningAlgorithmTypeFromString(signingAlgorithmName));
        }

        /// <summary>
        /// Creates a signer.
        /// </summary>
        /// <param name="signingAlgorithmType">
        /// The type of the signing algorithm.
        /// </param>
        /// <returns>The signer.</returns>
        /// <exception cref="NotImplementedException">
        /// <paramref name="signingAlgorithmType" /> is
        /// <see cref="SigningAlgorithmType.HS256" />,
        /// <see cref="SigningAlgorithmType.HS384" /> or
        /// <see cref="SigningAlgorithmType.HS512" />.
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <paramref name="signingAlgorithmType" /> is invalid.
        /// </exception>
        public static Signer CreateSigner(SigningAlgorithmType signingAlgorithmType)
        {
            // Each RS* and PS* member maps to exactly one padding scheme and hash. A new
            // SigningAlgorithmType member needs its own case here, or it falls through to
            // ArgumentOutOfRangeException.
            switch (signingAlgorithmType)
            {
                // The HMAC types are recognised but deliberately throw NotImplementedException.
                // This keeps them apart from truly unknown values, which throw
                // ArgumentOutOfRangeException.
                case SigningAlgorithmType.HS256:
                    throw new NotImplementedException("HS256 is not implemented");
                case SigningAlgorithmType.HS384:
                    throw new NotImplementedException("HS384 is not implemented");
                case SigningAlgorithmType.HS512:
                    throw new NotImplementedException("HS512 is not implemented");
                // RS* names select PKCS#1 v1.5 padding.
                case SigningAlgorithmType.RS256:
                    return new RsaPkcs1Signer(HashType.Sha256);
                case SigningAlgorithmType.RS384:
                    return new RsaPkcs1Signer(HashType.Sha384);
                case SigningAlgorithmType.RS512:
                    return new RsaPkcs1Signer(HashType.Sha512);
                // PS* names select PSS padding with the same hash sizes as the RS* cases.
                case SigningAlgorithmType.PS256:
                    return new RsaPssSigner(HashType.Sha256);
                case SigningAlgorithmType.PS384:
                    return new RsaPssSigner(HashType.Sha384);
                case SigningAlgorithmType.PS512:
                    return new RsaPssSigner(HashType.Sha512);
                // This is reached by values cast from integers that match no declared member.
                default:
                    throw new ArgumentOutOfRangeException(
                        nameof(signingAlgorithmType),
                        signingAlgorithmType,
                        "Unknown signing algorithm type");
            }
        }
    }
}
