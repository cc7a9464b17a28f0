/*
 * Checks the statuses of an X509Chain and returns an integer result code. Problems stop
 * verification unless the verifier options allow them. The options are fixed when the object is
 * built. The trusted root set and the constraints can be assigned later. The verification flags,
 * revocation mode and revocation flag are derived from the same options, as values of the types an
 * X509ChainPolicy takes, so chain building and status checking follow one policy.
 */
using Torritix.Client.Framework.Security.Interfaces;
using System.Security.Cryptography.X509Certificates;

namespace Torritix.Client.Framework.Security;

public abstract class BaseVerifier
{
    public virtual IVerifierOptions Options { get; }
    public virtual ICerts TrustedRootCerts { get; set; }
    public virtual IConstraints Constraints { get; set; }

    /// <summary>
    /// With VerifierOption.None no allowance is set, so every status entry that VerifyCertChain
    /// looks at produces an error code.
    /// </summary>
    protected BaseVerifier() : this(VerifierOption.None) { }
    protected BaseVerifier(VerifierOption options)
    {
        this.Options = new VerifierOptions(options);
    }

    /// <summary>
    /// Walks ChainStatus in order and returns the code of the first entry that is not allowed. It
    /// returns E_SUCCESS when every entry is allowed or when the array is empty. Example: statuses
    /// NotTimeValid then PartialChain, with only AllowExpiredCert set: the first entry is skipped
    /// and the second returns CERT_E_CHAINING.
    /// </summary>
    protected virtual int VerifyCertChain(X509Chain chain)
    {
        foreach (X509ChainStatus status in chain.ChainStatus)
        {
            switch (status.Status)
            {
                case X509ChainStatusFlags.NotTimeValid:
                    if (!this.Options.Contains(VerifierOption.AllowExpiredCert))
                    {
                        return -2146762495;
                    }
                    break;

                // This status returns immediately, whatever options are set.
                case X509ChainStatusFlags.CtlNotTimeValid:
                    return 131072;

                case X509ChainStatusFlags.PartialChain:
                    if (!this.Options.Contains(VerifierOption.AllowPartialChain))
                    {
                        return (int)CryptVerifyMessageError.CERT_E_CHAINING;
                    }
                    break;

                case X509ChainStatusFlags.RevocationStatusUnknown:
                    if (!this.Options.Contains(VerifierOption.AllowRevokeUnknown))
                    {
                        return -2146885614;
                    }
                    break;

                case X509ChainStatusFlags.OfflineRevocation:
                    if (!this.Options.Contains(VerifierOption.AllowNoRevocationCheck))
                    {
                        return -2146885613;
                    }
                    break;

                case X509ChainStatusFlags.Revoked:
                    if (!this.Options.Contains(VerifierOption.AllowRevoked))
                    {
                        return (int)CryptVerifyMessageError.CERT_E_REVOKED;
                    }
                    break;
                case X509ChainStatusFlags.UntrustedRoot:
                    // Without AllowUnknownCert, an untrusted root passes only when
                    // TrustedRootCerts is assigned and contains the certificate that
                    // chain.GetRootCertificate returns. A null set rejects the chain outright.
                    if (!this.Options.Contains(VerifierOption.AllowUnknownCert))
                    {
                        if (this.TrustedRootCerts == null)
                        {
                            return (int)CryptVerifyMessageError.CERT_E_UNTRUSTEDROOT;
                        }
                        var rootCert = chain.GetRootCertificate();
                        if (!this.TrustedRootCerts.Contains(rootCert))
                        {
                            return (int)CryptVerifyMessageError.CERT_E_UNTRUSTEDROOT;
                        }
                    }
                    break;
                // Any status flag not listed above fails at once, so a newly handled status needs
                // its own case here.
                default:
                    return -2146762485;
            };
        }
        return Constants.E_SUCCESS;
    }

    protected virtual X509RevocationMode GetRevocationMode()
    {
        // OCSPOTF selects Offline revocation checking; without it, checking is Online.
        return (this.Options.Contains(VerifierOption.OCSPOTF) ? X509RevocationMode.Offline : X509RevocationMode.Online);
    }

    protected virtual X509RevocationFlag GetRevocationFlag()
    {
        return X509RevocationFlag.EntireChain;
    }

    protected virtual X509VerificationFlags GetVerificationFlags()
    {
        // Pairs with the NotTimeValid case in VerifyCertChain: AllowExpiredCert both tells chain
        // building to ignore validity periods and lets the status pass.
        return (this.Options.Contains(VerifierOption.AllowExpiredCert) ? X509VerificationFlags.IgnoreNotTimeValid : X509VerificationFlags.NoFlag);
    }
}
