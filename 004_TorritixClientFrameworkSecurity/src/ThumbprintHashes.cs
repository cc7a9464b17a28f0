/*
 * Holds hex certificate thumbprints, all computed with one HashType chosen at construction, Sha1
 * by default. Added strings must be valid hex for that type. Certificate overloads compute the
 * thumbprint and route it to the string Add, Remove and Contains of StringSet, so matching ignores
 * case. The list constructor sets the final HashType before adding entries, so each entry is
 * checked against the requested type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security.Cryptography.X509Certificates;
using Torritix.Client.Framework.Security.Interfaces;

namespace Torritix.Client.Framework.Security
{
    /// <inheritdoc cref="ICertHashes" />
    public class ThumbprintHashes : StringSet, ICertHashes
    {
        public HashType HashType { get; }

        /// <summary>
        /// Constructs ThumbprintHashes object with default settings
        /// </summary>
        public ThumbprintHashes()
            : this(HashType.Sha1)
        {
        }

        /// <summary>
        /// Constructs ThumbprintHashes object with specific hash type setting
        /// </summary>
        /// <param name="hashType">Type of hash to be used in thumbprint</param>
        public ThumbprintHashes(HashType hashType)
        {
            // A HashType value outside the named members throws ArgumentOutOfRangeException here.
            if (!Enum.IsDefined(typeof(HashType), hashType))
            {
                throw new ArgumentOutOfRangeException($@"Hash type is invalid: {hashType}");
            }

            HashType = hashType;
        }

        /// <summary>
        /// Constructs ThumbprintHashes object with specific hash type setting
        /// </summary>
        /// <param name="hashList">List of thumbprints whitelisted</param>
        /// <param name="hashType">Type of thumbprints in the list. Must be Sha1 or Sha256</param>
        public ThumbprintHashes(IList<string> hashList, HashType hashType = HashType.Sha1)
            : this(HashType.Sha1)
        {
            // Runs after the chained constructor has set HashType to Sha1. A null list is rejected
            // before anything is added.
            if (hashList == null)
            {
                throw new ArgumentNullException(nameof(hashList), "Argument 'hashList' is null");
            }

            if (!Enum.IsDefined(typeof(HashType), hashType))
            {
                // The same validity check as the single-argument constructor, but it throws
                // InvalidEnumArgumentException instead.
                throw new InvalidEnumArgumentException($"Hash type is invalid: {hashType}");
            }

            // Overwrites the Sha1 from the chained constructor. This has to happen before the loop
            // so that each thumbprint is validated as a hashType hash.
            HashType = hashType;

            foreach (var thumbprint in hashList)
            {
                // Goes through the overridden Add. A null, blank or malformed entry throws, and
                // the constructor fails.
                Add(thumbprint);
            }
        }

        /// <inheritdoc />
        public override void Add(string hash)
        {
            if (hash == null)
            {
                throw new ArgumentNullException(nameof(hash), "Argument 'hash' is null");
            }

            if (string.IsNullOrWhiteSpace(hash))
            {
                throw new ArgumentException($"Argument '{nameof(hash)}' is invalid: '{hash}'", nameof(hash));
            }

            // Rejects any string that CryptoHelper.IsValidHashHex does not accept for the set's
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
                throw new ArgumentNullException(nameof(cert), "Argument 'cert' is null");
            }

            // Uses the GetThumbprint extension with this set's HashType, and the result is
            // validated by Add(string).
            Add(cert.GetThumbprint(HashType));
        }

        /// <inheritdoc />
        public void Add(IEnumerable<X509Certificate2> certs)
        {
            if (certs == null)
            {
                throw new ArgumentNullException(nameof(certs), "Argument 'certs' is null");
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
                throw new ArgumentNullException(nameof(certs), "Argument 'certs' is null");
            }

            // A null collection has already been rejected. Each certificate is added individually,
            // and the first failure stops the loop.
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
                throw new ArgumentNullException(nameof(cert), "Argument 'cert' is null");
            }

            // Remove(string) comes from StringSet, so the computed thumbprint is removed without
            // the hex check.
            Remove(cert.GetThumbprint(HashType));
        }

        /// <inheritdoc />
        public void Remove(IEnumerable<X509Certificate2> certs)
        {
            if (certs == null)
            {
                throw new ArgumentNullException(nameof(certs), "Argument 'certs' is null");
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
                throw new ArgumentNullException(nameof(certs), "Argument 'certs' is null");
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
                throw new ArgumentNullException(nameof(cert), "Argument 'cert' is null");
            }

            // The thumbprint is computed with the set's HashType, so a certificate matches only
            // entries stored as that type of hash.
            return Contains(cert.GetThumbprint(HashType));
        }
    }
}
