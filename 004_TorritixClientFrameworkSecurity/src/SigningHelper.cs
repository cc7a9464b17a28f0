/*
 * Converts signing algorithm enum values to and from their names, and reads signature details from
 * a signed file into SigningInfo values. GetSigningInfo picks one of two paths. On Windows, unless
 * told otherwise, it calls WinVerifyTrust through an injectable INativeInterop: first to count the
 * file's secondary signatures, then once per signature to open verification state, read each
 * signer's hash algorithm, timestamp and certificate, and close that state again. Otherwise it
 * reads only the certificate of the first signature. SigningInfo compares its three properties by
 * value.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Torritix.Client.Framework.Security.Interfaces;

namespace Torritix.Client.Framework.Security;

/// <summary>
/// Provides helper methods for digital signing operations, including certificate chain validation
/// and signature information retrieval using Windows Trust APIs.
/// </summary>
public static class SigningHelper
{
    // WinVerifyTrust constants
    private const string WINTRUST_ACTION_GENERIC_VERIFY_V2 = "{00AAC56B-CD44-11d0-8CC2-00C04FC295EE}";
    /// <summary>
    /// Flag values written into the WINTRUST_DATA and WINTRUST_SIGNATURE_SETTINGS structures; they
    /// must keep the values the Windows SDK defines for these names.
    /// </summary>
    private const uint WTD_UI_NONE = 2;
    private const uint WTD_CHOICE_FILE = 1;
    private const uint WTD_REVOKE_NONE = 0;
    /// <summary>
    /// The state actions set the call order: IGNORE for the first call, VERIFY to open state data
    /// that the helper calls then read, and CLOSE to release it after each VERIFY.
    /// </summary>
    private const uint WTD_STATEACTION_IGNORE = 0x00000000;
    private const uint WTD_STATEACTION_VERIFY = 0x00000001;
    private const uint WTD_STATEACTION_CLOSE = 0x00000002;
    private const uint WTD_REVOCATION_CHECK_NONE = 0x00000010;
    private const uint WTD_UICONTEXT_EXECUTE = 0x00000000;
    /// <summary>
    /// VERIFY_SPECIFIC selects the signature at dwIndex; GET_SECONDARY_SIG_COUNT asks the first
    /// call to report how many secondary signatures exist.
    /// </summary>
    private const uint WSS_VERIFY_SPECIFIC = 0x00000001;
    private const uint WSS_GET_SECONDARY_SIG_COUNT = 0x00000002;

    /// <summary>
    /// Converts a SigningAlgorithmType enum value to its string representation.
    /// </summary>
    /// <param name="signingAlgorithmType">The signing algorithm type to convert.</param>
    /// <returns>The string representation of the signing algorithm type.</returns>
    /// <exception cref="ArgumentOutOfRangeException">Thrown when the signing algorithm type is not recognized.</exception>
    public static string SigningAlgorithmTypeToString(SigningAlgorithmType signingAlgorithmType)
    {
        // IsDefined rejects cast values such as (SigningAlgorithmType)999, for which ToString
        // would return "999" instead of a member name.
        if (!Enum.IsDefined(typeof(SigningAlgorithmType), signingAlgorithmType))
        {
            throw new ArgumentOutOfRangeException(nameof(signingAlgorithmType), signingAlgorithmType, "Unknown signing alrogithm type");
        }

        // Returns the member name, so RS256 gives "RS256", and the result parses back through
        // SigningAlgorithmTypeFromString.
        return signingAlgorithmType.ToString();
    }

    /// <summary>
    /// Converts a string representation of a signing algorithm type to its enum value.
    /// </summary>
    /// <param name="signingAlgorithmName">The string name of the signing algorithm.</param>
    /// <returns>The corresponding SigningAlgorithmType enum value.</returns>
    /// <exception cref="ArgumentNullException">Thrown when signingAlgorithmName is null.</exception>
    /// <exception cref="ArgumentException">Thrown when the signing algorithm name is not recognized.</exception>
    public static SigningAlgorithmType SigningAlgorithmTypeFromString(string signingAlgorithmName)
    {
        // Null gets its own ArgumentNullException; an empty or whitespace string fails the parse
        // and gets the ArgumentException below.
        if (signingAlgorithmName == null)
        {
            throw new ArgumentNullException(nameof(signingAlgorithmName));
        }

        // Matching ignores case, e.g. "ps256" gives PS256. Enum.TryParse
        // also accepts numeric strings.
        if (!Enum.TryParse<SigningAlgorithmType>(signingAlgorithmName, true, out SigningAlgorithmType signingAlgorithmType))
        {
            throw new ArgumentException("Unknown signing algorithm type string value: " + signingAlgorithmName, nameof(signingAlgorithmName));
        }

        return signingAlgorithmType;
    }

    /// <summary>
    /// Retrieves digital signature information from a DLL file using Windows Trust verification.
    /// </summary>
    /// <param name="dllName">The path to the DLL file to verify.</param>
    /// <param name="noWinVerify">If true, skips the use of WinVerifyTrust API.</param>
    /// <param name="nativeInterop">Optional native interop implementation to use for Windows API calls.</param>
    /// <returns>A list of SigningInfo objects containing the signature information.</returns>
    [System.Runtime.Versioning.SupportedOSPlatform("windows")]
    public static List<SigningInfo> GetSigningInfo(string dllName, bool noWinVerify = false, INativeInterop? nativeInterop = null)
    {
        // The WinVerifyTrust path throws CryptoException when verification fails, while the
        // fallback below swallows every error and returns an empty list.
        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows) && !noWinVerify)
        {
            return GetSigningInfoWinVerifyTrust(dllName, nativeInterop);
        }

        // The fallback yields at most one entry, holding only the certificate of the first
        // signature; TimeStamp stays DateTime.MinValue and HashAlgorithm stays null.
        var signingInfos = new List<SigningInfo>();
        try
        {
            X509Certificate certificate = X509Certificate.CreateFromSignedFile(dllName);
            SigningInfo signingInfo = new SigningInfo
            {
                Certificate = new X509Certificate2(certificate)
            };
            signingInfos.Add(signingInfo);
        }
        catch (Exception)
        {
            // Failed to get signing info - return empty list
        }
        return signingInfos;
    }

    [System.Runtime.Versioning.SupportedOSPlatform("windows")]
    private static List<SigningInfo> GetSigningInfoWinVerifyTrust(string dllName, INativeInterop? nativeInterop)
    {
        // A caller-supplied interop replaces the native calls, for example in tests; otherwise the
        // default wrapper is used.
        nativeInterop ??= new NativeInteropWrapper();
        var signingInfos = new List<SigningInfo>();
        // Each pointer starts at zero, so the outer finally frees only the buffers actually
        // allocated, even when an exception is thrown part way through.
        IntPtr wintrustFileInfoPtr = IntPtr.Zero;
        IntPtr wintrustSignatureSettingsPtr = IntPtr.Zero;
        IntPtr wintrustActionIdPtr = IntPtr.Zero;
        IntPtr wintrustDataPtr = IntPtr.Zero;

        try
        {
            // Setup WINTRUST_FILE_INFO structure
            WinTrust.FileInfo.WintrustFileInfo wintrustFileInfo = new WinTrust.FileInfo.WintrustFileInfo
            {
                cbStruct = (uint)Marshal.SizeOf(typeof(WinTrust.FileInfo.WintrustFileInfo)),
                pcwszFilePath = dllName,
                hFile = IntPtr.Zero,
                pgKnownSubject = IntPtr.Zero
            };
            // cbStruct doubles as the allocation size, and fDeleteOld is false because the fresh
            // block holds no earlier structure to release.
            wintrustFileInfoPtr = Marshal.AllocHGlobal((int)wintrustFileInfo.cbStruct);
            Marshal.StructureToPtr(wintrustFileInfo, wintrustFileInfoPtr, false);

            // Setup WINTRUST_DATA structure
            WinTrust.Data.WintrustData wintrustData = new WinTrust.Data.WintrustData
            {
                cbStruct = (uint)Marshal.SizeOf(typeof(WinTrust.Data.WintrustData)),
                pPolicyCallbackData = IntPtr.Zero,
                pSIPClientData = IntPtr.Zero,
                dwUIChoice = WTD_UI_NONE,
                fdwRevocationChecks = WTD_REVOKE_NONE,
                dwUnionChoice = WTD_CHOICE_FILE,
                pFile = wintrustFileInfoPtr,
                dwStateAction = WTD_STATEACTION_IGNORE,
                hWVTStateData = IntPtr.Zero,
                pwszURLReference = IntPtr.Zero,
                dwProvFlags = WTD_REVOCATION_CHECK_NONE,
                dwUIContext = WTD_UICONTEXT_EXECUTE,
                pSignatureSettings = IntPtr.Zero
            };
            WinTrust.SignatureSettings.WintrustSignatureSettings wintrustSignatureSettings = new WinTrust.SignatureSettings.WintrustSignatureSettings();
            if (Environment.OSVersion.Version > new Version(6, 2, 0, 0))
            {
                wintrustSignatureSettings = new WinTrust.SignatureSettings.WintrustSignatureSettings
                {
                    cbStruct = (uint)Marshal.SizeOf(typeof(WinTrust.SignatureSettings.WintrustSignatureSettings)),
                    dwIndex = 0,
                    dwFlags = WSS_GET_SECONDARY_SIG_COUNT,
                    cSecondarySigs = 0,
                    dwVerifiedSigIndex = 0,
                    pCryptoPolicy = IntPtr.Zero
                };
                wintrustSignatureSettingsPtr = Marshal.AllocHGlobal((int)wintrustSignatureSettings.cbStruct);
            }
            // Settings are attached only when their buffer exists; otherwise pSignatureSettings
            // stays zero in WINTRUST_DATA.
            if (wintrustSignatureSettingsPtr != IntPtr.Zero)
            {
                Marshal.StructureToPtr(wintrustSignatureSettings, wintrustSignatureSettingsPtr, false);
                wintrustData.pSignatureSettings = wintrustSignatureSettingsPtr;
            }

            // Setup action ID
            var wintrustActionId = new Guid(WINTRUST_ACTION_GENERIC_VERIFY_V2);
            // WinVerifyTrust takes the action as a pointer to a GUID, so its 16 bytes are copied
            // into unmanaged memory.
            var actionIdBytes = wintrustActionId.ToByteArray();
            wintrustActionIdPtr = Marshal.AllocHGlobal(actionIdBytes.Length);
            Marshal.Copy(actionIdBytes, 0, wintrustActionIdPtr, actionIdBytes.Length);

            // Allocate WINTRUST_DATA
            wintrustDataPtr = Marshal.AllocHGlobal((int)wintrustData.cbStruct);
            Marshal.StructureToPtr(wintrustData, wintrustDataPtr, false);

            // The same handle value of -1 is passed as the window argument on every call.
            var invalidHandleValue = new IntPtr(-1);
            // This first call runs with the IGNORE state and the count flag. Any status other than
            // Constants.E_SUCCESS throws before any signature is read, so this path never returns
            // an empty list for a file that fails verification.
            int winVerifyTrust = nativeInterop.WinVerifyTrustWrapper(invalidHandleValue, wintrustActionIdPtr, wintrustDataPtr);
            if (winVerifyTrust != Constants.E_SUCCESS)
            {
                throw new CryptoException(string.Format("WinVerifyTrust returned 0x{0:x8}", winVerifyTrust));
            }

            // The native call writes cSecondarySigs into unmanaged memory, so the structure is
            // read back to pick up the count.
            if (wintrustSignatureSettingsPtr != IntPtr.Zero)
            {
                wintrustSignatureSettings =
                  (WinTrust.SignatureSettings.WintrustSignatureSettings)Marshal.PtrToStructure(wintrustSignatureSettingsPtr,
                    typeof(WinTrust.SignatureSettings.WintrustSignatureSettings));
            }
            // Example: a cSecondarySigs of 1 gives two passes, index 0 for the primary signature
            // and index 1 for the secondary one.
            var signatureIterations = wintrustSignatureSettings.cSecondarySigs + 1;
            for (int i = 0; i < signatureIterations; i++)
            {
                if (wintrustSignatureSettingsPtr != IntPtr.Zero)
                {
                    // Each pass reuses the settings buffer, switching it from counting to
                    // verifying the signature at index i.
                    wintrustSignatureSettings.dwIndex = (uint)i;
                    wintrustSignatureSettings.dwFlags = WSS_VERIFY_SPECIFIC;
                    Marshal.StructureToPtr(wintrustSignatureSettings, wintrustSignatureSettingsPtr, false);
                }

                // hWVTStateData is cleared before each VERIFY so the call returns a new state
                // handle rather than the one closed in the previous pass.
                wintrustData.dwStateAction = WTD_STATEACTION_VERIFY;
                wintrustData.hWVTStateData = IntPtr.Zero;

                Marshal.StructureToPtr(wintrustData, wintrustDataPtr, false);
                winVerifyTrust = nativeInterop.WinVerifyTrustWrapper(invalidHandleValue, wintrustActionIdPtr, wintrustDataPtr);
                // The finally block sends CLOSE after every VERIFY, whether it succeeded or threw,
                // so each pass's state is released before the next pass or before leaving.
                try
                {
                    if (winVerifyTrust != Constants.E_SUCCESS)
                    {
                        throw new CryptoException(string.Format("WinVerifyTrust returned 0x{0:x8} for signature index {1}", winVerifyTrust, i));
                    }

                    // Read back to obtain the state handle that VERIFY wrote; the provider data is
                    // fetched through that handle.
                    wintrustData = (WinTrust.Data.WintrustData)Marshal.PtrToStructure(wintrustDataPtr, typeof(WinTrust.Data.WintrustData));
                    IntPtr cryptoProviderDataPtr = nativeInterop.WTHelperProvDataFromStateDataWrapper(wintrustData.hWVTStateData);
                    var cryptoProviderData =
                        (WinTrust.CryptProviderData.CryptoProviderData)Marshal.PtrToStructure(cryptoProviderDataPtr,
                            typeof(WinTrust.CryptProviderData.CryptoProviderData));

                    // One SigningInfo per signer of this signature, but a signer is added only if
                    // it has a certificate, so the list can be shorter than the total signer
                    // count.
                    for (int j = 0; j < cryptoProviderData.csSigners; j++)
                    {
                        SigningInfo signingInfo = new SigningInfo();

                        // The arguments select signer j, not a counter-signer, with counter-signer
                        // index 0.
                        IntPtr signerPtr = nativeInterop.WTHelperGetProvSignerFromChainWrapper(cryptoProviderDataPtr, j, false, 0);
                        var signerData = (WinTrust.CryptProviderSgnr.CryptProviderSigner)Marshal.PtrToStructure(signerPtr,
                               typeof(WinTrust.CryptProviderSgnr.CryptProviderSigner));

                        var signerInfo = (WinTrust.CmsgSignerInfo.CmsgSignerInformation)Marshal.PtrToStructure(signerData.psSigner,
                                typeof(WinTrust.CmsgSignerInfo.CmsgSignerInformation));

                        // A null OID pointer or string leaves HashAlgorithm null; an OID without a
                        // known friendly name can leave it null as well.
                        if (signerInfo.HashAlgorithm.pszObjId != IntPtr.Zero)
                        {
                            string? hashAlgorithmOid = Marshal.PtrToStringAnsi(signerInfo.HashAlgorithm.pszObjId);
                            if (hashAlgorithmOid != null)
                            {
                                var hashAlg = new Oid(hashAlgorithmOid);
                                signingInfo.HashAlgorithm = hashAlg.FriendlyName;
                            }
                        }

                        // extract value from signature if time stamped
                        if ((signerData.sftVerifyAsOf.dwHighDateTime != cryptoProviderData.sftSystemTime.dwHighDateTime) &&
                            (signerData.sftVerifyAsOf.dwLowDateTime != cryptoProviderData.sftSystemTime.dwLowDateTime))
                        {
                            // The timestamp is set only when both the high and the low halves
                            // differ from the provider's system time; otherwise it stays
                            // DateTime.MinValue. The halves join into one 64-bit file time: high 1
                            // and low 0 give 4294967296 intervals of 100 ns after 1601, which
                            // FromFileTime converts to local time.
                            signingInfo.TimeStamp = DateTime.FromFileTime(((long)signerData.sftVerifyAsOf.dwHighDateTime) << 32 | signerData.sftVerifyAsOf.dwLowDateTime);
                        }

                        // Index 0 picks the first certificate of the signer's chain.
                        IntPtr provCertPtr = nativeInterop.WTHelperGetProvCertFromChainWrapper(signerPtr, 0);
                        var provCert = (WinTrust.CryptProviderCert.CryptoProviderCert)Marshal.PtrToStructure(provCertPtr, typeof(WinTrust.CryptProviderCert.CryptoProviderCert));
                        // A zero cbStruct marks an empty certificate entry, and that signer is
                        // skipped.
                        if (provCert.cbStruct > 0)
                        {
                            signingInfo.Certificate = new X509Certificate2(provCert.pCert);
                            signingInfos.Add(signingInfo);
                        }
                    }
                }
                finally
                {
                    // CLOSE is sent with the structure holding this pass's state handle, so it
                    // releases exactly the state opened here; its result is ignored.
                    wintrustData.dwStateAction = WTD_STATEACTION_CLOSE;
                    Marshal.StructureToPtr(wintrustData, wintrustDataPtr, false);
                    nativeInterop.WinVerifyTrustWrapper(invalidHandleValue, wintrustActionIdPtr, wintrustDataPtr);
                }
            }
        }
        finally
        {
            // Clean up allocated memory
            if (wintrustDataPtr != IntPtr.Zero)
            {
                // Buffers are freed only after the last CLOSE call, since WinVerifyTrust reads
                // them until then.
                Marshal.FreeHGlobal(wintrustDataPtr);
            }

            if (wintrustActionIdPtr != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(wintrustActionIdPtr);
            }

            if (wintrustSignatureSettingsPtr != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(wintrustSignatureSettingsPtr);
            }

            if (wintrustFileInfoPtr != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(wintrustFileInfoPtr);
            }
        }

        // Entries come in signature order, then signer order within each signature.
        return signingInfos;
    }
}

/// <summary>
/// Represents digital signature information including certificate, timestamp, and hash algorithm details.
/// </summary>
public struct SigningInfo : IEquatable<SigningInfo>
{
    /// <summary>
    /// Gets or sets the X509 certificate used for signing.
    /// </summary>
    public X509Certificate2 Certificate { get; set; }

    /// <summary>
    /// Gets or sets the timestamp when the signature was created.
    /// </summary>
    public DateTime TimeStamp { get; set; }

    /// <summary>
    /// Gets or sets the hash algorithm used in the signature.
    /// </summary>
    public string HashAlgorithm { get; set; }

    /// <summary>
    /// Timestamp and hash algorithm are compared first; the string comparison is ordinal, so
    /// "sha256" and "SHA256" differ. Two null certificates are equal; otherwise
    /// X509Certificate.Equals compares issuer and serial number.
    /// </summary>
    public bool Equals(SigningInfo other)
    {
        if (TimeStamp != other.TimeStamp) return false;
        if (HashAlgorithm != other.HashAlgorithm) return false;
        if (Certificate == null) { return other.Certificate == null; }
        return Certificate.Equals(other.Certificate);
    }

    /// <summary>
    /// Null and boxed values of other types are unequal.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (!(obj is SigningInfo)) return false;
        return Equals((SigningInfo)obj);
    }

    /// <summary>
    /// Starts at 65537 and folds in each set field by multiplying by 131071 and adding that field's
    /// hash, wrapping on overflow. Unset fields are skipped, so a default SigningInfo hashes to
    /// 65537, and a null or an empty HashAlgorithm contributes nothing.
    /// </summary>
    public override int GetHashCode()
    {
        int result = 65537;
        if (Certificate != null) unchecked { result = result * 131071 + Certificate.GetHashCode(); }
        if (TimeStamp != DateTime.MinValue) unchecked { result = result * 131071 + TimeStamp.GetHashCode(); }
        if (!string.IsNullOrEmpty(HashAlgorithm)) unchecked { result = result * 131071 + HashAlgorithm.GetHashCode(); }
        return result;
    }

    /// <summary>
    /// Both operators defer to Equals(SigningInfo) and follow its rules.
    /// </summary>
    public static bool operator ==(SigningInfo left, SigningInfo right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(SigningInfo left, SigningInfo right)
    {
        return !(left == right);
    }
}
