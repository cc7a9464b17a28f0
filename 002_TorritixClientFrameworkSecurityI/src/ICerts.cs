/*
 * Defines a mutable set of X509Certificate2 values that accepts a single certificate, a generic
 * sequence or an X509Certificate2Collection for both adds and removes.
 */
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace Torritix.Client.Framework.Security.Interfaces
{
    /// <summary>
    /// Enumeration is non-generic, so each item comes back as object and must be cast to
    /// X509Certificate2.
    /// </summary>
    public interface ICerts : IBaseSet, IEnumerable
    {
        void Add(X509Certificate2 cert);
        void Add(IEnumerable<X509Certificate2> certs);
        void Add(X509Certificate2Collection certs);

        void Remove(X509Certificate2 cert);
        void Remove(IEnumerable<X509Certificate2> certs);
        void Remove(X509Certificate2Collection certs);

        bool Contains(X509Certificate2 cert);
    }
}
