using Microsoft.Win32.SafeHandles;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Torritix.Client.Framework.Security.Interfaces;

namespace Torritix.Client.Framework.Security;

/// <summary>
/// JsonSigningVerifier is used to verify JSON data that has been digitally signed using the <see cref="JsonSigningService"/> class.
/// </summary>
public class JsonSigningVerifier : BaseVerifier, IJsonSigningVerifier
{
    /// <summary>
    /// The default verifier options that will always be set.
    /// </summary>
    public const VerifierOption DefaultOptions = VerifierOption.AllowExpiredCertificates;

    /// <summary>
    /// Optional collection of certificates that are used to sign data and may be used to verify a chain. Note: this is needed to verify external signing certificates.  Refer to the allowExternalSigningCerts parameter.
    /// </summary>
    private readonly IEnumerable<X509Certificate2>? _extraStoreCerts;

    /// <summary>
    /// Optional collection of certificates that are used to sign data.
    /// </summary>
    private readonly IEnumerable<X509Certificate2>? _signingCerts;

    /// <summary>
    /// Flag to determine whether external certificates are supported
    /// </summary>
    private readonly bool _allowExternalSigningCerts;

    /// <summary>
    /// Initializes a new instance of the JsonSigningVerifier class.
    /// </summary>
    public JsonSigningVerifier()
        : this(DefaultOptions, true)
    {
    }

    /// <summary>
    /// Initializes a new instance of the JsonSigningVerifier class with the specified verifier options.
    /// </summary>
    /// <param name="options"> The verifier options. </param>
    /// <param name="omitDefaultOptions"> Specifies whether to omit the default options. </param>
    /// <remarks> Refer to DefaultOptions for default options that will always be set.</remarks>
    public JsonSigningVerifier(VerifierOption options, bool omitDefaultOptions = false)
        : this(options, null, null, omitDefaultOptions, true)
    {
    }

    /// <summary>
    /// Initializes a new instance of the JsonSigningVerifier class with the specified internal signing certs and extra store certs.
    /// </summary>
    /// <param name="signingCerts"> Collection of certificates used to verify context. </param>
    /// <param name="extraStoreCerts"> Optional collection of certificates that are used to sign data and may be used to verify a chain.  Refer to the AllowExternalSigningCerts property. </param>
    /// <param name="allowExternalSigningCerts"> Specifies whether to allow external signing certificates. </param>
    /// <remarks> Refer to DefaultOptions for default options that will always be set.</remarks>
    public JsonSigningVerifier(IEnumerable<X509Certificate2> signingCerts, IEnumerable<X509Certificate2>? extraStoreCerts = null, bool allowExternalSigningCerts = false)
        : this(DefaultOptions, signingCerts, extraStoreCerts, true, allowExternalSigningCerts)
    {
    }

    /// <summary>
    /// Initializes a new instance of the JsonSigningVerifier class with the specified verifier options and signing certificates.
    /// </summary>
    /// <param name="options"> The verifier options. </param>
    /// <param name="signingCerts"> Collection of certificates used to verify context. </param>
    /// <param name="extraStoreCerts"> Optional collection of certificates that are used to sign data and may be used to verify a chain.  Refer to the AllowExternalSigningCerts property. </param>
    /// <param name="omitDefaultOptions"> Specifies whether to omit the default options. </param>
    /// <param name="allowExternalSigningCerts"> Specifies whether to allow external signing certificates.  It is recommended to use SafeNet if setting to true. </param>
    /// <remarks> If you provide internal signing certs through the option VerifierOption.AllowOnlyInternalSigningCerts, then the JsonSigningVerifier will use the certs in this collection to try verifying.  If allowExternalSigningCerts is set to true, the JsonSigningVerifier will also try verifying with the external signing certificates provided in the JsonSignedModel.  If it does so, it will also use the extraStoreCerts in the chain verification process since external signing certs may not provide the full certificate chain in the JsonSignedModel.  Refer to DefaultOptions for default options that will always be set.</remarks>
    public JsonSigningVerifier(VerifierOption options, IEnumerable<X509Certificate2> signingCerts, IEnumerable<X509Certificate2>? extraStoreCerts = null, bool omitDefaultOptions = false, bool allowExternalSigningCerts = false)
        : base(omitDefaultOptions ? options : options | DefaultOptions)
    {
        // Options were already merged in the base call. Unless omitDefaultOptions is true,
        // DefaultOptions is ORed in. The parameterless constructor passes DefaultOptions with omit
        // set, so it ends up with exactly DefaultOptions.
        this._signingCerts = signingCerts;
        this._extraStoreCerts = extraStoreCerts;
        this._allowExternalSigningCerts = allowExternalSigningCerts;
    }

    /// <summary>
    /// Verifying the content in the given IFileLock
    /// </summary>
    /// <param name="fileLock">The file handle object</param>
    /// <param name="throwExceptions">If true, the verification failures will be thrown as exception, else it just return the torritix error code</param>
    /// <returns>0 for success, error number E_INVALIDARG if skipped</returns>
    public virtual int Verify(Interfaces.IFileLock fileLock, bool throwExceptions = false)
    {
        // validatedText is discarded, so the return code is the only result.
        return Verify(fileLock, out _, throwExceptions);
    }

    /// <summary>
    /// Verifying the content in the given IFileLock
    /// </summary>
    /// <param name="fileLock">The IFileLock object</param>
    /// <param name="validatedText">The text that was verified and deserialized</param>
    /// <param name="throwExceptions">If true, the verification failures will be thrown as exception, else it just return the torritix error code</param>
    /// <returns>0 for success, error number E_INVALIDARG if skipped</returns>
    public virtual int Verify(Interfaces.IFileLock fileLock, out string validatedText, bool throwExceptions = false)
    {
        try
        {
            if (fileLock == null)
            {
                throw new ArgumentNullException(nameof(fileLock));
            }
            // Reading starts only after the lock is held, so the verified bytes come from the
            // locked file.
            if (!fileLock.Locked)
            {
                fileLock.Lock();
            }
            // The file is read through the lock's handle rather than its path, without taking the
            // handle over, and decoded as UTF-8 before parsing.
            using var streamReader = new StreamReader(new FileStream(new SafeFileHandle(fileLock.FileHandle.DangerousGetHandle(), ownsHandle: false), FileAccess.Read), Encoding.UTF8);
            var contents = streamReader.ReadToEnd();
            return Verify(contents, out validatedText, throwExceptions);
        }
        catch when (!throwExceptions)
        {
            // Any failure is swallowed here only when throwExceptions is false; otherwise it
            // propagates. This covers a null argument, a lock or read error, and a parse error.
            validatedText = null;
        }
        // Reached only after a swallowed exception, and every such failure maps to this one code.
        return unchecked((int)0x800B010B);
    }

    /// <summary>
    /// Verify a JSON string
    /// </summary>
    /// <param name="text">Must be serialized JSON of type JsonSignedModel</param>
    /// <param name="throwExceptions">If true, the verification failures will be thrown as exception, else it just return the torritix error code</param>
    /// <returns>0 for success, error number E_INVALIDARG if skipped</returns>
    public virtual int Verify(string text, bool throwExceptions = false)
    {
        return Verify(text, out _, throwExceptions);
    }

    /// <summary>
    /// Verify a JSON string.
    /// </summary>
    /// <param name="text">Must be serialized JSON of type JsonSignedModel</param>
    /// <param name="validatedText">The text that was verified and deserialized</param>
    /// <param name="throwExceptions">If true, the verification failures will be thrown as exception, else it just return the torritix error code</param>
    /// <returns>0 for success, error number E_INVALIDARG if skipped</returns>
    public virtual int Verify(string text, out string validatedText, bool throwExceptions = false)
    {
        try
        {
            if (text == null)
            {
                throw new ArgumentNullException(nameof(text));
            }
            // Null and blank text fail with different exception types. Both become the same return
            // code unless throwExceptions is true.
            if (string.IsNullOrWhiteSpace(text))
            {
                throw new ArgumentException("Text passed in should not be empty or whitespace", nameof(text));
            }
            // Malformed JSON surfaces as a SerializationException from the Deserialize extension.
            var context = DataContractJsonSerializerHelper.Create<JsonSignedModel>()
                .Deserialize<JsonSignedModel>(text);
            return Verify(context, out validatedText, throwExceptions);
        }
        catch when (!throwExceptions)
        {
            validatedText = null;
        }
        return unchecked((int)0x800B010B);
    }

    /// <summary>
    /// Verify a JsonSignedModel
    /// </summary>
    /// <param name="jsonSignedModel">Must be of type JsonSignedModel</param>
    /// <param name="throwExceptions">If true, the verification failures will be thrown as exception, else it just return the torritix error code</param>
    /// <returns>0 for success, error number E_INVALIDARG if skipped</returns>
    /// <remarks>This is internal should only be used for the DataContractSerializer. Intention is to enforce json signed models to go thru the text implementation.</remarks>
    internal virtual int Verify(JsonSignedModel jsonSignedModel, bool throwExceptions = false)
    {
        return Verify(jsonSignedModel, out _, throwExceptions);
    }

    /// <summary>
    /// Verify a JsonSignedModel
    /// </summary>
    /// <param name="jsonSignedModel">Must be of type JsonSignedModel</param>
    /// <param name="validatedText">The text that was verified and deserialized</param>
    /// <param name="throwExceptions">If true, the verification failures will be thrown as exception, else it just return the torritix error code</param>
    /// <returns>0 for success, error number E_INVALIDARG if skipped</returns>
    /// <remarks>This is internal should only be used for the DataContractSerializer. Intention is to enforce json signed models to go thru the text implementation.</remarks>
    internal virtual int Verify(JsonSignedModel jsonSignedModel, out string validatedText, bool throwExceptions = false)
    {
        // Assign default value to validatedText (out var)
        validatedText = null;
        // validatedText was set to null before this block, so every non-success path leaves it
        // null.
        try
        {
            if (jsonSignedModel == null)
            {
                throw new ArgumentNullException(nameof(jsonSignedModel));
            }
            // IsValid is checked before Payload and Signature are dereferenced below.
            if (!jsonSignedModel.IsValid)
            {
                throw new ArgumentException("Json signed model is invalid", nameof(jsonSignedModel));
            }
            // Verify End to end
            var bytesToVerify = Encoding.UTF8.GetBytes(jsonSignedModel.Payload.Value);
            // Signatures cover the UTF-8 bytes of Payload.Value exactly as carried, which is the
            // still-encoded text. Decoding happens only after all checks pass. One validated chain
            // is collected per signature.
            var validatedSigningCerts = new List<ValidationCert>();
            // Every signature must verify. The first one that fails ends the method with its code,
            // and no text is returned.
            foreach (var signature in jsonSignedModel.Signature)
            {
                // The signer is chosen per signature from its Alg value and disposed at the end of
                // each iteration.
                using var signer = SigningFactory.CreateSigner(signature.Alg);
                // A Value that is not valid base64 throws FormatException and ends in the generic
                // failure code.
                var signatureBytes = Convert.FromBase64String(signature.Value);
                X509Chain validatedSigningCertChain;
                // First attempt Internal verification with internal certificate information if internal certificates have been loaded into JsonSigningVerifier
                // If we care about internal certificates verifying and if the container has an external certificate, then attempt verification using the external certificate information
                int result = VerifyWithInternalCertificateInformation(signer, bytesToVerify, signatureBytes, out validatedSigningCertChain);

                // Fallback to the certificates carried in the signature happens only for 766. The
                // internal path returns 766 when no signing certs were supplied or none of them
                // verifies the signature. Chain errors from the internal path are returned without
                // fallback.
                if (result == 766 && _allowExternalSigningCerts)
                {
                    // With no carried certificates the result stays 766 and is returned below.
                    if (signature.X509 != null && signature.X509.Any())
                    {
                        // First X509 in collection is the leaf certificate to match to
                        // Remaining X509 in collection are the root
                        result = VerifyWithExternalCertificateInformation(signature.X509, signer, bytesToVerify, signatureBytes, out validatedSigningCertChain);
                    }
                }
                if (result != Constants.E_SUCCESS)
                {
                    return result;
                }
                // validatedSigningCertChain is non-null here, since both helpers set it only on
                // success.
                var certificateInformation = new ValidationCert(validatedSigningCertChain);
                validatedSigningCerts.Add(certificateInformation);
            }
            // A model with no signatures never enters the loop, so it fails here instead of
            // passing.
            if (validatedSigningCerts.Count == 0)
            {
                return unchecked((int)0x800B0100);
            }
            var validationInfo = new ValidationInfo(validatedSigningCerts);

            // Without Constraints, only signatures and chains are checked.
            if (Constraints != null && !Constraints.Verify(validationInfo))
            {
                return unchecked((int)0x800B0111);
            }
            // Only return validated text after passing checks
            var validatedTextBytes = Convert.FromBase64String(jsonSignedModel.Payload.Value);
            // If decoding fails here, it throws after all checks have passed. The method still
            // returns the generic code and leaves validatedText null.
            validatedText = Encoding.UTF8.GetString(validatedTextBytes);

            return Constants.E_SUCCESS;
        }
        catch when (!throwExceptions)
        {
            //Ignore the exception and just return the error code below
        }
        return unchecked((int)0x800B010B);
    }

    /// <summary>
    /// Verifies the signature using the external certificate information provided in the x509 collection.
    /// </summary>
    /// <param name="x509"> The x509 collection. </param>
    /// <param name="signer"> The signer. </param>
    /// <param name="bytesToVerify"> The bytes to verify. </param>
    /// <param name="signatureBytes"> The signature bytes. </param>
    /// <param name="validatedSigningCertChain"> The validated signing cert chain. </param>
    /// <returns> The result of the verification. </returns>
    private int VerifyWithExternalCertificateInformation(IReadOnlyList<string> x509, Interfaces.ISigner signer, byte[] bytesToVerify, byte[] signatureBytes, out X509Chain validatedSigningCertChain)
    {
        // Stays null on every failure path.
        validatedSigningCertChain = null;
        // The leaf comes from the document itself, so only the chain check below links it to a
        // trusted root. An empty or malformed base64 entry throws.
        var signingCert = new X509Certificate2(Convert.FromBase64String(x509.First()));

        var signingCertChain = new X509Chain
        {
            ChainPolicy = new X509ChainPolicy
            {
                RevocationMode = GetRevocationMode(),
                RevocationFlag = GetRevocationFlag(),
                VerificationFlags = GetVerificationFlags()
            }
        };
        // Entries after the first only serve as candidates for chain building through ExtraStore;
        // X509Chain does not treat them as trust anchors.
        if (x509.Count > 1)
        {
            // Externally signed certificates won't have the root, so you need to add it to the extra store
            for (int i = 1; i < x509.Count; i++)
            {
                var remoteCert = new X509Certificate2((Convert.FromBase64String(x509[i])));
                signingCertChain.ChainPolicy.ExtraStore.Add(remoteCert);
            }
        }

        // A failed Build is ignored when AllowUnknownCertificateAuthority is set. Otherwise
        // VerifyCertChain decides, and a success from it lets the chain through. On this path the
        // chain is checked before the signature, the reverse of the internal path.
        if (!signingCertChain.Build(signingCert) && !Options.Contains(VerifierOption.AllowUnknownCertificateAuthority))
        {
            int result = VerifyCertChain(signingCertChain);
            if (result != Constants.E_SUCCESS)
            {
                return result;
            }
        }

        if (!signer.Verify(signingCert, bytesToVerify, signatureBytes))
        {
            return unchecked((int)0x800B010B);
        }
        validatedSigningCertChain = signingCertChain;
        return Constants.E_SUCCESS;
    }

    /// <summary>
    /// Verifies the signature using the internal certificate information.
    /// </summary>
    /// <param name="signer"> The signer. </param>
    /// <param name="bytesToVerify"> The bytes to verify. </param>
    /// <param name="signatureBytes"> The signature bytes. </param>
    /// <param name="validatedSigningCertChain"> The validated signing cert chain. </param>
    /// <returns> The result of the verification. </returns>
    private int VerifyWithInternalCertificateInformation(Interfaces.ISigner signer, byte[] bytesToVerify, byte[] signatureBytes, out X509Chain validatedSigningCertChain)
    {
        validatedSigningCertChain = null;
        // Null means no internal certs were supplied, and 766 lets the caller try the carried
        // certificates. An empty collection reaches the same code after the loop.
        if (_signingCerts == null)
        {
            return 766;
        }
        foreach (X509Certificate2 signingCert in _signingCerts)
        {
            // The first cert whose key verifies the signature is used, so order matters. If that
            // cert's chain is rejected, the method returns without trying the remaining certs.
            if (signer.Verify(signingCert, bytesToVerify, signatureBytes))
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
                // _extraStoreCerts only feed chain building on this internal path. The external
                // path uses the certificates carried in the signature.
                if (_extraStoreCerts != null)
                {
                    foreach (var extraStore in _extraStoreCerts)
                    {
                        signingCertChain.ChainPolicy.ExtraStore.Add(extraStore);
                    }
                }
                if (!signingCertChain.Build(signingCert) && !Options.Contains(VerifierOption.AllowUnknownCertificateAuthority))
                {
                    int result = VerifyCertChain(signingCertChain);
                    if (result != Constants.E_SUCCESS)
                    {
                        return result;
                    }
                }
                validatedSigningCertChain = signingCertChain;
                return Constants.E_SUCCESS;
            }
        }
        // No supplied cert verified the signature.
        return 766;
    }
}
