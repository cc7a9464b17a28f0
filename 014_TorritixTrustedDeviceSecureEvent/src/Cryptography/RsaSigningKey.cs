using System;
using System.Collections.Generic;
using Torritix.TrustedDevice.Common.Interfaces;
using Torritix.TrustedDevice.SecureEventLog.Interfaces;
using Torritix.TrustedDevice.SecureEventLog.DriverInterface;
using Torritix.TrustedDevice.SelCrypt.Interfaces;
using System.Security.Cryptography;

namespace Torritix.TrustedDevice.SecureEventLog.Cryptography
{
    /// <summary>
    /// Holds one RSA key pair. PublicKey and PrivateKey are null until Create or Open loads a key.
    /// </summary>
    public class RsaSigningKey : ISigningKey
    {
        int _bits;
        BcryptRsaKey _fullKey;

        bool _disposedValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="RsaSigningKey"/> class.
        /// </summary>
        /// <param name="bits">The number of bits for the RSA key.</param>
        public RsaSigningKey(int bits = 4096)
        {
            // The size is used only when a new key is generated. A key loaded from storage keeps
            // its own size.
            _bits = bits;
        }

        /// <summary>
        /// Gets the public RSA key.
        /// </summary>
        public BcryptRsaKey PublicKey => _fullKey?.GetPublic();

        /// <summary>
        /// Gets the private RSA key.
        /// </summary>
        public BcryptRsaKey PrivateKey => _fullKey?.GetPrivate();

        /// <summary>
        /// Creates a new RSA key.
        /// </summary>
        public void Create()
        {
            // The new key is kept only in memory and is never written to storage. The private
            // parameters are exported before the provider is disposed.
            using (var rsa = new RSACryptoServiceProvider(_bits))
            {
                RsaKeyBlobCsp rsaKeyBlob = new RsaKeyBlobCsp(rsa.ExportParameters(true), _bits);

                _fullKey = rsaKeyBlob.RsaKey;
            }
        }

        /// <summary>
        /// Creates a new RSA key and stores it in the specified secure storage.
        /// </summary>
        /// <param name="storage">The secure storage.</param>
        /// <param name="name">The name of the key.</param>
        public void Create(ISecureStorage storage, string name)
        {
            byte[] buffer = null;
            // A read failure propagates. Only a missing key causes a new key to be generated
            // and saved under this name.
            try
            {
                buffer = storage.RetrieveData(name);
            }
            catch (KeyNotFoundException)
            {
            }

            if (buffer == null)
            {
                using (var rsa = new RSACryptoServiceProvider(_bits))
                {
                    RsaKeyBlobCsp rsaKeyBlob = new RsaKeyBlobCsp(rsa.ExportParameters(true), _bits);

                    _fullKey = rsaKeyBlob.RsaKey;

                    storage.SaveData(name, _fullKey.GetBytes());
                }
            }
            else
            {
                _fullKey = new BcryptRsaKey();
                _fullKey.SetBlob(buffer);
            }
        }

        /// <summary>
        /// Opens an RSA key from the specified secure storage.
        /// </summary>
        /// <param name="storage">The secure storage.</param>
        /// <param name="name">The name of the key.</param>
        public void Open(ISecureStorage storage, string name)
        {
            // Unlike Create, a missing key propagates here as well. When nothing is returned, the
            // key already held is left unchanged.
            var buffer = storage.RetrieveData(name);

            if (buffer != null)
            {
                _fullKey = new BcryptRsaKey();
                _fullKey.SetBlob(buffer);
            }
        }

        /// <summary>
        /// Gets the bytes of the RSA key.
        /// </summary>
        /// <returns>The bytes of the RSA key.</returns>
        public byte[] GetBytes() => _fullKey.GetBytes();

        protected virtual void Dispose(bool disposing)
        {
            // Only the first call releases anything, so later calls do nothing.
            if (!_disposedValue)
            {
                if (disposing)
                {
                    _fullKey?.Dispose();
                    PublicKey?.Dispose();
                    PrivateKey?.Dispose();
                }

                _disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
    }
}
