/*
 * Maps a built X509 chain to a numeric result, where zero means success, and adds a pinned-root
 * rule to the base verifier's checks. VerifyCertChain walks the chain status flags in order and
 * returns the first failing code. Unknown or offline revocation status fails only when the chain's
 * root is one of the pinned roots; otherwise it is passed over. The callback overload turns the
 * server-supplied chain into an extra certificate store before verification.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using Torritix.Client.Framework.Security;
using Torritix.Client.Framework.Security.Interfaces;

namespace Torritix.TrustedDevice.Common.CertVerifiers
{
    /// <summary>
    /// SslCertVerifier variant that only fails on unknown or offline revocation
    /// status when the chain ends at one of the pinned root certificates.
    /// </summary>
    public class ProxyAwareSslCertVerifier : SslCertVerifier
    {
        private const int CERT_E_EXPIRED = unchecked((int)0x800B0101);
        private const int CtlNotTimeValidResult = 131072;
        private const int CERT_E_CHAINING = unchecked((int)0x800B010A);
        private const int CRYPT_E_NO_REVOCATION_CHECK = unchecked((int)0x80092012);
        private const int CRYPT_E_REVOCATION_OFFLINE = unchecked((int)0x80092013);
        private const int CERT_E_REVOKED = unchecked((int)0x800B010C);
        private const int CERT_E_UNTRUSTEDROOT = unchecked((int)0x800B0109);
        private const int TRUST_E_FAIL = unchecked((int)0x800B010B);

        /// <summary>
        /// This may be null, in which case no root counts as pinned and revocation status problems
        /// never fail a chain.
        /// </summary>
        private readonly ICerts _torritixRootCerts;

        public ProxyAwareSslCertVerifier(ICerts torritixRootCerts)
            : base(VerifierOption.All, false)
        {
            _torritixRootCerts = torritixRootCerts;
        }

        /// <summary>
        /// Handles the RemoteCertificateValidationCallback path, which supplies
        /// the server chain via chain.ChainElements. Passes the elements after
        /// the leaf as an extra store for the verification.
        /// </summary>
        [Obsolete("Prefer Verify(X509Certificate, SslPolicyErrors). This overload is kept for the RemoteCertificateValidationCallback path which supplies the server chain.")]
        public override int Verify(X509Certificate cert, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors, bool throwExceptions = false)
        {
            // Example: a three-element chain puts elements 1 and 2 into the store and leaves out
            // element 0, the leaf that is passed as cert. With one element or none, the base path
            // runs unchanged.
            if (chain?.ChainElements?.Count > 1)
            {
                X509Certificate2Collection extraStore = new X509Certificate2Collection();
                for (int i = 1; i < chain.ChainElements.Count; i++)
                {
                    extraStore.Add(chain.ChainElements[i].Certificate);
                }
                return VerifyWithExtraStore(cert, extraStore, sslPolicyErrors, throwExceptions);
            }
            return base.Verify(cert, chain, sslPolicyErrors, throwExceptions);
        }

        protected override int VerifyCertChain(X509Chain chain)
        {
            // The root is computed once, before the loop, because both revocation cases and the
            // untrusted-root case depend on it.
            X509Certificate2 root = chain.GetRootCertificate();

            bool chainRootIsTorritixTrusted =
                root != null
                && _torritixRootCerts != null
                && _torritixRootCerts.Contains(root);

            // Statuses are checked in the order the chain reports them, and the first failure
            // wins; an empty status list returns 0.
            foreach (X509ChainStatus chainStatus in chain.ChainStatus)
            {
                switch (chainStatus.Status)
                {
                    case X509ChainStatusFlags.NotTimeValid:
                        if (!Options.Contains(VerifierOption.IgnoreCertExpiration))
                        {
                            return CERT_E_EXPIRED;
                        }
                        break;

                    case X509ChainStatusFlags.CtlNotTimeValid:
                        // This fails whatever the verifier options are.
                        return CtlNotTimeValidResult;

                    case X509ChainStatusFlags.PartialChain:
                        if (!Options.Contains(VerifierOption.IgnorePartialChain))
                        {
                            return CERT_E_CHAINING;
                        }
                        break;

                    // A chain whose root is not pinned is not failed for a missing revocation
                    // answer.
                    case X509ChainStatusFlags.RevocationStatusUnknown:
                        if (chainRootIsTorritixTrusted)
                        {
                            return CRYPT_E_NO_REVOCATION_CHECK;
                        }
                        break;

                    case X509ChainStatusFlags.OfflineRevocation:
                        if (chainRootIsTorritixTrusted)
                        {
                            return CRYPT_E_REVOCATION_OFFLINE;
                        }
                        break;

                    case X509ChainStatusFlags.Revoked:
                        if (!Options.Contains(VerifierOption.IgnoredRevoked))
                        {
                            return CERT_E_REVOKED;
                        }
                        break;

                    // Unless the option ignores it, an untrusted root still passes when the base
                    // verifier's own TrustedRootCerts contains it; a null TrustedRootCerts always
                    // fails.
                    case X509ChainStatusFlags.UntrustedRoot:
                        if (!Options.Contains(VerifierOption.IgnoredUntrustedRootCert))
                        {
                            if (TrustedRootCerts == null)
                            {
                                return CERT_E_UNTRUSTEDROOT;
                            }
                            if (!TrustedRootCerts.Contains(root))
                            {
                                return CERT_E_UNTRUSTEDROOT;
                            }
                        }
                        break;

                    default:
                        // Any flag not listed here, such as a signature or name constraint status,
                        // fails the whole chain.
                        return TRUST_E_FAIL;
                }
            }

            return 0;
        }
    }
}
