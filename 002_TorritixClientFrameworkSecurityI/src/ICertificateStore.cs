/*
 * Extends the read-only store with adding and removing single certificates or whole collections,
 * and with Delete.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace Torritix.Client.Framework.Security.Interfaces
{
    public interface ICertificateStore : IReadOnlyCertificateStore, IDisposable
    {
        void Add(X509Certificate2 certificate);
        void AddRange(X509Certificate2Collection certificates);

        void Remove(X509Certificate2 certificate);
        void RemoveRange(X509Certificate2Collection certificates);

        void Delete();
    }
}
