/*
 * Wraps the Windows WinVerifyTrust API and its WTHelper functions over native structures.
 * NativeStruct<T> pairs a managed copy of a struct with an unmanaged block. The block is either
 * allocated here and freed on dispose, or supplied by native code and never freed. Setters change
 * the managed copy and then copy it into the block; most getters first refresh from the block. A
 * caller builds a FileInfo and optionally a SignatureSettings, then a Data that stores their raw
 * pointers, and calls WinVerifyTrust. The state handle can then be turned into CryptProviderData,
 * a signer, its hash algorithm and its certificates.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.Versioning;
using Torritix.Client.Framework.Security;

namespace Torritix.Client.Framework.Security
{
    /// <summary>
    /// WinTrust class implements call to native WinVerifyTrust function.
    /// </summary>
    [SupportedOSPlatform("windows")]
    internal class WinTrust
    {
        /// <summary>
        /// Always passed as the window handle to the native call, since WinVerifyTrust here accepts
        /// only a null window.
        /// </summary>
        public static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);

        /// <summary>
        /// Exposed for callers to pass as the guid argument; nothing in this class passes it
        /// itself.
        /// </summary>
        public static readonly Guid ACTION_GENERIC_VERIFY_V2 = new Guid("{00AAC56B-CD44-11d0-8CC2-00C04FC295EE}");

        public static int WinVerifyTrust(object window, Guid guid, WinTrust.Data winTrustData)
        {
            // This preset code is what the method returns when the native call throws.
            int result = -2147023728;
            if (window != null)
            {
                throw new NotImplementedException("ERROR: Only null supported for WinTrust.Verify() first argument.");
            }

            try
            {
                // Call Pinvoke:
                result = NativeMethods.WinVerifyTrust(INVALID_HANDLE_VALUE, guid, winTrustData.Unmanaged);
            }
            catch (Exception)
            {
            }

            // Refreshes Data, and its signature settings, from the block the native call wrote
            // into. The hWVTStateData getter reads the managed copy without refreshing, so only
            // this step makes a handle written by native code visible.
            winTrustData.UpdateManaged();
            return result;
        }

        /// <summary>
        /// Returns null when the native call returns zero or throws. Otherwise the wrapper is built
        /// over native memory, so disposing it never frees that memory.
        /// </summary>
        public static CryptProviderData WTHelperProvDataFromStateData(IntPtr hStateData)
        {
            IntPtr provDataPtr = IntPtr.Zero;
            try
            {
                // Call Pinvoke:
                provDataPtr = NativeMethods.WTHelperProvDataFromStateData(hStateData);
            }
            catch (Exception)
            {
            }

            CryptProviderData result = null;
            if (provDataPtr != (IntPtr)0)
            {
                result = new CryptProviderData(provDataPtr);
            }

            return result;
        }

        public static CryptProviderSgnr WTHelperGetProvSignerFromChain(CryptProviderData provData, uint signerIndex)
        {
            // Passes the provider data's unmanaged pointer straight through; a null provData
            // throws NullReferenceException here.
            return WTHelperGetProvSignerFromChain(provData.Unmanaged, signerIndex);
        }

        /// <summary>
        /// Looks up the primary signer at index signerIndex, never a counter signer. Returns null when
        /// the native call returns zero or throws.
        /// </summary>
        public static CryptProviderSgnr WTHelperGetProvSignerFromChain(IntPtr pProvData, uint signerIndex)
        {
            IntPtr signerPtr = IntPtr.Zero;
            try
            {
                // Call Pinvoke:
                signerPtr = NativeMethods.WTHelperGetProvSignerFromChain(pProvData, signerIndex, false, 0u);
            }
            catch (Exception)
            {
            }

            CryptProviderSgnr result = null;
            if (signerPtr != (IntPtr)0)
            {
                result = new CryptProviderSgnr(signerPtr);
            }

            return result;
        }

        public static X509Certificate2 WTHelperGetProvCertFromChain(CryptProviderSgnr providerSgnr, uint iCert)
        {
            // Any exception, from the native call or from building the certificate, is swallowed
            // and the method returns null. The wrapper is disposed right after the certificate is
            // read, but it does not own the pointer it was given.
            X509Certificate2 result = null;
            try
            {
                // Call Pinvoke:
                using (CryptProviderCert cryptProviderCert = new CryptProviderCert(NativeMethods.WTHelperGetProvCertFromChain(providerSgnr.Unmanaged, iCert)))
                {
                    result = cryptProviderCert.cert;
                }
            }
            catch (Exception)
            {
            }

            return result;
        }

        /// <summary>
        /// Base for every native struct wrapper. _managed is the copy that C# code edits.
        /// _unmanaged is the block native code sees. _supplied records whether the block belongs to
        /// native code.
        /// </summary>
        internal abstract class NativeStruct<T> : IDisposable where T : struct
        {
            protected T _managed;

            protected IntPtr _unmanaged;

            protected bool _supplied;

            private bool _disposed;

            protected NativeStruct(IntPtr unmanaged = default(IntPtr))
            {
                _supplied = (unmanaged != IntPtr.Zero);
                // A nonzero pointer is taken as native-owned. A zero or default pointer makes this
                // object allocate SizeOf(T) bytes that it owns and later frees.
                _unmanaged = (_supplied) ? unmanaged : Marshal.AllocHGlobal(Marshal.SizeOf(_managed));
            }

            public IntPtr Unmanaged => _unmanaged;

            protected void UpdateUnmanaged()
            {
                // Copies the whole struct over the block. fDeleteOld false means whatever an
                // earlier copy allocated for reference fields, such as FileInfo's string, is not
                // freed first.
                Marshal.StructureToPtr(_managed, _unmanaged, fDeleteOld: false);
            }

            public virtual void UpdateManaged()
            {
                // Overwrites the whole managed copy with the block's current contents. Subclasses
                // override this to refresh nested wrappers as well.
                _managed = Marshal.PtrToStructure<T>(_unmanaged);
            }

            protected virtual void Dispose(bool disposing)
            {
                // Runs once; it frees only a block this object allocated, never a supplied one.
                if (!_disposed)
                {
                    if (!_supplied && _unmanaged != IntPtr.Zero)
                    {
                        Marshal.FreeHGlobal(_unmanaged);
                        _unmanaged = IntPtr.Zero;
                    }
                    _disposed = true;
                }
            }

            public void Dispose()
            {
                Dispose(disposing: true);
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// Frees an owned block if Dispose was never called. Any object that stores this
            /// block's pointer must therefore keep the wrapper alive.
            /// </summary>
            ~NativeStruct()
            {
                Dispose(disposing: false);
            }
        }

        /// <summary>
        /// Holds the file path for a file-choice Data. Data stores only this object's pointer, so
        /// the caller must keep the FileInfo alive and undisposed while the Data is used.
        /// </summary>
        public class FileInfo : NativeStruct<FileInfo.WintrustFileInfo>
        {
            public string filePath
            {
                get
                {
                    return _managed.pcwszFilePath;
                }
                // Every path change writes the whole struct again, so the native block always
                // carries the current string pointer.
                set
                {
                    _managed.pcwszFilePath = value;
                    UpdateUnmanaged();
                }
            }

            public FileInfo(string filePath)
                : base()
            {
                if (!_supplied)
                {
                    // cbStruct is set to the marshaled size of the struct; hFile and
                    // pgKnownSubject stay zero.
                    _managed.cbStruct = (uint)Marshal.SizeOf(_managed);
                    _managed.pcwszFilePath = filePath;
                    UpdateUnmanaged();
                }
                else
                {
                    UpdateManaged();
                }
            }

            /// <summary>
            /// Unicode character set makes pcwszFilePath marshal as a pointer to a wide string
            /// inside the block.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
            internal struct WintrustFileInfo
            {
                internal uint cbStruct;

                internal string pcwszFilePath;

                internal IntPtr hFile;

                internal IntPtr pgKnownSubject;
            }
        }

        /// <summary>
        /// Signature selection options that Data can point to. The native call can write counts and
        /// indexes back into this block.
        /// </summary>
        public class SignatureSettings : NativeStruct<SignatureSettings.WintrustSignatureSettings>
        {
            [Flags]
            public enum Flags
            {
                WSS_VERIFY_SPECIFIC = 0x1,
                WSS_GET_SECONDARY_SIG_COUNT = 0x2
            }

            internal struct WintrustSignatureSettings
            {
                internal uint cbStruct;

                internal uint dwIndex;

                internal uint dwFlags;

                internal uint cSecondarySigs;

                internal uint dwVerifiedSigIndex;

                internal IntPtr pCryptoPolicy;
            }

            public uint index
            {
                get
                {
                    // Getters refresh first, so values written into the block by native code, such
                    // as secondarySigs or verifiedSigIndex after verification, are the ones
                    // returned.
                    UpdateManaged();
                    return _managed.dwIndex;
                }
                set
                {
                    _managed.dwIndex = value;
                    UpdateUnmanaged();
                }
            }

            public Flags flags
            {
                get
                {
                    UpdateManaged();
                    return (Flags)_managed.dwFlags;
                }
                set
                {
                    _managed.dwFlags = (uint)value;
                    UpdateUnmanaged();
                }
            }

            public uint secondarySigs
            {
                get
                {
                    UpdateManaged();
                    return _managed.cSecondarySigs;
                }
                set
                {
                    _managed.cSecondarySigs = value;
                    UpdateUnmanaged();
                }
            }

            public uint verifiedSigIndex
            {
                get
                {
                    UpdateManaged();
                    return _managed.dwVerifiedSigIndex;
                }
                set
                {
                    _managed.dwVerifiedSigIndex = value;
                    UpdateUnmanaged();
                }
            }

            public SignatureSettings(Flags flags)
                : base()
            {
                if (!_supplied)
                {
                    // Only cbStruct and the flags are set; index, counts and pCryptoPolicy start
                    // at zero.
                    _managed.cbStruct = (uint)Marshal.SizeOf(_managed);
                    _managed.dwFlags = (uint)flags;
                    UpdateUnmanaged();
                }
                else
                {
                    UpdateManaged();
                }
            }
        }

        public class Data : NativeStruct<Data.WintrustData>
        {
            [Flags]
            public enum ProvFlags
            {
                WTD_USE_IE4_TRUST_FLAG = 0x1,
                WTD_NO_IE4_CHAIN_FLAG = 0x2,
                WTD_NO_POLICY_USAGE_FLAG = 0x4,
                WTD_REVOCATION_CHECK_NONE = 0x10,
                WTD_REVOCATION_CHECK_END_CERT = 0x20,
                WTD_REVOCATION_CHECK_CHAIN = 0x40,
                WTD_REVOCATION_CHECK_CHAIN_EXCLUDE_ROOT = 0x80,
                WTD_SAFER_FLAG = 0x100,
                WTD_HASH_ONLY_FLAG = 0x200,
                WTD_USE_DEFAULT_OSVER_CHECK = 0x400,
                WTD_LIFETIME_SIGNING_FLAG = 0x800,
                WTD_CACHE_ONLY_URL_RETRIEVAL = 0x1000,
                WTD_DISABLE_MD2_MD4 = 0x2000,
                WTD_MOTW = 0x4000
            }

            public enum RevocationCheck
            {
                WTD_REVOKE_NONE,
                WTD_REVOKE_WHOLECHAIN
            }

            public enum StateAction
            {
                WTD_STATEACTION_IGNORE,
                WTD_STATEACTION_VERIFY,
                WTD_STATEACTION_CLOSE,
                WTD_STATEACTION_AUTO_CACHE,
                WTD_STATEACTION_AUTO_CACHE_FLUSH
            }

            public enum UIChoice
            {
                WTD_UI_ALL = 1,
                WTD_UI_NONE,
                WTD_UI_NOBAD,
                WTD_UI_NOGOOD
            }

            public enum UIContext
            {
                WTD_UICONTEXT_EXECUTE,
                WTD_UICONTEXT_INSTALL
            }

            /// <summary>
            /// Numbering starts at 1, so WTD_CHOICE_FILE is 1 and WTD_CHOICE_CERT is 5.
            /// </summary>
            public enum UnionChoice : uint
            {
                WTD_CHOICE_FILE = 1u,
                WTD_CHOICE_CATALOG,
                WTD_CHOICE_BLOB,
                WTD_CHOICE_SIGNER,
                WTD_CHOICE_CERT
            }

            internal struct WintrustData
            {
                internal uint cbStruct;

                internal IntPtr pPolicyCallbackData;

                internal IntPtr pSIPClientData;

                internal uint dwUIChoice;

                internal uint fdwRevocationChecks;

                internal uint dwUnionChoice;

                internal IntPtr pFile;

                internal uint dwStateAction;

                internal IntPtr hWVTStateData;

                internal IntPtr pwszURLReference;

                internal uint dwProvFlags;

                internal uint dwUIContext;

                internal IntPtr pSignatureSettings;
            }

            /// <summary>
            /// Maps a wrapper type to its union choice. FileInfo is the only entry, matching the
            /// check in the info setter.
            /// </summary>
            private readonly IDictionary<Type, UnionChoice> UnionTypeToChoice = new Dictionary<Type, UnionChoice> { { typeof(FileInfo), UnionChoice.WTD_CHOICE_FILE } };

            /// <summary>
            /// Keeping this reference lets UpdateManaged refresh the settings. It also keeps the
            /// settings object reachable, so its finalizer cannot free the block whose pointer this
            /// struct stores.
            /// </summary>
            private SignatureSettings _signatureSettings;

            public UIChoice uiChoice
            {
                get
                {
                    UpdateManaged();
                    return (UIChoice)_managed.dwUIChoice;
                }
                set
                {
                    // Only WTD_UI_NONE, value 2 in this enum, is accepted; any other value throws
                    // before anything changes.
                    if (value != UIChoice.WTD_UI_NONE)
                    {
                        throw new NotImplementedException("ERROR: Only 0 (WTD_UI_NONE) supported for WinTrust.Data.uiChoice member.");
                    }
                    _managed.dwUIChoice = (uint)value;
                    UpdateUnmanaged();
                }
            }

            public RevocationCheck revocationChecks
            {
                get
                {
                    // Reads the managed copy without refreshing from the block, unlike most
                    // getters here.
                    return (RevocationCheck)_managed.fdwRevocationChecks;
                }
                set
                {
                    _managed.fdwRevocationChecks = (uint)value;
                    UpdateUnmanaged();
                }
            }

            public object info
            {
                get
                {
                    UpdateManaged();
                    // Returns the raw pFile pointer boxed as an IntPtr, not the FileInfo object
                    // that was assigned.
                    return _managed.pFile;
                }
                set
                {
                    // The exact-type comparison rejects null and any subclass of FileInfo, so the
                    // dictionary lookup below always finds an entry.
                    if (value == null || value.GetType() != typeof(FileInfo))
                    {
                        throw new NotImplementedException("ERROR: WinTrustData.union must be set to a WinTrust.FileInfo reference.");
                    }
                    _managed.dwUnionChoice = (uint)UnionTypeToChoice[value.GetType()];
                    _managed.pFile = ((FileInfo)value).Unmanaged;
                    UpdateUnmanaged();
                }
            }

            public StateAction stateAction
            {
                get
                {
                    UpdateManaged();
                    return (StateAction)_managed.dwStateAction;
                }
                set
                {
                    // The unsigned comparison accepts 0 to 2 (IGNORE, VERIFY, CLOSE); AUTO_CACHE
                    // (3) and AUTO_CACHE_FLUSH (4) throw.
                    if ((uint)value <= (uint)StateAction.WTD_STATEACTION_CLOSE)
                    {
                        _managed.dwStateAction = (uint)value;
                        UpdateUnmanaged();
                        return;
                    }
                    throw new NotImplementedException("ERROR: Only WTD_STATEACTION_IGNORE (0), WTD_STATEACTION_VERIFY, and WTD_STATEACTION_CLOSE supported for WinTrust.Data.stateAction member.");
                }
            }

            public IntPtr hWVTStateData
            {
                get
                {
                    // Reads the managed copy only, so it reflects native output once
                    // WinVerifyTrust has refreshed this object.
                    return _managed.hWVTStateData;
                }
                set
                {
                    _managed.hWVTStateData = IntPtr.Zero;
                }
            }

            public UIContext uiContext
            {
                get
                {
                    UpdateManaged();
                    return (UIContext)_managed.dwUIContext;
                }
                set
                {
                    if (value != UIContext.WTD_UICONTEXT_EXECUTE)
                    {
                        throw new NotImplementedException("ERROR: Only 0 (WTD_UICONTEXT_EXECUTE) supported for WinTrust.Data.uiContext member.");
                    }
                    _managed.dwUIContext = (uint)value;
                    UpdateUnmanaged();
                }
            }

            public SignatureSettings signatureSettings
            {
                get
                {
                    return _signatureSettings;
                }
                set
                {
                    _signatureSettings = value;
                    // Assigning null writes a zero pointer, detaching any earlier settings block.
                    _managed.pSignatureSettings = _signatureSettings?.Unmanaged ?? IntPtr.Zero;
                    UpdateUnmanaged();
                }
            }

            public Data(FileInfo fileInfo, SignatureSettings signatureSettings = null)
                : base()
            {
                if (!_supplied)
                {
                    // Defaults: no UI, whole-chain revocation, the file union pointing at
                    // fileInfo's block, state action IGNORE, and execute context. The provider
                    // flags exclude the root from revocation checks and limit URL retrieval to the
                    // cache.
                    _managed.cbStruct = (uint)Marshal.SizeOf(_managed);
                    _managed.pPolicyCallbackData = IntPtr.Zero;
                    _managed.pSIPClientData = IntPtr.Zero;
                    _managed.dwUIChoice = (uint)UIChoice.WTD_UI_NONE;
                    _managed.fdwRevocationChecks = (uint)RevocationCheck.WTD_REVOKE_WHOLECHAIN;
                    _managed.dwUnionChoice = (uint)UnionChoice.WTD_CHOICE_FILE;
                    _managed.pFile = fileInfo.Unmanaged;
                    _managed.dwStateAction = (uint)StateAction.WTD_STATEACTION_IGNORE;
                    _managed.hWVTStateData = IntPtr.Zero;
                    _managed.pwszURLReference = IntPtr.Zero;
                    _managed.dwProvFlags = (uint)(ProvFlags.WTD_REVOCATION_CHECK_CHAIN_EXCLUDE_ROOT | ProvFlags.WTD_CACHE_ONLY_URL_RETRIEVAL);
                    // Adds WTD_DISABLE_MD2_MD4 for OS versions above 6.1, or for 6.1 when a
                    // service pack string is present. Example: 6.1 with an empty service pack gets
                    // no flag, 6.2 gets it and 10.0 gets it.
                    if (Environment.OSVersion.Version.Major > 6 || (Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor > 1) || (Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor == 1 && !string.IsNullOrEmpty(Environment.OSVersion.ServicePack)))
                    {
                        _managed.dwProvFlags |= (uint)ProvFlags.WTD_DISABLE_MD2_MD4;
                    }
                    _managed.dwUIContext = (uint)UIContext.WTD_UICONTEXT_EXECUTE;
                    _signatureSettings = signatureSettings;
                    if (_signatureSettings != null)
                    {
                        _managed.pSignatureSettings = signatureSettings.Unmanaged;
                    }
                    else
                    {
                        _managed.pSignatureSettings = IntPtr.Zero;
                    }
                    UpdateUnmanaged();
                }
                else
                {
                    UpdateManaged();
                }
            }

            public override void UpdateManaged()
            {
                // The check uses the pointer from the previous managed copy, read before
                // base.UpdateManaged replaces it, and refreshes the settings wrapper only when
                // that pointer was set.
                if (_managed.pSignatureSettings != IntPtr.Zero)
                {
                    _signatureSettings?.UpdateManaged();
                }
                base.UpdateManaged();
            }
        }

        public class CryptProviderData : NativeStruct<CryptProviderData.CryptoProviderData>
        {
            /// <summary>
            /// Joins the two 32-bit halves into one FILETIME value, for example high 1 and low 5
            /// give 4294967301. DateTime.FromFileTime then converts that value to local time.
            /// </summary>
            public DateTime SystemTime => DateTime.FromFileTime(((long)_managed.sftSystemTime.dwHighDateTime << 32) | _managed.sftSystemTime.dwLowDateTime);

            public CryptProviderData(IntPtr unmanaged)
                : base(unmanaged)
            {
                if (!_supplied)
                {
                    _managed.cbStruct = (uint)Marshal.SizeOf(_managed);
                    UpdateUnmanaged();
                }
                else
                {
                    UpdateManaged();
                }
            }

            /// <summary>
            /// The bool fields use default marshaling as 4-byte Win32 BOOL values, keeping later
            /// offsets in step with the native struct.
            /// </summary>
            public struct CryptoProviderData
            {
                internal uint cbStruct;

                internal IntPtr pWintrustData;

                internal bool fOpenedFile;

                internal IntPtr hWndParent;

                internal IntPtr pgActionID;

                internal IntPtr hProv;

                internal uint dwError;

                internal uint dwRegSecuritySettings;

                internal uint dwRegPolicySettings;

                internal IntPtr psPfns;

                internal uint cdwTrustStepErrors;

                internal IntPtr padwTrustStepErrors;

                internal uint chStores;

                internal IntPtr pahStores;

                internal uint dwEncoding;

                internal IntPtr hMsg;

                internal uint csSigners;

                internal IntPtr pasSigners;

                internal uint csProvPrivData;

                internal IntPtr pasProvPrivData;

                internal uint dwSubjectChoice;

                internal IntPtr pPDSip;

                internal IntPtr pszUsageOID;

                internal bool fRecallWithState;

                internal FileTime sftSystemTime;

                internal IntPtr pszCTLSignerUsageOID;

                internal uint dwProvFlags;

                internal uint dwFinalError;

                internal IntPtr pRequestUsage;

                internal uint dwTrustPubSettings;

                internal uint dwUIStateFlags;

                internal IntPtr pSigState;

                internal IntPtr pSigSettings;
            }
        }

        /// <summary>
        /// Usually built over a pointer into another struct's block, namely CmsgSignerInfo's
        /// HashAlgorithm field, so it never frees memory.
        /// </summary>
        public class CryptAlgorithmIdentifier : NativeStruct<CryptAlgorithmIdentifier.CryptoAlgorithmIdentifier>
        {
            public struct CryptoAlgorithmIdentifier
            {
                internal IntPtr pszObjId;

                internal CryptObjidBlob Parameters;
            }

            private string _objId;

            public string ObjId => _objId;

            public CryptAlgorithmIdentifier(IntPtr unmanaged)
                : base(unmanaged)
            {
                if (!_supplied)
                {
                    UpdateUnmanaged();
                }
                else
                {
                    UpdateManaged();
                }
            }

            public override void UpdateManaged()
            {
                base.UpdateManaged();
                // A zero pszObjId leaves _objId unchanged, which is null until a nonzero pointer
                // is read; the string is read as ANSI.
                if (_managed.pszObjId != 0)
                {
                    _objId = Marshal.PtrToStringAnsi(_managed.pszObjId);
                }
            }
        }

        /// <summary>
        /// Declares fields only up to HashAlgorithm, so each refresh copies only that leading part
        /// of the native block.
        /// </summary>
        public class CmsgSignerInfo : NativeStruct<CmsgSignerInfo.CmsgSignerInformation>
        {
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
            public struct CmsgSignerInformation
            {
                internal uint dwVersion;

                internal CertNameBlob Issuer;

                internal CryptIntegerBlob SerialNumber;

                public CryptAlgorithmIdentifier.CryptoAlgorithmIdentifier HashAlgorithm;
            }

            private CryptAlgorithmIdentifier _hashAlgorithm;

            public CryptAlgorithmIdentifier HashAlgorithm => _hashAlgorithm;

            public CmsgSignerInfo(IntPtr unmanaged)
                : base(unmanaged)
            {
                if (!_supplied)
                {
                    UpdateUnmanaged();
                }
                else
                {
                    UpdateManaged();
                }
            }

            public override void UpdateManaged()
            {
                // The first refresh creates the hash algorithm wrapper at HashAlgorithm's
                // marshaled offset inside this block; that pointer is nonzero, so the wrapper
                // treats it as supplied. Later refreshes reread the existing wrapper.
                if (_hashAlgorithm == null)
                {
                    int hashAlgorithmOffset = Marshal.OffsetOf<CmsgSignerInformation>("HashAlgorithm").ToInt32();
                    _hashAlgorithm = new CryptAlgorithmIdentifier(_unmanaged + hashAlgorithmOffset);
                }
                else
                {
                    _hashAlgorithm.UpdateManaged();
                }
                base.UpdateManaged();
            }
        }

        public class CryptProviderSgnr : NativeStruct<CryptProviderSgnr.CryptProviderSigner>
        {
            private CmsgSignerInfo _cmsgSignerInfo;

            public CmsgSignerInfo Signer => _cmsgSignerInfo;

            /// <summary>
            /// Composed the same way as CryptProviderData.SystemTime, from the copy taken at the
            /// last refresh.
            /// </summary>
            public DateTime VerifyAsOf => DateTime.FromFileTime(((long)_managed.sftVerifyAsOf.dwHighDateTime << 32) | _managed.sftVerifyAsOf.dwLowDateTime);

            public uint CertChainCount => _managed.csCertChain;

            public CryptProviderSgnr(IntPtr unmanaged)
                : base(unmanaged)
            {
                if (!_supplied)
                {
                    _managed.cbStruct = (uint)Marshal.SizeOf(_managed);
                    UpdateUnmanaged();
                }
                else
                {
                    UpdateManaged();
                }
            }

            public override void UpdateManaged()
            {
                base.UpdateManaged();
                // The signer wrapper is created on the first refresh from psSigner and reread on
                // later ones. A zero psSigner makes CmsgSignerInfo allocate its own block.
                if (_cmsgSignerInfo == null)
                {
                    _cmsgSignerInfo = new CmsgSignerInfo(_managed.psSigner);
                }
                else
                {
                    _cmsgSignerInfo.UpdateManaged();
                }
            }

            public struct CryptProviderSigner
            {
                internal uint cbStruct;

                internal FileTime sftVerifyAsOf;

                internal uint csCertChain;

                internal IntPtr pasCertChain;

                internal uint dwSignerType;

                internal IntPtr psSigner;

                internal uint dwError;

                internal uint csCounterSigners;

                internal IntPtr pasCounterSigners;

                internal IntPtr pChainContext;
            }
        }

        public class CryptProviderCert : NativeStruct<CryptProviderCert.CryptoProviderCert>
        {
            /// <summary>
            /// Each access builds a new X509Certificate2 from the pCert handle in the last
            /// refreshed copy.
            /// </summary>
            public X509Certificate2 cert => new X509Certificate2(_managed.pCert);

            public CryptProviderCert(IntPtr unmanaged)
                : base(unmanaged)
            {
                if (!_supplied)
                {
                    _managed.cbStruct = (uint)Marshal.SizeOf(_managed);
                    UpdateUnmanaged();
                }
                else
                {
                    UpdateManaged();
                }
            }

            public struct CryptoProviderCert
            {
                internal uint cbStruct;

                internal IntPtr pCert;

                internal bool fCommercial;

                internal bool fTrustedRoot;

                internal bool fSelfSigned;

                internal bool fTestCert;

                internal uint dwRevokedReason;

                internal uint dwConfidence;

                internal uint dwError;

                internal IntPtr pTrustListContext;

                internal bool fTrustListSignerCert;

                internal IntPtr pCtlContext;

                internal uint dwCtlError;

                internal bool fIsCyclic;

                internal IntPtr pChainElement;
            }
        }

        public class CertStrongSignPara : NativeStruct<CertStrongSignPara.CertStrongSignaturePara>
        {
            internal struct CertStrongSignaturePara
            {
                internal uint cbSize;

                internal uint dwInfoChoice;

                internal IntPtr pChoice;
            }

            /// <summary>
            /// Only allocates an owned block; no field, cbSize included, is written by this code.
            /// </summary>
            public CertStrongSignPara()
                : base()
            {
            }
        }

        public struct CertNameBlob
        {
            internal uint cbData;

            internal IntPtr pbData;
        }

        internal struct CryptAttributes
        {
            internal uint cAttr;

            internal IntPtr rgAttr;
        }

        internal struct CryptDataBlob
        {
            internal uint cbData;

            internal IntPtr pbData;
        }

        public struct CryptIntegerBlob
        {
            internal uint cbData;

            internal IntPtr pbData;
        }

        public struct CryptObjidBlob
        {
            public uint cbData;

            public IntPtr pbData;
        }

        /// <summary>
        /// Low and high 32-bit halves of a FILETIME, joined by SystemTime and VerifyAsOf.
        /// </summary>
        public struct FileTime
        {
            internal uint dwLowDateTime;

            internal uint dwHighDateTime;
        }

        internal static class NativeMethods
        {
            [DllImport("wintrust.dll", ExactSpelling = true, CharSet = CharSet.Unicode)]
            public static extern int WinVerifyTrust(IntPtr hwnd, [MarshalAs(UnmanagedType.LPStruct)] Guid actionID, IntPtr pWVTData);

            [DllImport("wintrust.dll")]
            public static extern IntPtr WTHelperProvDataFromStateData(IntPtr hStateData);

            [DllImport("wintrust.dll")]
            public static extern IntPtr WTHelperGetProvSignerFromChain(IntPtr pProvData, uint idxSigner, bool fCounterSigner, uint idxCounterSigner);

            [DllImport("wintrust.dll")]
            public static extern IntPtr WTHelperGetProvCertFromChain(IntPtr pSgnr, uint idxCert);
        }
    }
}
