using System;
using System.Security.Cryptography;
using Torritix.Client.Framework.Security.Interfaces;

namespace Torritix.Client.Framework.Security;

/// <inheritdoc cref="IHashFactory" />
public class HashFactory : IHashFactory
{
    /// <inheritdoc />
    public HashAlgorithm CreateHash(HashType hashType)
    {
        switch (hashType)
        {
            case HashType.Sha1:
                return SHA1.Create();
            case HashType.Sha256:
                return SHA256.Create();
            case HashType.Sha384:
                return SHA384.Create();
            case HashType.Sha512:
                return SHA512.Create();
            default:
                throw new ArgumentOutOfRangeException(nameof(hashType), hashType, "Unknown hash type");
        }
    }
}
