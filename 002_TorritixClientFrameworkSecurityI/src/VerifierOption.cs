using System;

namespace Torritix.Client.Framework.Security.Interfaces
{
    /// <summary>
    /// Flags that relax a verifier's checks; with none set (None) every check applies. Names of
    /// one meaning share a bit: the Ignore* names read by older verifiers are the Allow* ones, and
    /// OCSPOTF (revocation from cached data only) is AllowOffline.
    /// </summary>
    [Flags]
    public enum VerifierOption
    {
        None = 0,
        NO_OPTION = None,
        Default = None,

        AllowExpiredCert = 0x1,
        AllowExpiredCertificates = AllowExpiredCert,
        IgnoreCertExpiration = AllowExpiredCert,
        AllowPartialChain = 0x2,
        IgnorePartialChain = AllowPartialChain,
        AllowRevokeUnknown = 0x4,
        AllowNoRevocationCheck = 0x8,
        AllowRevoked = 0x10,
        IgnoredRevoked = AllowRevoked,
        AllowUnknownCert = 0x20,
        IgnoredUntrustedRootCert = AllowUnknownCert,
        AllowUnknownCertificateAuthority = 0x40,
        AllowOffline = 0x80,
        OCSPOTF = AllowOffline,
        AllowNoSignatures = 0x100,
        AllowNoRevocationCheckUnknownCertificateAuthority = 0x200,
        AllowNoCertificate = 0x400,
        AllowNameMismatch = 0x800,

        /// <summary>
        /// Asks for no relaxation; no verifier reads these two.
        /// </summary>
        PromptForAuth = 0x1000,
        RequireSignature = 0x2000,

        /// <summary>
        /// Only tampering is checked: the signature must still match the file, while every
        /// certificate-chain check is allowed to fail. A missing signature is not allowed.
        /// </summary>
        CheckTamper = AllowExpiredCert | AllowPartialChain | AllowRevokeUnknown | AllowNoRevocationCheck
            | AllowRevoked | AllowUnknownCert | AllowUnknownCertificateAuthority,

        /// <summary>
        /// Every check applies: no Allow* (or Ignore*) bit is set.
        /// </summary>
        All = None,
    }
}
