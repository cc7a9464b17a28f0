/*
 * Builds one self-signed X.509 certificate when the object is constructed, and lets callers copy
 * it or write it to a .cer or .pfx file. The RSA key comes from RSA.Create or from the caller, and
 * an ECDSA key comes from the caller. Each constructor checks the CertProperties strings, the
 * algorithm value and the lifetime, then stores the key with a flag saying whether this object
 * owns it. It then calls CreateCertWithRsa or CreateCertWithEcdsa, which first run
 * SetHashAndPadding to set the HashType and RsaSignaturePadding properties that the
 * CertificateRequest reads. An owned key is disposed right after signing, and Dispose disposes it
 * again along with the certificate.
 */
using Torritix.Client.Framework.Security.Interfaces;
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.Versioning;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Torritix.Client.Framework.Security
{
    public class SelfSignedCert : ISelfSignedCertificate, IDisposable
    {
        /// <summary>
        /// Set only by the ECDSA constructor and null otherwise, so Dispose uses the
        /// null-conditional call.
        /// </summary>
        private readonly ECDsa? _ecdsa;
        /// <summary>
        /// True when this object owns _ecdsa and must dispose it.
        /// </summary>
        private readonly bool _disposeEcdsa;

        /// <summary>
        /// Set by both RSA constructors and left null by the ECDSA one.
        /// </summary>
        private readonly RSA? _rsa;
        private readonly bool _disposeRsa;

        private bool _disposed;

        private X509Certificate2 SelfSignedX509Certificate { get; }

        /// <summary>
        /// These defaults are always overwritten by SetHashAndPadding before a CertificateRequest
        /// reads them.
        /// </summary>
        private HashType HashType { get; set; } = HashType.Sha256;
        private RSASignaturePadding RsaSignaturePadding { get; set; } = RSASignaturePadding.Pkcs1;

        /// <summary>
        /// Generates its own RSA key of properties.KeySizeBits and always owns it, so the key is
        /// disposed as soon as the certificate is signed.
        /// </summary>
        public SelfSignedCert(CertProperties properties, SigningAlgorithmType signingAlgorithmType, int daysUntilExpiry = 365)
        {
            if (properties is null)
            {
                throw new ArgumentNullException(nameof(properties));
            }
            if (string.IsNullOrWhiteSpace(properties.IssueTo) || properties.IssueTo.Equals(""))
            {
                throw new ArgumentException("Must provide a valid value for IssueTo variable");
            }
            if (string.IsNullOrWhiteSpace(properties.FriendlyName) || properties.FriendlyName.Equals(""))
            {
                throw new ArgumentException("Must provide a valid value for FriendlyName variable");
            }
            if (string.IsNullOrWhiteSpace(properties.Email) || properties.Email.Equals(""))
            {
                throw new ArgumentException("Must provide a valid value for Email variable");
            }
            // Enum.IsDefined rejects integers cast to the enum that match no declared member. A
            // declared member that is not RS* or PS* passes here and fails later in
            // SetHashAndPadding.
            if (!Enum.IsDefined(typeof(SigningAlgorithmType), signingAlgorithmType))
            {
                throw new InvalidEnumArgumentException(nameof(SigningAlgorithmType), (int)signingAlgorithmType, signingAlgorithmType.GetType());
            }
            // Zero or negative lifetimes are rejected, because the notAfter date would not fall
            // after notBefore.
            if (daysUntilExpiry <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(daysUntilExpiry), daysUntilExpiry, "Value must be greater than 0");
            }

            _rsa = RSA.Create(properties.KeySizeBits);
            _disposeRsa = true;

            SelfSignedX509Certificate = CreateCertWithRsa(properties, signingAlgorithmType, daysUntilExpiry);
        }
        /// <summary>
        /// Uses a caller-supplied RSA key. With the default disposeRsa = true, the caller's key is
        /// disposed during construction, so pass false to keep using it afterwards.
        /// </summary>
        public SelfSignedCert(CertProperties properties, RSA rsa, SigningAlgorithmType signingAlgorithmType, int daysUntilExpiry = 365, bool disposeRsa = true)
        {
            if (properties is null)
            {
                throw new ArgumentNullException(nameof(properties));
            }
            if (string.IsNullOrWhiteSpace(properties.IssueTo) || properties.IssueTo.Equals(""))
            {
                throw new ArgumentException("Must provide a valid value for IssueTo variable");
            }
            if (string.IsNullOrWhiteSpace(properties.FriendlyName) || properties.FriendlyName.Equals(""))
            {
                throw new ArgumentException("Must provide a valid value for FriendlyName variable");
            }
            if (string.IsNullOrWhiteSpace(properties.Email) || properties.Email.Equals(""))
            {
                throw new ArgumentException("Must provide a valid value for Email variable");
            }

            // The null check on rsa runs after the property checks, so a bad CertProperties is
            // reported first.
            _rsa = rsa ?? throw new ArgumentNullException(nameof(rsa));

            if (!Enum.IsDefined(typeof(SigningAlgorithmType), signingAlgorithmType))
            {
                throw new InvalidEnumArgumentException(nameof(SigningAlgorithmType), (int)signingAlgorithmType, signingAlgorithmType.GetType());
            }
            if (daysUntilExpiry <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(daysUntilExpiry), daysUntilExpiry, "Value must be greater than 0");
            }
            _disposeRsa = disposeRsa;

            SelfSignedX509Certificate = CreateCertWithRsa(properties, signingAlgorithmType, daysUntilExpiry);
        }
        public SelfSignedCert(CertProperties properties, ECDsa ecdsa, SigningAlgorithmType signingAlgorithmType, int daysUntilExpiry = 365, bool disposeEcdsa = true)
        {
            if (properties is null)
            {
                throw new ArgumentNullException(nameof(properties));
            }
            if (string.IsNullOrWhiteSpace(properties.IssueTo) || properties.IssueTo.Equals(""))
            {
                throw new ArgumentException("Must provide a valid value for IssueTo variable");
            }
            if (string.IsNullOrWhiteSpace(properties.FriendlyName) || properties.FriendlyName.Equals(""))
            {
                throw new ArgumentException("Must provide a valid value for FriendlyName variable");
            }
            if (string.IsNullOrWhiteSpace(properties.Email) || properties.Email.Equals(""))
            {
                throw new ArgumentException("Must provide a valid value for Email variable");
            }

            _ecdsa = ecdsa ?? throw new ArgumentNullException(nameof(ecdsa));

            if (!Enum.IsDefined(typeof(SigningAlgorithmType), signingAlgorithmType))
            {
                throw new InvalidEnumArgumentException(nameof(SigningAlgorithmType), (int)signingAlgorithmType, signingAlgorithmType.GetType());
            }
            if (daysUntilExpiry <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(daysUntilExpiry), daysUntilExpiry, "Value must be greater than 0");
            }

            _disposeEcdsa = disposeEcdsa;

            SelfSignedX509Certificate = CreateCertWithEcdsa(properties, signingAlgorithmType, daysUntilExpiry);
        }
        /// <summary>
        /// Rebuilds the certificate from its DER-encoded bytes, so the copy holds no private key.
        /// It is a separate object that the caller must dispose, and it stays usable after this
        /// instance is disposed.
        /// </summary>
        public X509Certificate2 GetCertificate()
        {
            return new X509Certificate2(this.SelfSignedX509Certificate.GetRawCertData());
        }
        /// <summary>
        /// The optional password is stored encrypted and is decrypted with the given
        /// DataProtectionScope only while the export runs.
        /// </summary>
        [SupportedOSPlatform("windows")]
        public void ExportToPfxFile(string pfxFilePath, SecureByteArray? securePasswordByteArray = null, DataProtectionScope scope = DataProtectionScope.LocalMachine)
        {
            ExportToFile(pfxFilePath, X509ContentType.Pfx, securePasswordByteArray, scope);
        }
        [SupportedOSPlatform("windows")]
        public void ExportToCerFile(string cerFilePath)
        {
            ExportToFile(cerFilePath, X509ContentType.Cert);
        }

        /// <summary>
        /// Checks run in this order: the path is present, the directory exists, the extension is
        /// present and the extension matches the content type. No file is written unless every
        /// check passes.
        /// </summary>
        [SupportedOSPlatform("windows")]
        private void ExportToFile(string filePath, X509ContentType contentType, SecureByteArray? securePasswordByteArray = null, DataProtectionScope scope = DataProtectionScope.LocalMachine)
        {
            if (string.IsNullOrWhiteSpace(filePath) || filePath.Equals(""))
            {
                throw new ArgumentException("Could not get directory information from file path " + filePath, nameof(filePath));
            }
            // A bare file name such as cert.cer has no directory part, so it fails this check and
            // needs a full or relative directory.
            if (!Directory.Exists(Path.GetDirectoryName(filePath)))
            {
                throw new DirectoryNotFoundException(nameof(filePath));
            }
            var extension = Path.GetExtension(filePath);

            if (string.IsNullOrEmpty(extension))
            {
                throw new ArgumentException("Could not get file extension information from file path " + filePath, nameof(filePath));
            }

            // The comparison lowercases the extension, so .PFX and .Cer are accepted. Content
            // types other than Cert and Pfx skip the extension check.
            switch (contentType)
            {
                case X509ContentType.Cert:
                    if (!extension.ToLower().Equals(".cer"))
                    {
                        throw new ArgumentException("Expected .cer file extension but was " + extension);
                    }
                    break;
                case X509ContentType.Pfx:
                    if (!extension.ToLower().Equals(".pfx"))
                    {
                        throw new ArgumentException("Expected .pfx file extension but was " + extension);
                    }
                    break;
            }

            if (securePasswordByteArray is not null)
            {
                // The decrypted bytes sit in a disposable buffer that the using declaration
                // releases at the end of this block. The bytes are read as text by a StreamReader
                // with default encoding detection and passed as the export password.
                using var pinnedPasswordByteArray = securePasswordByteArray.ToDecryptedBytes(scope);
                using MemoryStream ms = new(pinnedPasswordByteArray.Data);
                using StreamReader sr = new(ms);
                var certBytes = SelfSignedX509Certificate.Export(contentType, sr.ReadToEnd());

                File.WriteAllBytes(filePath, certBytes);
            }
            else
            {
                // Without a password the PFX is exported unprotected, and a .cer holds only the
                // public certificate.
                var certBytes = SelfSignedX509Certificate.Export(contentType);

                File.WriteAllBytes(filePath, certBytes);
            }
        }

        /// <summary>
        /// The constructors assign _rsa and _disposeRsa before calling this method, and the dispose
        /// decision below depends on that. The validity starts at the current UTC time, so
        /// daysUntilExpiry = 365 gives a notAfter exactly 365 days later.
        /// </summary>
        private X509Certificate2 CreateCertWithRsa(CertProperties properties, SigningAlgorithmType signingAlgorithmType, int daysUntilExpiry)
        {
            SetHashAndPadding(signingAlgorithmType);

            // The distinguished name string is passed directly here, while the ECDSA path wraps
            // the same string in X500DistinguishedName.
            var cerReq = new CertificateRequest(properties.DistinguishName(), _rsa!, CryptoHelper.HashTypeToHashAlgorithmName(HashType), RsaSignaturePadding);

            X509Certificate2 certificate2 = cerReq.CreateSelfSigned(new DateTimeOffset(DateTime.UtcNow.AddDays(0)), new DateTimeOffset(DateTime.UtcNow.AddDays(daysUntilExpiry)));

            // When owned, the key is disposed right after signing, and Dispose calls Dispose on it
            // a second time.
            if (_disposeRsa)
            {
                _rsa!.Dispose();
            }
            return certificate2;
        }
        private X509Certificate2 CreateCertWithEcdsa(CertProperties properties, SigningAlgorithmType signingAlgorithmType, int daysUntilExpiry)
        {
            SetHashAndPadding(signingAlgorithmType);

            // The ECDSA request takes only the hash, so the padding that SetHashAndPadding chose
            // is not used on this path.
            var cerReq = new CertificateRequest(new X500DistinguishedName(properties.DistinguishName()), _ecdsa!, CryptoHelper.HashTypeToHashAlgorithmName(HashType));

            X509Certificate2 certificate2 = cerReq.CreateSelfSigned(new DateTimeOffset(DateTime.UtcNow.AddDays(0)), new DateTimeOffset(DateTime.UtcNow.AddDays(daysUntilExpiry)));

            if (_disposeEcdsa)
            {
                _ecdsa!.Dispose();
            }
            return certificate2;
        }
        /// <summary>
        /// The RS prefix selects PKCS#1 v1.5 padding and the PS prefix selects PSS. The digits
        /// select the SHA-2 size, so PS384 gives SHA-384 with PSS. Any other value throws
        /// SigningException.
        /// </summary>
        private void SetHashAndPadding(SigningAlgorithmType signingAlgorithmType)
        {
            switch (signingAlgorithmType)
            {
                case SigningAlgorithmType.RS256:
                    this.HashType = HashType.Sha256;
                    this.RsaSignaturePadding = RSASignaturePadding.Pkcs1;
                    break;
                case SigningAlgorithmType.RS384:
                    this.HashType = HashType.Sha384;
                    this.RsaSignaturePadding = RSASignaturePadding.Pkcs1;
                    break;
                case SigningAlgorithmType.RS512:
                    this.HashType = HashType.Sha512;
                    this.RsaSignaturePadding = RSASignaturePadding.Pkcs1;
                    break;
                case SigningAlgorithmType.PS256:
                    this.HashType = HashType.Sha256;
                    this.RsaSignaturePadding = RSASignaturePadding.Pss;
                    break;
                case SigningAlgorithmType.PS384:
                    this.HashType = HashType.Sha384;
                    this.RsaSignaturePadding = RSASignaturePadding.Pss;
                    break;
                case SigningAlgorithmType.PS512:
                    this.HashType = HashType.Sha512;
                    this.RsaSignaturePadding = RSASignaturePadding.Pss;
                    break;
                default:
                    throw new SigningException($"Signing algorithm not supported for creating a self signed certificate: {signingAlgorithmType}");

            }
        }

        /// <summary>
        /// The _disposed flag makes repeated calls harmless. When disposing is false, only the flag
        /// is set and no managed object is touched.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    if (_disposeRsa)
                    {
                        _rsa?.Dispose();
                    }
                    if (_disposeEcdsa)
                    {
                        _ecdsa?.Dispose();
                    }
                    // Disposes only the internally held certificate, so copies returned by
                    // GetCertificate are unaffected.
                    SelfSignedX509Certificate?.Dispose();
                }
                _disposed = true;
            }
        }
        public void Dispose()
        {
            Dispose(disposing: true);
            // Tells the garbage collector that no finalization is needed, because cleanup has
            // already run.
            GC.SuppressFinalize(this);
        }
    }
}
