/*
 * Represents a disposable certificate signing request that exposes its public part as PEM text.
 */
using System;

namespace Torritix.Client.Framework.Security.Interfaces
{
    public interface ICertificateSigningRequest : IDisposable
    {
        string PublicPem { get; }
    }
}
