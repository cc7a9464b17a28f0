using System;

namespace Torritix.Client.Framework.Security;

/// <summary>
/// A certificate store could not be opened or changed.
/// </summary>
[Serializable]
public class CertificateStoreException : Exception
{
    public CertificateStoreException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
