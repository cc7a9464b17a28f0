/*
 * Turns a certificate into a hash string through CryptoHelper.GenerateHashString. One method
 * hashes only the DER-encoded subject public key info, and the other hashes the certificate's
 * complete raw encoding. Both methods reject a null certificate or an undefined HashType before
 * doing any work. Both wrap any later failure in CertException, keeping the original exception as
 * the inner one.
 */
using Torritix.Client.Framework.Security.Interfaces;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Torritix.Client.Framework.Security
{
    /// <summary>
    /// Certificate helper methods
    /// </summary>
    public static class CertHelper
    {
        #region publickey

        /// <summary>
        /// Generate public key info hash
        /// </summary>
        /// <param name="cert">x509 certificate</param>
        /// <param name="hashType">hash type</param>
        /// <returns>base64 encoded string containing hash</returns>
        public static string GenerateSubjectPublicKeyInfoHash(X509Certificate2 cert, HashType hashType)
        {
            if (cert == null)
            {
                throw new ArgumentNullException(nameof(cert));
            }

            // Catches integers cast to HashType that name no member, such as (HashType)999.
            if (!Enum.IsDefined(typeof(HashType), hashType))
            {
                throw new ArgumentOutOfRangeException(nameof(hashType), hashType, "Unknown hash type");
            }

            try
            {
#pragma warning disable S1871 // Two branches in a conditional structure should not have exactly the same implementation
                byte[] publicKeyInfo;

                // Only support RSA and ECDSA keys,  only used in CSR
                try
                {
                    // GetRSAPublicKey returns null for a non-RSA key, so the null-forgiving
                    // dereference throws, and that exception is what sends control to the ECDsa
                    // attempt.
                    publicKeyInfo = cert.GetRSAPublicKey()!.ExportSubjectPublicKeyInfo();
                }
                catch
                {
                    // If the key is neither RSA nor ECDsa, this throws too, and the outer catch
                    // reports it as CertException.
                    publicKeyInfo = cert.GetECDsaPublicKey()!.ExportSubjectPublicKeyInfo();
                }
#pragma warning restore S1871 // Two branches in a conditional structure should not have exactly the same implementation

                return CryptoHelper.GenerateHashString(publicKeyInfo, hashType, true);
            }
            catch (Exception e)
            {
                throw new CertException("Failed to generate subject public key info hash", e);
            }
        }
        #endregion

        #region thumbprint

        /// <summary>
        /// Generate thumbprint
        /// </summary>
        /// <param name="cert">x509 certificate</param>
        /// <param name="hashType">hash type</param>
        /// <returns>hex string of hash</returns>
        public static string GenerateThumbprint(X509Certificate2 cert, HashType hashType)
        {
            if (cert == null)
            {
                throw new ArgumentNullException(nameof(cert), "cert cannot be null");
            }

            if (!Enum.IsDefined(typeof(HashType), hashType))
            {
                throw new ArgumentOutOfRangeException(nameof(hashType), hashType, "Unknown hash type");
            }

            try
            {
                // RawData is the whole DER certificate, so any differing field changes this value.
                // The public key hash, by contrast, stays the same for every certificate that
                // shares a key.
                return CryptoHelper.GenerateHashString(cert.RawData, hashType, true);
            }
            catch (Exception e)
            {
                throw new CertException("Failed to generate thumbprint", e);
            }
        }
        #endregion
    }
}
