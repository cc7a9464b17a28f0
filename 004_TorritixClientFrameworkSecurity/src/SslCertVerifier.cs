using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Torritix.Client.Framework.Security.Interfaces;

namespace Torritix.Client.Framework.Security;

/// <summary>
/// SslCertVerifier certificate verifier for SSL configuration
/// </summary>
public class SslCertVerifier : BaseVerifier, ISslCertVerifier
{
    /// <summary>
    /// The default verifier options that will always be set
    /// </summary>
    public const VerifierOption DefaultOptions = VerifierOption.Default;

    /// <summary>
    /// Initializes a new instance of the SslCertVerifier class.
    /// </summary>
    /// <remarks> Refer to DefaultOptions for default options that will always be set.</remarks>
    public SslCertVerifier()
        : this(DefaultOptions, true)
    {
    }

    /// <summary>
    /// Initializes a new instance of the SslCertVerifier class with the specified verifier options.
    /// </summary>
    /// <param name="options"> The verifier options. </param>
    /// <param name="omitDefaultOptions"> Specifies whether to omit the default options. </param>
    /// <remarks> Refer to DefaultOptions for default options that will always be set.</remarks>
    public SslCertVerifier(VerifierOption options, bool omitDefaultOptions = false)
        : base(omitDefaultOptions ? options : options | DefaultOptions)
    {
    }

    /// <summary>
    /// Verifies the SSL certificate.
    /// This method matches the ServerCertificateValidationCallback delegate signature.
    /// If you have set an SSL policy error, use this signature.
    /// If there are no SSL errors, use the certificate-only signature instead.
    /// </summary>
    /// <param name="sender"> The consumer that is processing the certificate. </param>
    /// <param name="cert"> The certificate to verify. </param>
    /// <param name="chain"> The certificate chain. </param>
    /// <param name="sslPolicyErrors"> The SSL policy errors. </param>
    /// <returns> True if the certificate is valid, false otherwise. </returns>
    [Obsolete("Starting August 2021, this method has been deprecated and does not use the chain parameter due to issues/vulnerabilities. Please use the Verify(object sender, X509Certificate cert, SslPolicyErrors sslPolicyErrors) method instead.")]
    public virtual bool Verify(object sender, X509Certificate cert, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
    {
        // The chain argument is ignored; the chain is always rebuilt locally.
        return Verify(cert, chain, sslPolicyErrors) == Constants.E_SUCCESS;
    }

    /// <summary>
    /// Verifies the SSL certificate.
    /// This method is preferred for .net core.
    /// If you have set an SSL policy error, use this signature.
    /// If there are no SSL errors, use the certificate-only signature instead.
    /// </summary>
    /// <param name="cert"> The certificate to verify. </param>
    /// <param name="chain"> The certificate chain. </param>
    /// <param name="sslPolicyErrors"> The SSL policy errors. </param>
    /// <param name="throwExceptions">True if exceptions should be thrown instead of the call being hard failed. </param>
    /// <returns> 0 if the certificate is valid, error number otherwise. </returns>
    [Obsolete("Starting August 2021, this method has been deprecated and does not use the chain parameter due to issues/vulnerabilities. Please use the Verify(object sender, X509Certificate cert, SslPolicyErrors sslPolicyErrors, bool throwExceptions = false) method instead.")]
    public virtual int Verify(X509Certificate cert, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors, bool throwExceptions = false)
    {
        // chain is dropped here as well.
        return Verify(cert, sslPolicyErrors, throwExceptions);
    }

    /// <summary>
    /// Verifies the SSL certificate.
    /// This method matches the ServerCertificateValidationCallback delegate signature.
    /// If you have set an SSL policy error, use this signature.
    /// If there are no SSL errors, use the certificate-only signature instead.
    /// </summary>
    /// <param name="sender"> The consumer that is processing the certificate. </param>
    /// <param name="cert"> The certificate to verify. </param>
    /// <param name="sslPolicyErrors"> The SSL policy errors. </param>
    /// <returns> True if the certificate is valid, false otherwise. </returns>
    public virtual bool Verify(
        object sender,
        X509Certificate cert,
        System.Net.Security.SslPolicyErrors sslPolicyErrors)
    {
        // sender is not used.
        return Verify(cert, sslPolicyErrors) == Constants.E_SUCCESS;
    }

    /// <summary>
    /// Verifies the SSL cert directly. This method is preferred for .net core. 
    /// </summary>
    /// <param name="cert"> The certificate to verify. </param>
    /// <param name="sslPolicyErrors"> The SSL policy errors. </param>
    /// <param name="throwExceptions">True if exceptions should be thrown instead of the call being hard failed. </param>
    /// <returns> 0 if the certificate is valid, error number otherwise. </returns>
    public virtual int Verify(X509Certificate cert, System.Net.Security.SslPolicyErrors sslPolicyErrors, bool throwExceptions = false)
    {
        return VerifyWithExtraStore(cert, null, sslPolicyErrors, throwExceptions);
    }

    /// <summary>
    /// Verifies the SSL certificate as Verify does, with extraStore (may be null) as further
    /// candidates for building the chain, such as the intermediates the server sent; they are
    /// not trust anchors.
    /// </summary>
    protected virtual int VerifyWithExtraStore(X509Certificate cert, X509Certificate2Collection extraStore, System.Net.Security.SslPolicyErrors sslPolicyErrors, bool throwExceptions = false)
    {
        try
        {
            // Inability to provide a server certificate may be due to a network issue.
            if (sslPolicyErrors.HasFlag(System.Net.Security.SslPolicyErrors.RemoteCertificateNotAvailable) || cert == null)
            {
                // A missing certificate is decided before anything else: the result is 766 unless
                // AllowNoCertificate is set.
                return Options.Contains(VerifierOption.AllowNoCertificate) ? Constants.E_SUCCESS : 766;
            }
            // Check if name mismatch is allowed or not
            if (sslPolicyErrors.HasFlag(System.Net.Security.SslPolicyErrors.RemoteCertificateNameMismatch) && !Options.Contains(VerifierOption.AllowNameMismatch))
            {
                // After availability, name mismatch is the only SslPolicyErrors flag checked.
                // Chain errors reported by the TLS stack are not consulted; the chain is rebuilt
                // below instead.
                return 1212;
            }
            // The chain policy comes from this verifier's options, not from the connection's own
            // chain.
            var chain = new X509Chain
            {
                ChainPolicy = new X509ChainPolicy
                {
                    RevocationMode = GetRevocationMode(),
                    RevocationFlag = GetRevocationFlag(),
                    VerificationFlags = GetVerificationFlags()
                }
            };
            if (extraStore != null)
            {
                chain.ChainPolicy.ExtraStore.AddRange(extraStore);
            }
            // A plain X509Certificate that is not an X509Certificate2 casts to null, and Build
            // then throws. The result is the generic failure code unless throwExceptions is true.
            if (!chain.Build(cert as X509Certificate2) &&
                !(Options.Contains(VerifierOption.AllowUnknownCertificateAuthority) &&
                  chain.ChainStatus.All(s => (s.Status & ~(X509ChainStatusFlags.UntrustedRoot | X509ChainStatusFlags.PartialChain)) == 0)))
            {
                int result = VerifyCertChain(chain);
                if (result != Constants.E_SUCCESS)
                {
                    return result;
                }
            }

            // Not all consumers have validation constraints and constraints are not generic so cannot validate here
            if (Constraints != null)
            {
                // The locally built chain goes to the constraints even when Build failed but was
                // accepted above.
                var certValidationInfo = new ValidationInfo(new[] { new ValidationCert(chain) });
                if (!Constraints.Verify(certValidationInfo))
                {
                    return unchecked((int)0x800B0111);
                }
            }
            return Constants.E_SUCCESS;
        }
        catch when (!throwExceptions)
        {
            //Ignore the exception and just return the error code below
        }
        // Reached only after a swallowed exception.
        return unchecked((int)0x800B010B);
    }
}
