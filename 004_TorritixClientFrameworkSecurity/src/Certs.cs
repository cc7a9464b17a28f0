/*
 * Keeps a set of X509Certificate2 objects in a HashSet, so adding an equal certificate twice
 * leaves one entry, under the equality X509Certificate2 defines. Null certificates are rejected on
 * every path, including inside sequences. The X509Certificate2Collection overloads cast to a
 * sequence and call the sequence overloads. Those in turn call the single-certificate overloads,
 * so all validation runs in one place. Removing a certificate that is not in the set does nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Torritix.Client.Framework.Security.Interfaces;

namespace Torritix.Client.Framework.Security
{
    /// <inheritdoc cref="ICerts"/>
    public class Certs : ICerts
    {
        private readonly HashSet<X509Certificate2> _Certs;

        /// <inheritdoc />
        public int Count => _Certs.Count;

        /// <summary>
        /// The cast selects the sequence constructor, because a bare null would be ambiguous
        /// between the two collection overloads. The result is an empty set.
        /// </summary>
        public Certs()
            : this((IEnumerable<X509Certificate2>)null)
        {
        }

        /// <summary>
        /// A null collection becomes a null sequence through ?., which also yields an empty set
        /// rather than an exception.
        /// </summary>
        public Certs(X509Certificate2Collection collection)
            : this(collection?.Cast<X509Certificate2>())
        {
        }

        public Certs(IEnumerable<X509Certificate2> certs)
        {
            _Certs = new HashSet<X509Certificate2>();

            // A null sequence is allowed here, unlike in Add, but any null element throws and the
            // whole construction fails.
            if (certs != null)
            {
                foreach (X509Certificate2 cert in certs)
                {
                    if (cert == null)
                    {
                        throw new ArgumentNullException(nameof(certs), "Certificate container certs containes a null certificate");
                    }

                    _Certs.Add(cert);
                }
            }
        }

        /// <inheritdoc />
        public void Add(X509Certificate2 cert)
        {
            if (cert == null)
            {
                throw new ArgumentNullException(nameof(cert));
            }

            _Certs.Add(cert);
        }

        /// <inheritdoc />
        public void Add(IEnumerable<X509Certificate2> certs)
        {
            if (certs == null)
            {
                throw new ArgumentNullException(nameof(certs));
            }

            // Elements are added one by one. A null element throws an ArgumentNullException
            // wrapping the inner one, and elements before it stay in the set.
            foreach (X509Certificate2 cert in certs)
            {
                try
                {
                    Add(cert);
                }
                catch (ArgumentNullException e)
                {
                    throw new ArgumentNullException(@"certs is null", e);
                }
            }
        }

        /// <inheritdoc />
        public void Add(X509Certificate2Collection certs)
        {
            if (certs == null)
            {
                throw new ArgumentNullException(nameof(certs));
            }

            Add(certs.Cast<X509Certificate2>());
        }

        /// <inheritdoc />
        public void Remove(X509Certificate2 cert)
        {
            if (cert == null)
            {
                throw new ArgumentNullException(nameof(cert));
            }

            // HashSet.Remove returns false for an absent certificate, and the result is ignored,
            // so removing a missing certificate is a no-op.
            _Certs.Remove(cert);
        }

        /// <inheritdoc />
        public void Remove(IEnumerable<X509Certificate2> certs)
        {
            if (certs == null)
            {
                throw new ArgumentNullException(nameof(certs));
            }

            // As with Add, a null element stops the loop and throws, while certificates before it
            // have already been removed.
            foreach (X509Certificate2 cert in certs)
            {
                try
                {
                    Remove(cert);
                }
                catch (ArgumentNullException e)
                {
                    throw new ArgumentNullException(nameof(certs), e);
                }
            }
        }

        /// <inheritdoc />
        public void Remove(X509Certificate2Collection certs)
        {
            if (certs == null)
            {
                throw new ArgumentNullException(nameof(certs));
            }

            Remove(certs.Cast<X509Certificate2>());
        }

        /// <inheritdoc />
        public bool Contains(X509Certificate2 cert)
        {
            if (cert == null)
            {
                throw new ArgumentNullException(nameof(cert));
            }

            return _Certs.Contains(cert);
        }

        /// <inheritdoc />
        public void Clear()
        {
            _Certs.Clear();
        }

        /// <inheritdoc />
        public bool IsEmpty()
        {
            return _Certs.Count == 0;
        }

        /// <inheritdoc />
        public IEnumerator GetEnumerator()
        {
            // Returns the HashSet's enumerator as the non-generic IEnumerator. Modifying the set
            // while enumerating makes the enumerator throw.
            return _Certs.GetEnumerator();
        }

        /// <inheritdoc />
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
