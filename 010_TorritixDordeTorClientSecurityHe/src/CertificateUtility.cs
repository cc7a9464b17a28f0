using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Security;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Linq;
using System.Text.Json;
using System.IO;

namespace Torritix.DordeTor.Client.SecurityHelper
{
    public class CertificateUtility : ICertificateUtility
    {
        #region Fields

        private static readonly List<string> microsoftAndTorritixCertificateSubject = new List<string> { "Microsoft Corporation", "Torritix Inc.", "Torritix Inc", "Torritix Technologies Inc." };
        
        /// <summary>
        /// Entries begin with a dot, so the bare apex host, for example "torritix.com", does not
        /// match; only subdomains do.
        /// </summary>
        private static List<string> nonProductionDomainList = new List<string> { ".torritix.com", ".torritix.ca", ".torritix.com.mx", ".torritix.com.br", ".torritix.com.pr", ".torritix.com.ar", ".servicecentral.com", ".microsoft.com" };

        private static List<string> productionDomainList = new List<string> { ".torritix.com", ".torritix.ca", ".torritix.com.mx", ".torritix.com.br", ".torritix.com.pr", ".torritix.com.ar", ".microsoft.com" };

        /// <summary>
        /// The Cn lists are used by ValidateUrlCertificate. The non-production list also accepts a
        /// debugging-proxy root name and more domains.
        /// </summary>
        internal static readonly List<string> CnNonProductionList = new() { ".torritix.com", ".microsoft.com", ".google.com", 
            ".servicecentral.com", "do_not_trust_fiddlerroot" };
        internal static readonly List<string> CnProductionList = new() { ".torritix.com", ".microsoft.com" };

        /// <summary>
        /// Passed as the hwnd argument of WinVerifyTrust, where a value of -1 means no interactive
        /// window.
        /// </summary>
        private static readonly IntPtr INVALID_HANDLE_VALUE = new(-1);
        private static readonly Guid WINTRUST_ACTION_GENERIC_VERIFY_V2 = new("{00AAC56B-CD44-11d0-8CC2-00C04FC295EE}");
        private const int WTD_UI_NONE = 2;
        private const int WTD_REVOKE_NONE = 0x00000000;
        private const int WTD_CHOICE_FILE = 1;

        #endregion

        #region Methods

        [DllImport("wintrust.dll", EntryPoint = "WinVerifyTrust")]
        private static extern int WinVerifyTrust
            (
                IntPtr hwnd, 
                [MarshalAs(UnmanagedType.LPStruct)] Guid pgActionID, 
                ref WINTRUST_DATA pWVTData
             );

        /// <summary>
        /// Field order and types must match the native struct exactly because cbStruct is computed
        /// from this layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct WINTRUST_FILE_INFO
        {
            public Int32 cbStruct;
            public string pcwszFilePath;
#pragma warning disable CS0169, CA1823 // There's extra unused variables because there's need to match with the library utilized. Used Warning Pragma to suppress them.
            public IntPtr hFile;
            public IntPtr pgKnownSubject;
#pragma warning restore CS0169, CA1823
        }

        /// <summary>
        /// Unused trailing fields still count toward Marshal.SizeOf, so removing them would change
        /// the cbStruct sent to native code.
        /// </summary>
        private struct WINTRUST_DATA
        {
            public Int32 cbStruct;
#pragma warning disable CS0169, CA1823 // There's extra unused variables because there's need to match with the library utilized. Used Warning Pragma to suppress them.
            public IntPtr pPolicyCallbackData;
            public IntPtr pSIPClientData;
            public Int32 dwUIChoice;
            public Int32 fdwRevocationChecks;
            public Int32 dwUnionChoice;
            public IntPtr pFile;
            public Int32 dwStateAction;
            public IntPtr hWVTStateData;
            public IntPtr pwszURLReference;
            public Int32 dwProvFlags;
            public Int32 dwUIContext;
            public IntPtr pSignatureSettings;
#pragma warning restore CS0169, CA1823
        }

        /// <summary>
        /// Check whether we are in production or non-production environment -only used in refer to SA certificate
        /// Policy: If we cannot load the applicationSettings.json (missing or corrupted), it will return
        /// true and use as default to production since is the more restrictive
        /// </summary>
        public static bool IsProdEnvironment
        {
            get
            {
                try
                {
                    // The file path is relative, so it is resolved against the current working
                    // directory. The file is re-read on every access because nothing is cached.
                    var appSettingConfig = JsonSerializer.Deserialize<AppSettingConfig>(File.ReadAllText("applicationSettings.json"));
                    return string.Equals(appSettingConfig.Build, "PROD", StringComparison.InvariantCultureIgnoreCase);
                }
                catch (Exception)
                {
                    // A missing or unreadable file counts as production, which applies the
                    // stricter domain and chain rules.
                    return true;
                }
            }
        }

        /// <summary>
        /// Validates whether the file (file) is trusted, either using file certificate or CRL
        /// </summary>
        /// <param name="filePath">file to validate</param>
        /// <param name="requiredCertificateSubjectList">(optional) certificate subject</param>
        /// <returns>true, if file is valid</returns>
        public bool ValidateFileCertificate(string filePath, List<string> requiredCertificateSubjectList = null)
        {
            // A null list falls back to the built-in publisher subjects. An empty list leaves
            // nothing to match, so the check returns false.
            requiredCertificateSubjectList = requiredCertificateSubjectList ?? microsoftAndTorritixCertificateSubject;
            bool isValidFile = false;

            // Check certificate trustworthiness with signed certificate (ex: testhost.exe)
            if (IsExecutableFileTrusted(filePath))
            {
                // The subject is only checked once WinVerifyTrust accepts the signature; an
                // unsigned file never reaches this check.
                isValidFile = ValidateCertificateSubject(requiredCertificateSubjectList, filePath);
            }

            return isValidFile;
        }

        /// <summary>
        /// Validate certificate either using WinVerifyTrust or CRL 
        /// </summary>
        /// <param name="filePath">file to validate</param>
        /// <returns>true, if certificate is valid</returns>
        public bool IsExecutableFileTrusted(string filePath)
        {
            bool isFileTrusted = false;
            int verificationResult = -1; // Based on WinVerifyTrust if 0 then trusted, else not trusted file
            try
            {
                if (string.IsNullOrWhiteSpace(filePath) || !File.Exists(filePath))
                {
                    return isFileTrusted;
                }

                WINTRUST_FILE_INFO fileInfo = new WINTRUST_FILE_INFO();
                fileInfo.cbStruct = Marshal.SizeOf(typeof(WINTRUST_FILE_INFO));
                fileInfo.pcwszFilePath = filePath;

                WINTRUST_DATA data = new WINTRUST_DATA();
                data.cbStruct = Marshal.SizeOf(typeof(WINTRUST_DATA));
                data.dwUIChoice = WTD_UI_NONE;
                data.dwUnionChoice = WTD_CHOICE_FILE;
                // Revocation checking is off, so a revoked signing certificate can still return 0.
                data.fdwRevocationChecks = WTD_REVOKE_NONE;
                data.pFile = Marshal.AllocHGlobal(fileInfo.cbStruct);

                // The struct is copied into unmanaged memory, which is freed in the finally block
                // even if the native call throws.
                Marshal.StructureToPtr(fileInfo, data.pFile, false);

                try
                {
                    verificationResult = WinVerifyTrust(
                        INVALID_HANDLE_VALUE,
                        WINTRUST_ACTION_GENERIC_VERIFY_V2,
                        ref data);
                }
                finally
                {
                    Marshal.FreeHGlobal(data.pFile);
                }
            }
            catch (Exception)
            {
                return false;
            }

            // Any nonzero HRESULT, including "not signed", counts as untrusted.
            isFileTrusted = verificationResult == 0;
            return isFileTrusted;
        }

        /// <summary>
        /// Validates whether the url is https and allowed torritix domain by checking the host.
        /// </summary>
        /// <param name="url">String to validate</param>
        /// <returns>True if https and from an allowed domain</returns>
        public bool IsValidUrl(string url)
        {
            try
            {
                bool isValidUrl = false;
                if (!string.IsNullOrEmpty(url))
                {
                    Uri uri = new(url);
                    isValidUrl = uri.Scheme.Equals("https") && ValidateDomain(url);
                }

                return isValidUrl;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// This method validates domain.
        /// </summary>
        /// <param name="url"></param>
        /// <returns> true if validation success else false</returns>
        public bool ValidateDomain(string url)
        {
            List<string> domains = IsProdEnvironment ? productionDomainList : nonProductionDomainList;
            // Only the host is compared, so a path or query containing an allowed domain cannot
            // make a URL pass.
            return domains.Any(x => new Uri(url.ToLowerInvariant()).Host.EndsWith(x, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Validates whether Common Name in the certificate contains requiredCertificateSubjectCollection and the certificate is not expired
        /// </summary>
        /// <param name="certificate">Certificate to validate</param>
        /// <param name="sslPolicyErrors">SSL Policy Error</param>
        /// <param name="requiredCertificateSubjectList">List of allowed subjects</param>
        /// <returns>true, if certificate is valid</returns>
        public bool ValidateUrlCertificate(X509Certificate certificate, SslPolicyErrors sslPolicyErrors, List<string> requiredCertificateSubjectList = null)
        {
            // A non-X509Certificate2 argument becomes null here. CheckValidChain catches that, but
            // the GetNameInfo call below throws NullReferenceException out of this method.
            bool isCertificateValid = CheckValidChain(certificate as X509Certificate2);

            List<string> cnNameList = requiredCertificateSubjectList ?? (IsProdEnvironment ? CnProductionList : CnNonProductionList);

            // Certificate validation will success when the subject in the certificate contains the allowed CNs in Common Name
            var commonName = (certificate as X509Certificate2).GetNameInfo(X509NameType.SimpleName, false);
            bool cnNameValid = false; 
            if (!string.IsNullOrEmpty(commonName))
            {
                // This validation is to detect if the certificate CN is, or is a subdomain of, one of the allowed domains
                cnNameValid = cnNameList.Any(x => ValidateCnName.IsNameOrSubdomain(commonName, x));
            }

            if (!cnNameValid)
            {
                // Subject name may be present in any position in the certificate Subject,
                // so the subject is validated separately, allowing subdomains of the allowed domains
                ValidateCnName isValidSubJectUtility = new ValidateCnName();
               // This is the fallback when the simple-name CN does not end with an allowed domain.
               cnNameValid = isValidSubJectUtility.ValidateSubject(certificate, cnNameList);
            }

            // The chain, the SSL policy result and the name must all pass; the chain check alone
            // is not enough.
            return isCertificateValid && sslPolicyErrors == SslPolicyErrors.None && cnNameValid;
        }

        /// <summary>
        /// Validates the certificate chain
        /// </summary>
        /// <param name="certificate">Certificate to validate chain</param>
        /// <returns>true, if chain is valid</returns>
        private static bool CheckValidChain(X509Certificate2 certificate)
        {
            bool isValidChain = false;

            try
            {
                isValidChain = certificate.Verify();

                // Production without the skip flag returns the strict Verify result, which
                // includes revocation. Only non-production, or production with the flag set, goes
                // on to the relaxed checks.
                if (isValidChain || IsProdEnvironment && !CanSkipRevocationCheck)
                {
                    return isValidChain;
                }

                // In production, relaxed validation is allowed only when the certificate has a CDP
                // extension.
                if (!IsCDPExtensionExists(certificate) && IsProdEnvironment)
                {
                    // CDP (CRL Distribution Points) is available in the CRL (Certificate Revocation Lists) which is used to validate the revocation status of the certificate issued,
                    // By default Windows tries to download(fetch) the latest certification revocation url or download the cached one from the previous update 
                    // telling the status which can be subject to time delay. If Windows fails in downloading or loading the CRL, by default it sees this certificate as NOT VALID 
                    return false;
                }

                X509Chain ch = new X509Chain()
                {
                    ChainPolicy =
                    {
                        // If certificate does not have 'CRL Distribution Points' extension then calls to the REST APIs fail with
                        // CTX_E_REVOCATION_STATUS_UNKNOWN or CTX_E_REVOCATION_CHECK_OFFLINE, because the revocation status could not be determined.
                        // To avoid these errors instead of setting 'fdwRevocationChecks = WTD_REVOKE_NONE' and 'dwProvFlags = WTD_CACHE_ONLY_URL_RETRIEVAL(Silently fail; Not a recommended fix, so not followed)' used X509Chain (https://docs.microsoft.com/en-us/dotnet/api/system.security.cryptography.x509certificates.x509chain.build?view=netframework-4.8#remarks)
                        RevocationMode = X509RevocationMode.NoCheck
                    }
                };

                // This rebuilds the chain without a revocation check, so only trust and expiry
                // still apply.
                isValidChain = ch.Build(certificate);
            }
            catch
            {
                isValidChain = false;
            }

            return isValidChain;
        }

        /// <summary>
        /// Checks whether certificate contains a CRL Distribution Point (CDP) Extension
        /// </summary>
        /// <param name="certificate">Certificate to validate: Ex: SHA256RSA or SHA1RSA</param>
        /// <returns>true if CRL Distribution Point (CDP) Extension exists, otherwise false</returns>
        private static bool IsCDPExtensionExists(X509Certificate2 certificate)
        {
            bool IsCDPExtension = false;
            try
            {
                foreach (var extension in certificate.Extensions)
                {
                    // The extension is matched by its OID (2.5.29.31), which, unlike its friendly
                    // name, is the same on every system.
                    if (extension != null && extension.Oid != null && extension.Oid.Value == "2.5.29.31")
                    {
                        IsCDPExtension = true;
                        break;
                    }
                }

                return IsCDPExtension;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets whether to skip revocation check for the certificate
        /// If true, skips revocation check of the url certificates.
        /// </summary>
        public static bool CanSkipRevocationCheck { get; set; } = false;

        /// <summary>
        /// Validates whether the file has a valid certificate
        /// </summary>
        /// <param name="certificateSubjectCollection">Collection of subject name to check, if required</param>
        /// <param name="filePath">File path to verify</param>
        /// <returns>true, if certificate is valid</returns>
        private static bool ValidateCertificateSubject(List<string> certificateSubjectCollection, string filePath)
        {
            bool isValidFile = false;

            try
            {
                // Throws for unsigned files, and the catch turns that into false. This certificate
                // is the signer's, not any countersigner's.
                X509Certificate2 file509Certificate = new X509Certificate2(X509Certificate.CreateFromSignedFile(filePath));

                var certificateSubjectName = file509Certificate.GetNameInfo(X509NameType.SimpleName, false);
                foreach (string subject in certificateSubjectCollection)
                {
                    if (!string.IsNullOrWhiteSpace(subject) && !string.IsNullOrWhiteSpace(certificateSubjectName))
                    {
                        isValidFile = string.Equals(subject, certificateSubjectName, StringComparison.InvariantCulture);
                        if (!isValidFile)
                        {
                            // A prefix match needs a following space, so "Microsoft Corporation X"
                            // matches but "Microsoft CorporationX" does not. The comparison is
                            // case-sensitive.
                            isValidFile = certificateSubjectName.StartsWith($"{subject} ", StringComparison.InvariantCulture);
                        }

                        if (isValidFile)
                        {
                            break;
                        }
                    }
                }
            }
            catch
            {
                return false;
            }

            return isValidFile;
        }

        /// <summary>
        /// Gets Public key exponent from XML formatted public key.
        /// </summary>
        /// <param name="rsaPublicKeyXml">XML formatted public key</param>
        /// <returns>Exponent of XML formatted public key</returns>
        public string GetExponent(string rsaPublicKeyXml)
        {
            try
            {
                if (string.IsNullOrEmpty(rsaPublicKeyXml))
                {
                    return string.Empty;
                }

                // Single() throws when the element is missing or duplicated, and the catch then
                // returns an empty string. The returned value is Base64 text.
                return XElement.Parse(rsaPublicKeyXml).Descendants("Exponent").Single().Value;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets Public key modulus from XML formatted public key.
        /// </summary>
        /// <param name="rsaPublicKeyXml">XML formatted public key</param>
        /// <returns>Modulus of XML formatted public key</returns>
        public string GetModulus(string rsaPublicKeyXml)
        {
            try
            {
                if (string.IsNullOrEmpty(rsaPublicKeyXml))
                {
                    return string.Empty;
                }

                return XElement.Parse(rsaPublicKeyXml).Descendants("Modulus").Single().Value;
            }
            catch
            {
                return string.Empty;
            }
        }

        #endregion
    }
}
