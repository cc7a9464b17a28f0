/*
 * Holds hex hashes of certificates' subject public key info, all computed with one HashType that
 * is fixed at construction, Sha1 by default. The Add(string) override also checks that each string
 * is valid hex for that HashType before storing it. The certificate overloads hash each
 * certificate and pass the result to the string members, so lookups inherit StringSet's
 * case-insensitive matching.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using Torritix.Client.Framework.Security.Interfaces;

namespace Torritix.Client.Framework.Security
{
    /// <inheritdoc cref="ICertHashes"/>
    public class SubjectPublicKeyInfoHashes : StringSet, ICertHashes
    {
        public HashType HashType { get; }

        public SubjectPublicKeyInfoHashes()
            : this(HashType.Sha1)
        {
        }

        public SubjectPublicKeyInfoHashes(HashType hashType)
        {
            // Enum.IsDefined rejects numeric values that are not named HashType members.
            if (!Enum.IsDefined(typeof(HashType), hashType))
            {
                throw new ArgumentOutOfRangeException($@"Hash type is invalid: {hashType}");
            }

            HashType = hashType;
        }

        public override void Add(string hash)
        {
            if (hash == null)
            {
                throw new ArgumentNullException(nameof(hash));
            }

            if (string.IsNullOrWhiteSpace(hash))
            {
                throw new ArgumentException($"Argument '{nameof(hash)}' is invalid: '{hash}'");
            }

            // Rejects any string that CryptoHelper.IsValidHashHex does not accept for this set's
            // HashType.
            if (!CryptoHelper.IsValidHashHex(hash, HashType))
            {
                throw new CryptoException(@"Invalid hash: '" + hash + @"'");
            }

            base.Add(hash);
        }

        /// <inheritdoc />
        public void Add(X509Certificate2 cert)
        {
            if (cert == null)
            {
                throw new ArgumentNullException(nameof(cert));
            }

            // The computed hash goes through the overridden Add(string), so it is validated like a
            // caller-supplied string.
            Add(cert.GetSubjectPublicKeyInfoHash(HashType));
        }

        /// <inheritdoc />
        public void Add(IEnumerable<X509Certificate2> certs)
        {
            if (certs == null)
            {
                throw new ArgumentNullException(nameof(certs));
            }

            foreach (X509Certificate2 cert in certs)
            {
                Add(cert);
            }
        }

        /// <inheritdoc />
        public void Add(X509Certificate2Collection certs)
        {
            if (certs == null)
            {
                throw new ArgumentNullException(nameof(certs));
            }

            // Enumerating X509Certificate2Collection yields X509Certificate2, so each item goes to
            // the single-certificate Add. A null collection has already been rejected.
            foreach (X509Certificate2 cert in certs)
            {
                Add(cert);
            }
        }

        /// <inheritdoc />
        public void Remove(X509Certificate2 cert)
        {
            if (cert == null)
            {
                throw new ArgumentNullException(nameof(cert));
            }

            // Remove(string) is not overridden here, so the base method does the removal without
            // the hex check.
            Remove(cert.GetSubjectPublicKeyInfoHash(HashType));
        }

        /// <inheritdoc />
        public void Remove(IEnumerable<X509Certificate2> certs)
        {
            if (certs == null)
            {
                throw new ArgumentNullException(nameof(certs));
            }

            foreach (X509Certificate2 cert in certs)
            {
                Remove(cert);
            }
        }

        /// <inheritdoc />
        public void Remove(X509Certificate2Collection certs)
        {
            if (certs == null)
            {
                throw new ArgumentNullException(nameof(certs));
            }

            foreach (X509Certificate2 cert in certs)
            {
                Remove(cert);
            }
        }

        /// <inheritdoc />
        public bool Contains(X509Certificate2 cert)
        {
            if (cert == null)
            {
                throw new ArgumentNullException(nameof(cert));
            }

            // Hashes the certificate with this set's HashType and looks it up case-insensitively.
            return Contains(cert.GetSubjectPublicKeyInfoHash(HashType));
        }
    }
}
