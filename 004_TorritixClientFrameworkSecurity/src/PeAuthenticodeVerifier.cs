using System.Runtime.Versioning;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Torritix.Client.Framework.Security.Interfaces;

namespace Torritix.Client.Framework.Security;

/// <summary>
/// TorritixPeAuthenticodeVerifier for verifying the authenticode in a file.
/// </summary>
[SupportedOSPlatform("windows")]
public class PeAuthenticodeVerifier : BaseVerifier, IFileSigningVerifier
{
    /// <summary>
    /// The default verifier options that will always be set
    /// </summary>
    public const VerifierOption DefaultOptions = VerifierOption.AllowNoRevocationCheck |
                                                VerifierOption.AllowNoRevocationCheckUnknownCertificateAuthority |
                                                VerifierOption.AllowOffline |
                                                VerifierOption.AllowExpiredCertificates;

    /// <summary>
    /// Initializes a new instance of the PeAuthenticodeVerifier class.
    /// </summary>
    /// <remarks> Refer to DefaultOptions for default options that will always be set.</remarks>
    public PeAuthenticodeVerifier()
        : this(DefaultOptions, true)
    {
    }

    /// <summary>
    /// Initializes a new instance of the PeAuthenticodeVerifier class with the specified verifier options.
    /// </summary>
    /// <param name="options"> The verifier options.</param>
    /// <param name="omitDefaultOptions"> Specifies whether to omit the default options.</param>
    /// <remarks> Refer to DefaultOptions for default options that will always be set.</remarks>
    public PeAuthenticodeVerifier(VerifierOption options, bool omitDefaultOptions = false)
        : base(omitDefaultOptions ? options : options | DefaultOptions)
    {
    }

    /// <summary>
    /// Verifying the content in the given IFileLock.
    /// </summary>
    /// <param name="fileLock"> The IFileLock object. </param>
    /// <param name="throwExceptions"> If true, the verification failures will be thrown as exception, else it just returns the torritix error code. </param>
    /// <returns> 0 for success, error number E_INVALIDARG if skipped. </returns>
    public virtual int Verify(Interfaces.IFileLock fileLock, bool throwExceptions = false)
    {
        try
        {
            if (fileLock == null)
            {
                throw new ArgumentNullException(nameof(fileLock), @"Argument 'fileLock' is null");
            }
            if (!fileLock.Locked)
            {
                // The file is locked before anything else, even when AllowNoSignatures makes the
                // method return early.
                fileLock.Lock();
            }

            // Skip verification and just return success
            if (Options.Contains(VerifierOption.AllowNoSignatures))
            {
                // This path makes no WinTrust call and skips Constraints entirely.
                return Constants.E_SUCCESS;
            }

            var validatedSigningCerts = new List<FileSigningValidationCert>();
            using (var winTrustFileInfo = new WinTrust.FileInfo(fileLock.Filepath))
            {
                // WSS_GET_SECONDARY_SIG_COUNT makes the first call report how many secondary
                // signatures follow.
                using var signingSettings = new WinTrust.SignatureSettings(WinTrust.SignatureSettings.Flags.WSS_VERIFY_SPECIFIC | WinTrust.SignatureSettings.Flags.WSS_GET_SECONDARY_SIG_COUNT);
                using var winTrustData = new WinTrust.Data(winTrustFileInfo, signingSettings);
                // Windows 7 and 8 don't like this data for some reason, so we are just clearing it.
                if (Environment.OSVersion.Version <= new Version(6, 2, 0, 0))
                {
                    // With settings cleared, the count is never read. numberOfSecondarySignatures
                    // then stays -1, and only the primary signature is checked.
                    winTrustData.signatureSettings = null;
                }
                // -1 makes the loop run once. If secondarySigs is reported as 2, indexes 0, 1 and
                // 2 are verified, giving three passes.
                var numberOfSecondarySignatures = -1;
                var indexer = 0u;
                do
                {
                    // Each pass opens its own WinTrust state, which the finally block closes.
                    winTrustData.hWVTStateData = 0;
                    winTrustData.stateAction = WinTrust.Data.StateAction.WTD_STATEACTION_VERIFY;
                    if (winTrustData.signatureSettings != null)
                    {
                        winTrustData.signatureSettings.index = indexer;
                    }
                    try
                    {
                        int result = WinTrust.WinVerifyTrust(null, WinTrust.ACTION_GENERIC_VERIFY_V2, winTrustData);
                        if (result != Constants.E_SUCCESS)
                        {
                            // The first failing signature ends the method, and certificates
                            // already collected are discarded.
                            return result;
                        }
                        if (indexer == 0 && winTrustData.signatureSettings != null)
                        {
                            // Get Number of secondary signatures
                            numberOfSecondarySignatures = (int)winTrustData.signatureSettings.secondarySigs;
                            // Make sure to disable getting the number of secondary signatures when verifying remaining signatures
                            winTrustData.signatureSettings.flags = WinTrust.SignatureSettings.Flags.WSS_VERIFY_SPECIFIC;
                        }

                        // Get cert info from checking the subject.
                        var providerData = WinTrust.WTHelperProvDataFromStateData(winTrustData.hWVTStateData);
                        // Only the first signer of the current signature is read.
                        var providerSigner = WinTrust.WTHelperGetProvSignerFromChain(providerData, 0);
                        // VerifyAsOf is kept only when it is earlier than the provider's system
                        // time; otherwise the default value is stored.
                        var validationDateTime = providerSigner.VerifyAsOf < providerData.SystemTime ? providerSigner.VerifyAsOf : default;
                        var hashOid = new Oid(providerSigner.Signer.HashAlgorithm.ObjId);
                        // FriendlyName can be null for an OID the platform does not know.
                        var hashAlgorithm = hashOid.FriendlyName;
                        var certChain = new List<X509Certificate2>();
                        for (uint j = 0; j < providerSigner.CertChainCount; j++)
                        {
                            var cert = WinTrust.WTHelperGetProvCertFromChain(providerSigner, j);
                            certChain.Add(cert);
                        }
                        var fileSigningCertificateInformation = new FileSigningValidationCert(validationDateTime, hashAlgorithm, certChain);
                        validatedSigningCerts.Add(fileSigningCertificateInformation);

                        // Manually build the chain unless an unknown certificate authority is allowed
                        if (!Options.Contains(VerifierOption.AllowUnknownCertificateAuthority))
                        {
                            var signingCertChain = new X509Chain
                            {
                                ChainPolicy = new X509ChainPolicy
                                {
                                    RevocationMode = GetRevocationMode(),
                                    RevocationFlag = GetRevocationFlag(),
                                    VerificationFlags = GetVerificationFlags()
                                }
                            };
                            // The first certificate WinTrust reported is taken as the signer. An
                            // empty chain makes First() throw, which ends in the generic code.
                            // This rebuild applies this verifier's revocation and flag policy on
                            // top of WinTrust's result.
                            if (!signingCertChain.Build(fileSigningCertificateInformation.Chain.First()))
                            {
                                int cert_result = VerifyCertChain(signingCertChain);
                                if (cert_result != Constants.E_SUCCESS)
                                {
                                    return cert_result;
                                }
                            }
                        }
                    }
                    finally
                    {
                        // Runs on every exit from the try, including the early returns, so each
                        // state opened above is closed.
                        winTrustData.stateAction = WinTrust.Data.StateAction.WTD_STATEACTION_CLOSE;
                        WinTrust.WinVerifyTrust(null, WinTrust.ACTION_GENERIC_VERIFY_V2, winTrustData); // Close handle
                    }
                    // indexer is uint and the count is int, so C# compares them as long. With a
                    // count of -1, the test 1 <= -1 is false and the loop ends after one pass.
                    indexer++;
                } while (indexer <= numberOfSecondarySignatures);
            }
            if (validatedSigningCerts.Count == 0)
            {
                return unchecked((int)0x800B0100);
            }
            if (Constraints == null)
            {
                return Constants.E_SUCCESS;
            }
            var validationInfo = new FileSigningValidationInfo(fileLock.Filepath, validatedSigningCerts);
            // Constraints see the file path and one entry per verified signature.
            return Constraints.Verify(validationInfo) ? Constants.E_SUCCESS : unchecked((int)0x800B0111);
        }
        catch when (!throwExceptions)
        {
            //Ignore the exception and just return the error code below.
        }
        return unchecked((int)0x800B010B);
    }
}
