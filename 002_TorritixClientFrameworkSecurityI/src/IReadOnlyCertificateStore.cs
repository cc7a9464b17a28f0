/*
 * Gives a read-only view of a named certificate store of a given StoreType, with lookups by
 * certificate, by caller predicate, by thumbprint or by subject public key info hash.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace Torritix.Client.Framework.Security.Interfaces
{
    public interface IReadOnlyCertificateStore : IDisposable
    {
        string StoreName { get; }
        StoreType StoreType { get; }
        X509Certificate2Collection Certificates { get; }

        bool Contains(X509Certificate2 certificate);
        /// <summary>
        /// The handler is called with a certificate and returns true when it matches.
        /// </summary>
        bool Contains(CertificateMatchHandler match);

        /// <summary>
        /// hashType names the algorithm that produced the given hash string.
        /// </summary>
        bool ContainsSubjectPublicKeyInfoHash(string hash, HashType hashType);
        bool ContainsThumbprint(string thumbprint, HashType hashType);

        /// <summary>
        /// Returns true on a match and passes the found certificate through the out parameter.
        /// </summary>
        bool TryGet(CertificateMatchHandler match, out X509Certificate2 certificate);
        bool TryGetBySubjectPublicKeyInfoHash(string hash, HashType hashType, out X509Certificate2 certificate);
        bool TryGetByThumbprint(string thumbprint, HashType hashType, out X509Certificate2 certificate);

        /// <summary>
        /// Returns every certificate for which the handler returned true.
        /// </summary>
        X509Certificate2Collection Search(CertificateMatchHandler match);

        bool IsEmpty();
    }
}
