/*
 * Wraps one X509 store, obtained from a replaceable IX509StoreFactory, and opens it once in the
 * constructor. The convenience constructors build a CertificateStoreSettings and forward it to the
 * main constructor. The main constructor maps StoreType to a StoreLocation, checks the open flags
 * and opens the store. A CryptographicException from the open is rethrown as
 * CertificateStoreException. Every direct call on the store runs under one lock. The lookup
 * methods (TryGet, Search and the match, hash and thumbprint Contains variants) scan a copy taken
 * from Certificates, so match delegates run without the lock held.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Torritix.Client.Framework.Security.Interfaces;

namespace Torritix.Client.Framework.Security
{
    /// <inheritdoc cref="ICertificateStore"/>
    [ExcludeFromCodeCoverage] // not testable
    internal sealed class CertificateStore : ICertificateStore, IDisposable
    {
        private readonly CertificateStoreSettings _settings;
        private readonly IX509Store               _store;
        private readonly IX509StoreFactory        _x509StoreFactory;
        /// <summary>
        /// Shared lock for every call on _store, including reads through Certificates, Contains and
        /// IsEmpty, the mutators and Dispose.
        /// </summary>
        private readonly object                   _sync = new object();

        /// <summary>
        /// Set by the first Dispose(bool) call so that later Dispose calls return early.
        /// </summary>
        private bool _disposed;

        /// <inheritdoc/>
        public string StoreName => _settings.StoreName;

        /// <inheritdoc/>
        public StoreType StoreType => _settings.StoreType;

        /// <inheritdoc/>
        public X509Certificate2Collection Certificates
        {
            get
            {
                lock (_sync)
                {
                    // Copies the store's collection into a new collection while the lock is held.
                    // TryGet and Search can then enumerate the copy without holding _sync, and
                    // later Add or Remove calls on the store do not change it.
                    return new X509Certificate2Collection(_store.Certificates);
                }
            }
        }

        /// <summary>
        /// Uses the single-argument settings constructor, which selects LocalMachine and ReadOnly.
        /// </summary>
        public CertificateStore(string storeName, IX509StoreFactory x509StoreFactory = null)
            : this(new CertificateStoreSettings(storeName), x509StoreFactory)
        {
        }

        /// <summary>
        /// Opens read-only unless the caller uses the overload that takes explicit flags.
        /// </summary>
        public CertificateStore(string storeName, StoreType storeType, IX509StoreFactory x509StoreFactory = null)
            : this(new CertificateStoreSettings(storeName, storeType, OpenFlags.ReadOnly), x509StoreFactory)
        {
        }

        public CertificateStore(string storeName, StoreType storeType, OpenFlags openFlags, IX509StoreFactory x509StoreFactory = null)
            : this(new CertificateStoreSettings(storeName, storeType, openFlags), x509StoreFactory)
        {
        }

        public CertificateStore(CertificateStoreSettings settings, IX509StoreFactory x509StoreFactory = null)
        {
            // A null factory falls back to a new X509StoreFactory, so _store is always created by
            // some factory.
            _settings = settings ?? throw new ArgumentNullException(nameof(settings));
            _x509StoreFactory = x509StoreFactory ?? new X509StoreFactory();

            // Maps the settings' StoreType to the matching StoreLocation. CertificateStoreSettings
            // already rejects other values, so the default branch is a second guard.
            switch (_settings.StoreType)
            {
                case StoreType.CurrentUser:
                    _store = _x509StoreFactory.Create(_settings.StoreName, StoreLocation.CurrentUser);
                    break;

                case StoreType.LocalMachine:
                    _store = _x509StoreFactory.Create(_settings.StoreName, StoreLocation.LocalMachine);
                    break;

                default:
                    throw new ArgumentException(@"StoreType is not valid", nameof(StoreType));
            }

            OpenFlags openFlags = _settings.OpenFlags;

            // The mask is the OR of the five defined OpenFlags bits: ReadOnly 0, ReadWrite 1,
            // MaxAllowed 2, OpenExistingOnly 4 and IncludeArchived 8, giving 15. Any other bit
            // survives the AND with ~15. For example, 16 & ~15 = 16, which is nonzero, so the
            // flags are rejected.
            int validOpenFlags =
                (int)OpenFlags.IncludeArchived |
                (int)OpenFlags.MaxAllowed |
                (int)OpenFlags.OpenExistingOnly |
                (int)OpenFlags.ReadOnly |
                (int)OpenFlags.ReadWrite;

            if ((openFlags & (OpenFlags)~validOpenFlags) != 0)
            {
                throw new InvalidEnumArgumentException(nameof(openFlags));
            }

            // ForceCreate defaults to true, which leaves the flags unchanged. When the caller sets
            // it to false and has not asked for OpenExistingOnly, that flag is added to the local
            // copy so that opening a store that does not exist fails rather than creating it.
            if (!_settings.OpenFlags.HasFlag(OpenFlags.OpenExistingOnly) &&
                !_settings.ForceCreate)
            {
                openFlags |= OpenFlags.OpenExistingOnly;
            }

            try
            {
                // Only CryptographicException is translated into CertificateStoreException, with
                // the store name and type in the message. Other exceptions from Open propagate
                // unchanged.
                _store.Open(openFlags);
            }
            catch (CryptographicException e)
            {
                throw new CertificateStoreException($"Failed to open certificate store: {StoreName} (type: {StoreType})", e);
            }
        }

        /// <inheritdoc/>
        public void Add(X509Certificate2 certificate)
        {
            // Add, AddRange, Remove, RemoveRange and Delete each forward one call to _store under
            // _sync, so they never interleave with a snapshot being taken in Certificates.
            lock (_sync)
            {
                _store.Add(certificate);
            }
        }

        /// <inheritdoc/>
        public void AddRange(X509Certificate2Collection certificates)
        {
            lock (_sync)
            {
                _store.AddRange(certificates);
            }
        }

        /// <inheritdoc/>
        public void Remove(X509Certificate2 certificate)
        {
            lock (_sync)
            {
                _store.Remove(certificate);
            }
        }

        /// <inheritdoc/>
        public void RemoveRange(X509Certificate2Collection certificates)
        {
            lock (_sync)
            {
                _store.RemoveRange(certificates);
            }
        }

        /// <inheritdoc/>
        public void Delete()
        {
            lock (_sync)
            {
                _store.Delete();
            }
        }

        /// <inheritdoc/>
        public bool Contains(X509Certificate2 certificate)
        {
            lock (_sync)
            {
                // Unlike the match-based lookups, this checks the live collection while holding
                // the lock.
                return _store.Certificates.Contains(certificate);
            }
        }

        /// <inheritdoc/>
        public bool Contains(CertificateMatchHandler match)
        {
            // The match, hash and thumbprint Contains variants all delegate to their TryGet
            // counterparts and discard the found certificate.
            return TryGet(match, out _);
        }

        /// <inheritdoc/>
        public bool ContainsSubjectPublicKeyInfoHash(string hash, HashType hashType)
        {
            return TryGetBySubjectPublicKeyInfoHash(hash, hashType, out _);
        }

        /// <inheritdoc/>
        public bool ContainsThumbprint(string thumbprint, HashType hashType)
        {
            return TryGetByThumbprint(thumbprint, hashType, out _);
        }

        /// <inheritdoc/>
        public bool TryGet(CertificateMatchHandler match, out X509Certificate2 certificate)
        {
            if (match == null)
            {
                throw new ArgumentNullException(nameof(match), @"match cannot be null");
            }

            // Walks the snapshot in collection order and returns the first certificate the
            // delegate accepts. If several certificates match, only the first is reported.
            foreach (X509Certificate2 storeCertificate in Certificates)
            {
                if (match(storeCertificate))
                {
                    certificate = storeCertificate;
                    return true;
                }
            }

            certificate = null;
            return false;
        }

        /// <inheritdoc/>
        public bool TryGetBySubjectPublicKeyInfoHash(string hash, HashType hashType, out X509Certificate2 certificate)
        {
            if (hash == null)
            {
                throw new ArgumentNullException(nameof(hash), @"hash cannot be null");
            }

            // Null hashes have already been rejected, so this rejects empty or whitespace-only
            // hashes with an ArgumentException.
            if (string.IsNullOrWhiteSpace(hash))
            {
                throw new ArgumentException(@"hash is invalid");
            }

            // Enum.IsDefined rejects any numeric value that is not a named HashType member, such
            // as a cast integer outside the enum.
            if (!Enum.IsDefined(typeof(HashType), hashType))
            {
                throw new ArgumentException(@"hashType is invalid");
            }

            // Each certificate's SPKI hash is computed with hashType and compared ignoring case,
            // so "AB12" matches "ab12".
            return TryGet(storeCertificate => string.Equals(storeCertificate.GetSubjectPublicKeyInfoHash(hashType), hash, StringComparison.InvariantCultureIgnoreCase), out certificate);
        }

        /// <inheritdoc/>
        public bool TryGetByThumbprint(string thumbprint, HashType hashType, out X509Certificate2 certificate)
        {
            if (thumbprint == null)
            {
                throw new ArgumentNullException(nameof(thumbprint), @"thumbprint cannot be null");
            }

            if (string.IsNullOrWhiteSpace(thumbprint))
            {
                throw new ArgumentException(@"thumbprint is invalid");
            }

            if (!Enum.IsDefined(typeof(HashType), hashType))
            {
                throw new ArgumentException(@"hashType is invalid");
            }

            // Same scan as the SPKI lookup, but it compares the certificate thumbprint computed
            // for hashType, again ignoring case.
            return TryGet(storeCertificate => string.Equals(storeCertificate.GetThumbprint(hashType), thumbprint, StringComparison.InvariantCultureIgnoreCase), out certificate);
        }

        /// <inheritdoc/>
        public X509Certificate2Collection Search(CertificateMatchHandler match)
        {
            if (match == null)
            {
                throw new ArgumentNullException(nameof(match), @"match cannot be null");
            }

            // Collects every matching certificate in snapshot order. It returns an empty
            // collection, not null, when nothing matches.
            X509Certificate2Collection validCertificates = Certificates;
            var result = new X509Certificate2Collection();

            foreach (X509Certificate2 validCertificate in validCertificates)
            {
                if (match(validCertificate))
                {
                    result.Add(validCertificate);
                }
            }

            return result;
        }

        /// <inheritdoc/>
        public bool IsEmpty()
        {
            lock (_sync)
            {
                // Reads the live count under the lock rather than copying the collection.
                return _store.Certificates.Count == 0;
            }
        }

        /// <summary>
        /// Only the first call does anything. With disposing false it marks the object disposed
        /// without touching _store, and the public Dispose always passes true.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            _disposed = true;

            if (!disposing)
            {
                return;
            }

            lock (_sync)
            {
                _store?.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
    }
}
