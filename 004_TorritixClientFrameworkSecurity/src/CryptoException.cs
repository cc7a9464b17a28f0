using System;

namespace Torritix.Client.Framework.Security;

/// <summary>
/// A cryptographic operation (hashing, encryption, signature lookup) failed.
/// </summary>
[Serializable]
public class CryptoException : Exception
{
    public CryptoException(string message) : base(message)
    {
    }

    public CryptoException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
