/*
 * Certificate, signature and key-material helpers for the client on Windows. Remote TLS
 * certificates are judged by a suffix match on their subject common name plus a chain check, with
 * extra rules outside production that come from static CertificateUtility state (IsProdEnvironment
 * and the two CN lists). A process signature check turns a process ID into an executable path
 * through GetModuleFileNameEx and passes that path to the injected ICertificateUtility. The
 * remaining helpers build a self-signed server certificate, write an RSA key pair to disk, probe
 * an HTTPS URL through RequestHelper and add an agent executable's signer certificate to a machine
 * store.
 */
using Torritix.DordeTor.Client.DomainModel;
using Torritix.DordeTor.Client.Logger;
using Torritix.DordeTor.Client.SecurityHelper;
using Microsoft.Win32;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IdentityModel.Selectors;
using System.IdentityModel.Tokens;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Torritix.DordeTor.Client.SecurityHelper
{
    /// <summary>
    /// Needs Windows because it calls psapi.dll, reads HKLM and writes to a LocalMachine
    /// certificate store.
    /// </summary>
    [SupportedOSPlatform("windows")]
    public class CertificateUtilityExtn : ICertificateUtilityExtn
    {
        #region Private members

        /// <summary>
        /// Serves two purposes: it is the character capacity of the module-path buffer, and it is
        /// the RSA key length in bits (4096) for the self-signed certificate and for the generated
        /// key pair.
        /// </summary>
        public const int NAMEPIPE_BUFFER_SIZE = 4096;

        /// <summary>
        /// Supplied by the constructor. Every file-signature check in this class goes through it,
        /// both for process executables and for the agent executable before its certificate is
        /// installed.
        /// </summary>
        private readonly ICertificateUtility _certificateUtility;

        private readonly static ILogger Logger = LogManager.GetLogger(typeof(CertificateUtilityExtn));

        /// <summary>
        /// With hModule zero this P/Invoke writes the path of the process's main executable into
        /// lpFilename. It returns the number of characters written, or 0 on failure.
        /// </summary>
        [DllImport("psapi.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern int GetModuleFileNameEx(nint hProcess, nint hModule,
            System.Text.StringBuilder lpFilename, int nSize);

        #endregion

        #region Constructor

        public CertificateUtilityExtn(ICertificateUtility certificateUtility)
        {
            _certificateUtility = certificateUtility;
        }

        #endregion

        #region Internal classes

        /// <summary>
        /// Certificate validator that throws SecurityTokenValidationException when a certificate
        /// fails, and returns normally when it passes.
        /// </summary>
        public class CustomX509CertificateValidator : X509CertificateValidator
        {
            #region Constants

            /// <summary>
            /// Used only in non-production. A certificate whose common name ends with
            /// SERVICECENTRALCOMMONNAME passes only if its serial number equals this value,
            /// compared without regard to case.
            /// </summary>
            private const string SERVICECENTRALSERIALNOSITUAT = "5F58B827B59294D7A195F80A";

            /// <summary>
            /// Suffix that turns on the serial-number rule above.
            /// </summary>
            private const string SERVICECENTRALCOMMONNAME = ".portal-host.example";

            #endregion

            #region Methods

            //get common name list
            public static List<string> GetCommonNameList()
            {
                // The environment flag picks which static list of accepted common-name suffixes
                // applies. The caller gets the list object itself.
                if (!CertificateUtility.IsProdEnvironment)
                {
                    return CertificateUtility.CnNonProductionList;
                }

                return CertificateUtility.CnProductionList;
            }

            /// <summary>
            /// A certificate passes only if both of these hold: CheckValidChain returns true, and
            /// the lower-cased simple name ends with one of the listed suffixes. In non-production
            /// there is one more rule for the service-central suffix.
            /// </summary>
            public override void Validate(X509Certificate2 certificate)
            {
                var commonNameList = GetCommonNameList();
                Logger.Info("Validating the url certificate...");
                bool isValidCertificateChain = CheckValidChain(certificate);
                // The simple name is usually the subject CN. It is lower-cased before the suffix
                // test, so the list entries must be lower case to match.
                string commonName = certificate.GetNameInfo(X509NameType.SimpleName, false);
                bool checkWithSubject = commonNameList.Any(x => commonName.ToLower().EndsWith(x));
                // This compares list contents, so the serial rule applies exactly when the
                // non-production list was chosen.
                if (commonNameList.SequenceEqual(CertificateUtility.CnNonProductionList))
                {
                    // This suffix test uses the name as it appears in the certificate, not the
                    // lower-cased form.
                    if (commonName.EndsWith(SERVICECENTRALCOMMONNAME) && checkWithSubject)
                    {
                        //Compare with the certificate serial number assigned to the service central common name
                        checkWithSubject = string.Equals(certificate.SerialNumber, SERVICECENTRALSERIALNOSITUAT, StringComparison.OrdinalIgnoreCase);
                    }
                }
                
                Logger.Debug($"isValidCertificateChain : {isValidCertificateChain} .checkWithSubject : {checkWithSubject}");
                if (isValidCertificateChain && checkWithSubject)
                {
                    Logger.Info("URL certificate validated successfully");
                    return;
                }
                // The message says which check failed. A name mismatch is reported only when the
                // chain was valid; otherwise the message gives the certificate's expiry.
                string errormsg = isValidCertificateChain ? commonName + " does not match" : $"Chain validation failed .Certificate valid upto : {certificate.NotAfter}";
                Logger.Error("Failed to validate the url certificate." + errormsg);
                throw new SecurityTokenValidationException("Failed to validate the url certificate." + errormsg);
            }
            #endregion
        }
        #endregion

        #region Public members

        /// <summary>
        /// Check the WEBSOCKET server certificate to connect to the calling instance
        /// </summary>
        /// <param name="certificatePath">Expected thumbprint of the current instance certificate</param>
        /// <param name="certificate">Contains Remote certificate instance</param>
        /// <param name="chain">Contains remote certificate chain</param>
        /// <param name="certificateSubject">Default value is ".torritix.com"</param>
        public bool ValidateWebSocketCertificate(string certificatePath, X509Certificate certificate,
            X509Chain chain, string certificateSubject = ".torritix.com")
        {
            bool status = true;
            // EndsWith here is case-sensitive and uses the current culture. A name that fails this
            // test returns false before the chain is looked at.
            status = (certificate as X509Certificate2).GetNameInfo(X509NameType.SimpleName, false).EndsWith(certificateSubject);
            if (!status)
            {
                return false;
            }
            // With no chain or no status array, the name test alone decides the result.
            if (chain != null && chain.ChainStatus != null)
            {
                X509ChainStatus[] chainStatus = chain.ChainStatus;
                for (int i = 0; i < chainStatus.Length; i++)
                {
                    // Every status entry must be NoError, or UntrustedRoot that passes the rebuild
                    // below. Any other flag, or UntrustedRoot with no policy, stops the loop with
                    // false.
                    if (chainStatus[i].Status == X509ChainStatusFlags.NoError)
                    {
                        continue;
                    }
                    if ((chainStatus[i].Status != X509ChainStatusFlags.UntrustedRoot) ||
                        chain.ChainPolicy == null)
                    {
                        status = false;
                        break;
                    }
                    else
                    {
                        // For an untrusted root, the chain is rebuilt with online revocation
                        // checks over the whole chain, a one-minute URL timeout, and every
                        // verification-ignore flag set.
                        chain.ChainPolicy.RevocationFlag = X509RevocationFlag.EntireChain;
                        chain.ChainPolicy.RevocationMode = X509RevocationMode.Online;
                        chain.ChainPolicy.UrlRetrievalTimeout = new TimeSpan(0, 1, 0);
                        chain.ChainPolicy.VerificationFlags = X509VerificationFlags.AllFlags;
                        // After the rebuild, the certificate must also match the expected
                        // thumbprint. Thumbprint is upper-case hex and == is case-sensitive, so
                        // the value passed in must be upper case too.
                        if (chain.Build((X509Certificate2)certificate) && ((X509Certificate2)certificate).Thumbprint == certificatePath)
                        {
                            status = true;
                        }
                        else
                        {
                            status = false;
                            break;
                        }
                    }
                }
            }

            return status;
        }

        /// <summary>
        /// Verify if process is signed by Torritix
        /// </summary>
        /// <param name="processId">ProcessId of client</param>
        /// <param name="requiredCertificateList">Required certificate list</param>
        /// <returns>ReturnCode.SUCCESS/ReturnCode.FAILED/ReturnCode.INVALIDFILE</returns>
        public EReturnCode IsProcessSignedByTorritix(int processId, List<string>? requiredCertificateList = null)
        {
            // FAILED is kept when the executable path does not exist on disk. This includes the
            // empty path returned when GetModuleFileNameEx fails.
            EReturnCode returnCode = EReturnCode.FAILED;

            try
            {
                // Throws ArgumentException when no process has this ID. The general catch below
                // maps that to FAILED.
                string processFullName = GetNamedPipeClientProcessFullPath(processId);
                Logger.Debug("Validate File exists : " + processFullName);
                if (File.Exists(processFullName))
                {
                    // The optional certificate list is passed through unchanged to
                    // ICertificateUtility.ValidateFileCertificate.
                    returnCode = _certificateUtility.ValidateFileCertificate(processFullName, requiredCertificateList) ? EReturnCode.SUCCESS : EReturnCode.FAILED;
                }

                Logger.Debug($"Signature validation status for module: {processFullName} = {returnCode}");
            }
            catch (Win32Exception ex)
            {
                // Win32, access-denied and access-violation errors mean the process could not be
                // inspected, so they map to INVALIDFILE. Every other exception maps to FAILED.
                returnCode = EReturnCode.INVALIDFILE;
                Logger.Info($"Not able to verify process signature {ex.GetType()} {ex.Message}");
            }
            catch (UnauthorizedAccessException ex)
            {
                returnCode = EReturnCode.INVALIDFILE;
                Logger.Info($"Not able to verify process signature {ex.GetType()} {ex.Message}");
            }
            catch (AccessViolationException ex)
            {
                returnCode = EReturnCode.INVALIDFILE;
                Logger.Info($"Not able to verify process signature {ex.GetType()} {ex.Message}");
            }
            catch (Exception ex)
            {
                returnCode = EReturnCode.FAILED;
                Logger.Info($"Not able to verify process signature {ex.GetType()} {ex.Message}");
            }


            return returnCode;
        }

        /// <summary>
        /// Retrieves the process name by process Id 
        /// </summary>
        /// <param name="processId">process id</param>
        /// <returns>process full name</returns>
        public string GetNamedPipeClientProcessFullPath(int processId)
        {
            // Zero selects the main module rather than a loaded DLL.
            IntPtr hModule = IntPtr.Zero;
            Process? process = null;
            Logger.Debug($"Process details for the process ID : {processId} ");
            process = Process.GetProcessById(processId);
            Logger.Debug($"NamePipeServerProcess Accessed : {process != null} ");
            System.Text.StringBuilder lpszFileName = new(NAMEPIPE_BUFFER_SIZE);
            // get the process main module
            if (process != null && GetModuleFileNameEx(process.Handle, hModule, lpszFileName, lpszFileName.Capacity) <= 0)
            {
                Logger.Debug($"Failed to get the mainmodule path : {lpszFileName}");
                // A return of 0 or less from the API means failure, and an empty string is
                // returned instead of a partial buffer.
                return string.Empty;
            }
            return lpszFileName.ToString();
        }

        /// <summary>
        /// Validate the certificate chain
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal static bool CheckValidChain(X509Certificate2 certificate)
        {
            bool result = false;
            try
            {
                // Verify uses the default chain policy, which includes revocation checking.
                result = certificate.Verify();
                // Only outside production, a certificate that fails Verify gets a second chance:
                // the chain is built again with revocation checking turned off. Each element's
                // status is logged if that also fails.
                if (!result && !CertificateUtility.IsProdEnvironment)
                {
                    X509Chain chain = new X509Chain();
                    chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
                    result = chain.Build(certificate);
                    if (!result)
                    {
                        // Output chain element information.
                        foreach (X509ChainElement chainElement in chain.ChainElements)
                        {
                            foreach (X509ChainStatus chainStatus in chainElement.ChainElementStatus)
                                Logger.Info(chainStatus.StatusInformation);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception leaves the result false.
                Logger.Error("Failed to validate the url certificate chain" + ex.Message);
            }
            return result;
        }

        /// <summary>
        /// Returns the new certificate, re-imported into the machine key set, or null when creation
        /// fails. A copy is also saved as a .pfx file with a random GUID name in certPath.
        /// </summary>
        public X509Certificate2? CreateSelfSignCertificate(string certPath)
        {
            X509Certificate2? x509Certificates = null;
            try
            {
                Logger.Debug("Creating self sign certificate.");
                if (!Directory.Exists(certPath))
                {
                    Directory.CreateDirectory(certPath);
                }
                else
                {
                    // Only the first .pfx found is deleted. Any others stay in the folder.
                    var existingCert = Directory.GetFiles(certPath, "*.pfx");
                    if (existingCert.Length > 0)
                    {
                        File.Delete(existingCert.FirstOrDefault());
                    }
                }
                // Used only as the FriendlyName. The subject is CN= plus the local host name.
                string commonName = "Torritix.DordeTor.Client";
                var rsaKeyLength = NAMEPIPE_BUFFER_SIZE;
                var yearsValid = 1;
                // Uses SHA-512 when the OS TLS settings list RSA/SHA512, and SHA-256 otherwise.
                var hashAlgorithm = GetAlgoFromCipherSuite();
                using RSA rsa = RSA.Create(rsaKeyLength);
                // The extended key usage OID is TLS server authentication. Both extensions are
                // marked non-critical. Validity starts one day back, which allows for clock skew,
                // and runs one year forward.
                X509Certificate2 certificate = new CertificateRequest("CN=" + Dns.GetHostName(), rsa, hashAlgorithm, RSASignaturePadding.Pkcs1)
                {
                    CertificateExtensions =
                    {
                        new X509KeyUsageExtension(
                            X509KeyUsageFlags.DataEncipherment | X509KeyUsageFlags.KeyEncipherment |
                            X509KeyUsageFlags.DigitalSignature, false),
                        new X509EnhancedKeyUsageExtension(
                            new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false)
                    },
                }.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(yearsValid));
                certificate.FriendlyName = commonName;
                string certFilePath = Path.Combine(certPath, Guid.NewGuid() + ".pfx");
                // The certificate goes through a PFX export with an empty password and is
                // re-imported with MachineKeySet, so its private key is stored in the machine key
                // store.
                x509Certificates = new X509Certificate2(certificate.Export(X509ContentType.Pfx, string.Empty), string.Empty, X509KeyStorageFlags.MachineKeySet);
                using var fs = File.Create(certFilePath);
                // A separate export is written to disk. If the write throws after the re-import,
                // the method still returns the re-imported certificate.
                byte[] bytes = certificate.Export(X509ContentType.Pfx, string.Empty);
                fs.Write(bytes, 0, bytes.Length);
            }
            catch (Exception ex)
            {
                Logger.Error("Error creating self sign certificate: " + ex.Message);
            }
            return x509Certificates;
        }

        public bool ValidateUrl(string url)
        {
            IRequestHelper requestHelper = new RequestHelper();
            bool validUrlCert;
            try
            {
                if (!url.StartsWith("https://"))
                {
                    return false;
                }
                validUrlCert = requestHelper.CreateValidateWebRequest(url);
            }
            catch (Exception)
            {
                validUrlCert = false;
            }
            return validUrlCert;
        }

        /// <summary>
        /// Get hash algorithm from OS cipher suite
        /// </summary>
        /// <returns>hash algorithm</returns>
        private static HashAlgorithmName GetAlgoFromCipherSuite()
        {
            // The Functions value under this key is read as a multi-string list of TLS signature
            // algorithms.
            string keyPath = @"SYSTEM\CurrentControlSet\Control\Cryptography\Configuration\Local\SSL\00010003";
            var curHash = HashAlgorithmName.SHA256;
            var newHash = HashAlgorithmName.SHA512;
            string enableFlag = "RSA/SHA512";

            try
            {
                // Open the key and get the hash algorithm
                using (RegistryKey rKey = Registry.LocalMachine.OpenSubKey(keyPath))
                {
                    // If the key exists but Functions is missing, the cast gives null and Contains
                    // throws. The catch logs it and SHA-256 stays.
                    if (rKey != null && ((string[])rKey.GetValue("Functions")).Contains(enableFlag))
                        curHash = newHash;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(string.Format("Error reading registry value {0}", ex.Message));
            }

            return curHash;
        }

        #region Asymmetric Data related
        /// <summary>
        /// This method generates public/private key pair.
        /// Add the random number generated at the biggning of both keys generated
        /// </summary>
        /// <param name="dataDir">data directory path</param>
        /// <returns>true/false</returns>
        public bool GenerateAsymmetricData(string dataDir)
        {
            try
            {
                var keyLength = NAMEPIPE_BUFFER_SIZE;
                var basePath = FolderPath.GetFolderPath(EFeaurePath.DORDETOR_DATA_PATH, dataDir);
                var privateKeyFile = Path.Combine(basePath, "data.txt");
                // The public key goes into a UWP subfolder. WriteAllText does not create that
                // folder, so a missing folder ends in the catch and false.
                var publicKeyFile = Path.Combine(basePath, "UWP", "clientdata.txt");
                if (!File.Exists(privateKeyFile) || !File.Exists(publicKeyFile))
                {
                    Logger.Info("Generating Asymmetric Data");
                    string publicKey = string.Empty;
                    string privateKey = string.Empty;
                    using (RSACryptoServiceProvider rsaProvider = new RSACryptoServiceProvider(keyLength))
                    {
                        // ToXmlString(false) holds only the modulus and exponent.
                        // ToXmlString(true) also includes the private parameters.
                        publicKey = rsaProvider.ToXmlString(false);//used by server
                        privateKey = rsaProvider.ToXmlString(true);//used by client
                    }
                    // Upper bound is exclusive, so the value is 1000 to 1999. The same value
                    // prefixes both files, which lets the two files be matched as a pair.
                    var randomValue = RandomNumberGenerator.GetInt32(1000,2000);
                    File.WriteAllText(privateKeyFile, IncludeRandomValueInEncryptionString(privateKey, randomValue));
                    File.WriteAllText(publicKeyFile, IncludeRandomValueInEncryptionString(publicKey, randomValue));
                }
            }
            catch (Exception)
            {
                Logger.Error("Error by processing asymmetric data.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Prefixes the key with the number and "!", then Base64-encodes the UTF-8 bytes. For
        /// example, 1500 and "&lt;RSAKeyValue&gt;…" become Base64 of "1500!&lt;RSAKeyValue&gt;…".
        /// </summary>
        private static string IncludeRandomValueInEncryptionString(string key, int randomValue)
        {
            string plainString = randomValue.ToString() + "!" + key;
            return Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(plainString));
        }
        #endregion Asymmetric Data related

        #region Install Torritix Certificate
        /// <summary>
        /// Save the torritix certificate in windows local machine certificate store.
        /// This is done to avoid the certificate pop-up when the certificate is trusted.
        /// </summary>
        /// <returns>Returns the status of certificate installation</returns>
        public bool InstallTorritixCertificate()
        {
            // Name of a custom LocalMachine store, not one of the standard stores.
            var comapnyName = "Torritix Trust";
            bool installCertStatus = false;

            try
            {
                // Get the certificate object from the current installed directory.
                string certFilePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "DordeTorAgent.exe");

                // The agent executable in this assembly's folder must pass the file-signature
                // check before its certificate is touched.
                if (!_certificateUtility.ValidateFileCertificate(certFilePath, null))
                {
                    Logger.Error("The certificate is invalid. Hence not installing the Torritix Certificate");
                    return installCertStatus;
                }
                // CreateFromSignedFile returns the Authenticode signer certificate embedded in the
                // executable.
                var certificate = new X509Certificate2(X509Certificate2.CreateFromSignedFile(certFilePath));

                // Install the certificate
                using X509Store x509Store = new X509Store(comapnyName, StoreLocation.LocalMachine);
                // Opening with ReadWrite creates the custom "Torritix Trust" store under
                // LocalMachine if it does not exist, which needs administrative rights.
                x509Store.Open(OpenFlags.ReadWrite);
                // Adding a certificate the store already holds does not add a second copy, so
                // calling this again on each start is harmless.
                x509Store.Add(certificate);
                installCertStatus = true;
                Logger.Info("Certificate installed successfully on Service start.");
                x509Store.Close();

            }
            catch (CryptographicException ex)
            {
                Logger.Error("The certificate is unreadable. " + ex.Message);
                return false;
            }
            catch (System.Security.SecurityException ex)
            {
                Logger.Error("The caller does not have the required permission. " + ex.Message);
                return false;
            }
            catch (ArgumentException ex)
            {
                Logger.Error("The store contains invalid values. " + ex.Message);
                return false;
            }
            catch (Exception ex)
            {
                Logger.Error("Certificate installation failed. " + ex.Message);
                return false;
            }
            return installCertStatus;
        }
        #endregion Install Torritix Certificate

        #endregion
    }
}
