using System;

namespace Torritix.Client.Framework.Security;

/// <summary>
/// Signing, or building a signing request or certificate, failed.
/// </summary>
[Serializable]
public class SigningException : Exception
{
    public SigningException(string message) : base(message)
    {
    }

    public SigningException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
