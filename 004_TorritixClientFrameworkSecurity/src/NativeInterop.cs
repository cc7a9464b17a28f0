using Torritix.Client.Framework.Security.Interfaces;
using Microsoft.Win32.SafeHandles;
using System;
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.AccessControl;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.Text;

namespace Torritix.Client.Framework.Security
{
    /// <summary>
    /// Structure consisting of NTFS by handle file information.
    /// </summary>
    public struct ByHandleFileInformation
    {
        /// <summary>
        /// Attributes of the file.
        /// </summary>
        public uint FileAttributes;

        /// <summary>
        /// Create time of the file.
        /// </summary>
        public FILETIME CreationTime;

        /// <summary>
        /// Last access time of the file.
        /// </summary>
        public FILETIME LastAccessTime;

        /// <summary>
        /// Last write time of the file.
        /// </summary>
        public FILETIME LastWriteTime;

        /// <summary>
        /// Volume serial number of the file.
        /// </summary>
        public uint VolumeSerialNumber;

        /// <summary>
        /// High byte of the actual size of the file.
        /// </summary>
        public uint FileSizeHigh;

        /// <summary>
        /// Low byte of the actual size of the file.
        /// </summary>
        public uint FileSizeLow;

        /// <summary>
        /// Specifies the number of hardlinks if this path is a hard link.
        /// </summary>
        public uint NumberOfLinks;

        /// <summary>
        /// Specifies the high unique identifier of the file on the volume.
        /// </summary>
        public uint FileIndexHigh;

        /// <summary>
        /// Specifies the low unique identifier of the file on the volume.
        /// </summary>
        public uint FileIndexLow;
    }

    /// <summary>
    /// Constraint verification rule.
    /// </summary>
    /// <remarks>
    /// Files verified using the constraints of this rule gets permitted if
    /// any or all of the constraints are verified to be true.
    /// </remarks>
    public enum ConstraintsVerificationRule
    {
        /// <summary>
        /// All the constraints needs ot be verified.
        /// </summary>
        All,

        /// <summary>
        /// Any constraints need ot be true.
        /// </summary>
        Any,
    }

    /// <summary>
    /// Static class containing default values for various constants.
    /// </summary>
    public static class Defaults
    {
        /// <summary>
        /// Default asymmetric key size in bits.
        /// </summary>
        public const int AsymmetricKeySizeInBits = 2048;

        /// <summary>
        /// Default hash algorithm of the system - SHA256.
        /// </summary>
        public const HashType HashingAlgorithm = global::Torritix.Client.Framework.Security.Interfaces.HashType.Sha256;

        /// <summary>
        /// Default thumbprint algorithm - SHA1.
        /// </summary>
        public const HashType ThumbprintAlgorithm = global::Torritix.Client.Framework.Security.Interfaces.HashType.Sha1;

        /// <summary>
        /// Default signing algorithm type of the system - PS256.
        /// </summary>
        public const SigningAlgorithmType SigningAlgorithm = global::Torritix.Client.Framework.Security.Interfaces.SigningAlgorithmType.PS256;

        /// <summary>
        /// Default AES-GCM key length in bytes.
        /// </summary>
        public const int AesGcmKeyLengthInBytes = 32;

        /// <summary>
        /// Default AES-GCM nonce length in bytes.
        /// </summary>
        public const int AesGcmNonceLengthInBytes = 12;

        /// <summary>
        /// Default AES-GCM tag length in bytes.
        /// </summary>
        public const int AesGcmTagLengthInBytes = 16;

        /// <summary>
        /// Default HMAC key length, in bytes, for PBKDF2-HMAC.
        /// </summary>
        public const int Pbkdf2HmacKeyLengthInBytes = 32;

        /// <summary>
        /// Default salt length, in bytes, for PBKDF2-HMAC.
        /// </summary>
        public const int Pbkdf2HmacSaltLengthInBytes = 16;

        /// <summary>
        /// Default number of iterations for PBKDF2-HMAC.
        /// </summary>
        public const int Pbkdf2HmacNumIterations = 100000;

        /// <summary>
        /// Default hash to use with PBKDF2-HMAC.
        /// </summary>
        public const HashType Pbkdf2HmacHashingAlgorithm = global::Torritix.Client.Framework.Security.Interfaces.HashType.Sha256;
    }

    /// <summary>
    /// Interface to native wrappers.
    /// </summary>
    public interface INativeInterop
    {
        /// <summary>
        /// Invokes the CertUnregisterSystemStore in crypt32.dll.
        /// </summary>
        /// <param name="systemStore">
        /// The name of the system store to unregister.
        /// </param>
        /// <param name="flags">Flags for unregistering the system store.</param>
        /// <returns>
        /// <see langword="true"/> if the function succeeded;
        /// otherwise, <see langword="false"/>.
        /// </returns>
        bool CertUnregisterSystemStoreWrapper(string systemStore, uint flags);

        /// <summary>
        /// Invokes the CloseHandle method in the Kernel32.dll .
        /// </summary>
        /// <param name="hHandle">The handle to be closed.</param>
        /// <returns>
        /// <see langword="true"/> if the function succeeds;
        /// otherwise, <see langword="false"/>.
        /// </returns>
        bool CloseHandleWrapper(nint hHandle);

        /// <summary>
        /// Invokes the CreateFile method under the Kernel32.lib
        /// to create a file or device handle.
        /// </summary>
        /// <param name="lpFileName">
        /// This is the absolute path to the file to be created.
        /// </param>
        /// <param name="dwDesiredAccess">
        /// The requested access to the file, which can be GENERIC_READ,
        /// GENERIC_WRITE or both.
        /// </param>
        /// <param name="dwShareMode">
        /// The requested sharing mode of the file.
        /// </param>
        /// <param name="lpSecurityAttributes">Ignored.</param>
        /// <param name="dwCreationDisposition">
        /// The action to take on files that exist and don't exist, respectively.
        /// </param>
        /// <param name="dwFlagsAndAttributes">Ignored.</param>
        /// <param name="hTemplateFile">Ignored.</param>
        /// <returns>
        /// <see cref="SafeFileHandle"/> for the relevant file,
        /// or INVALID_HANDLE_VALUE upon failure.
        /// </returns>
        SafeFileHandle CreateFileWrapper(
            string lpFileName,
            uint dwDesiredAccess,
            FileShare dwShareMode,
            IntPtr lpSecurityAttributes,
            FileMode dwCreationDisposition,
            uint dwFlagsAndAttributes,
            IntPtr hTemplateFile);

        /// <summary>
        /// Calls the DeviceIoControl method within kernel32.dll.
        /// </summary>
        /// <param name="hDevice">An open handle to a device.</param>
        /// <param name="dwIoControlCode">
        /// The control code for the operation.
        /// </param>
        /// <param name="lpInBuffer">
        /// A pointer to the input buffer that contains the data required
        /// to perform the operation.
        /// </param>
        /// <param name="nInBufferSize">
        /// The size, in bytes, of the buffer pointed to by lpInBuffer.
        /// </param>
        /// <param name="lpOutBuffer">
        /// A pointer to the output buffer that is to receive the data
        /// returned by the operation.
        /// </param>
        /// <param name="nOutBufferSize">
        /// The size, in bytes, of the buffer pointed to by lpOutBuffer.
        /// </param>
        /// <param name="lpBytesReturned">
        /// A pointer to a variable that receives the size, in bytes,
        /// of the data stored into the buffer pointed to by lpOutBuffer.
        /// </param>
        /// <param name="lpOverlapped">
        /// A pointer to an OVERLAPPED structure.
        /// </param>
        /// <returns>
        /// <see langword="true"/> if the function succeeds;
        /// otherwise, <see langword="false"/>.
        /// </returns>
        bool DeviceIoControlWrapper(
            SafeFileHandle hDevice,
            uint dwIoControlCode,
            IntPtr lpInBuffer,
            uint nInBufferSize,
            IntPtr lpOutBuffer,
            uint nOutBufferSize,
            out uint lpBytesReturned,
            IntPtr lpOverlapped);

        /// <summary>
        /// Invokes the GetFileInformationByHandle method within Kernel32.dll.
        /// </summary>
        /// <param name="handle">
        /// A handle to the file that contains the information
        /// to be retrieved.
        /// </param>
        /// <param name="lpFileInformation">
        /// A pointer to a BY_HANDLE_FILE_INFORMATION structure that receives
        /// the file information.
        /// </param>
        /// <returns>
        /// <see langword="true"/> if the function succeeds;
        /// otherwise, <see langword="false"/>.
        /// </returns>
        bool GetFileInformationByHandleWrapper(
            SafeFileHandle handle,
            out ByHandleFileInformation lpFileInformation);

        /// <summary>
        /// Calls the native GetTokenInformation method under
        /// advapi32.dll .
        /// </summary>
        /// <param name="tokenHandle">
        /// Handle to the access token.
        /// </param>
        /// <param name="tokenInformationClass">
        /// Specifies a value from the TOKEN_INFORMATION_CLASS enum to
        /// identify the type of information the function retrieves.
        /// </param>
        /// <param name="tokenInformation">
        /// Pointer to a buffer the function fills with the requested information.
        /// </param>
        /// <param name="tokenInformationLength">
        /// Specifies the size, in bytes, of the buffer pointed to by the
        /// <paramref name="tokenInformation" /> parameter.
        /// </param>
        /// <param name="returnLength">
        /// A pointer to a variable that receives the number of bytes needed
        /// for the buffer pointed to by the
        /// <paramref name="tokenInformation" /> parameter.
        /// </param>
        /// <returns>
        /// <see langword="true"/> if the function succeeds;
        /// otherwise, <see langword="false"/>.
        /// </returns>
        bool GetTokenInformationWrapper(
            nint tokenHandle,
            TOKEN_INFORMATION_CLASS tokenInformationClass,
            nint tokenInformation,
            uint tokenInformationLength,
            out uint returnLength);

        /// <summary>
        /// Calls SID AUTHORITY's GetSidSubAuthority method in advapi32.dll .
        /// </summary>
        /// <param name="sid">Pointer to the SID structure.</param>
        /// <param name="subAuthorityIndex">
        /// Specifies an index into an array of SID_AUTHORITYs contained
        /// in the SID structure.
        /// </param>
        /// <returns>
        /// If the function succeeds, the return value is a pointer to
        /// the SID_AUTHORITY in the specified SID structure.
        /// </returns>
        nint GetSidSubAuthorityWrapper(nint sid, uint subAuthorityIndex);

        /// <summary>
        /// Calls SID AUTHORITY's GetSidSubAuthorityCount method in advapi32.dll .
        /// </summary>
        /// <param name="sid">Pointer to the SID structure.</param>
        /// <returns>
        /// If the function succeeds, the return value is the address of
        /// the subauthority count field in the specified SID structure.
        /// </returns>
        nint GetSidSubAuthorityCountWrapper(nint sid);

        /// <summary>
        /// Invokes the OpenProcessToken method under advapi32.dll .
        /// </summary>
        /// <param name="processHandle">
        /// Handle to the process whose access token is to be modified.
        /// </param>
        /// <param name="desiredAccess">
        /// Specifies an access mask that specifies the desired access
        /// to the process access token.
        /// </param>
        /// <param name="tokenHandle">
        /// Pointer to a handle that identifies the newly opened access token
        /// when the function returns.
        /// </param>
        /// <returns>
        /// <see langword="true"/> if the function succeeds;
        /// otherwise, <see langword="false"/>.
        /// </returns>
        bool OpenProcessTokenWrapper(nint processHandle, uint desiredAccess, out nint tokenHandle);

        /// <summary>
        /// Translates a given distiniguished name (DN) in LDAP format to
        /// NT4 name format.
        /// </summary>
        /// <param name="accountName">
        /// Account name of the user.
        /// </param>
        /// <param name="nameFormat">
        /// Specifies how the distinguished name should be interpreted.
        /// </param>
        /// <param name="desiredFormat">
        /// Specifies how the name should be represented in the
        /// <paramref name="translatedName" /> variable.
        /// </param>
        /// <param name="translatedName">
        /// Parameter to receive the translated name.
        /// </param>
        /// <param name="userNameSize">
        /// Specifies the total number of characters copied into the
        /// <paramref name="translatedName" /> buffer for all names requested,
        /// or the total number of characters that would be copied
        /// if the length of the buffer were sufficient.
        /// </param>
        /// <returns>
        /// <see langword="true" /> if the call succeeds;
        /// otherwise, <see langword="false" />.
        /// </returns>
        bool TranslateNameWrapper(
            [MarshalAs(UnmanagedType.LPStr)] string accountName,
            int nameFormat,
            int desiredFormat,
            [MarshalAs(UnmanagedType.LPStr)] StringBuilder translatedName,
            ref int userNameSize);

        /// <summary>
        /// Invokes WinVerifyTrust under Wintrust.dll .
        /// </summary>
        /// <param name="hWnd">Ignored.</param>
        /// <param name="pgActionID">GUID of the verification action.</param>
        /// <param name="pWVTData">
        /// Points to a WINTRUST_DATA structure that contains information about
        /// what to verify.
        /// Files, catalogs, certificates, and blobs are among the objects
        /// that a WINTRUST_DATA structure can specify.
        /// </param>
        /// <returns>
        /// <c>0</c> if the function is successful and the subject
        /// is trusted; otherwise, a TRUST_E error code is returned.
        /// </returns>
        int WinVerifyTrustWrapper(nint hWnd, nint pgActionID, nint pWVTData);

        /// <summary>
        /// Invokes WTHelperProvDataFromStateData under wintrust.dll .
        /// </summary>
        /// <param name="hStateData">
        /// A handle to the state data of a WinVerifyTrust action.
        /// </param>
        /// <returns>
        /// The WTHelperProvDataFromStateData function returns a pointer to a
        /// CRYPT_PROVIDER_DATA structure that contains all the real data.
        /// </returns>
        nint WTHelperProvDataFromStateDataWrapper(nint hStateData);

        /// <summary>
        /// Invokes WTHelperGetProvSignerFromChain under wintrust.dll .
        /// </summary>
        /// <param name="pProvData">
        /// A pointer to the data structure that contains all the provider data
        /// from a trust operation.
        /// </param>
        /// <param name="idxSigner">Index of the signer to retrieve.</param>
        /// <param name="fCounterSigner">
        /// This parameter indicates whether the requested signer is
        /// a signer of the main subject (<see langword="false" />) or
        /// a countersigner, such as a timestamp signer (<see langword="true" />).
        /// </param>
        /// <param name="idxCounterSigner">
        /// The index of the current signer's countersigner to retrieve.
        /// </param>
        /// <returns>
        /// If the function succeeds, the return value is a pointer to
        /// a CRYPT_PROVIDER_SGNR structure describing the signer.
        /// </returns>
        nint WTHelperGetProvSignerFromChainWrapper(
            nint pProvData,
            int idxSigner,
            bool fCounterSigner,
            int idxCounterSigner);

        /// <summary>
        /// Invokes WTHelperGetProvCertFromChain under wintrust.dll .
        /// </summary>
        /// <param name="pSgnr">
        /// A pointer to a CRYPT_PROVIDER_SGNR structure that contains
        /// information about the signer.
        /// </param>
        /// <param name="idxCert">Index of the certificate to retrieve.</param>
        /// <returns>
        /// If the function succeeds, the return value is a pointer to
        /// a CRYPT_PROVIDER_CERT structure that describes the certificate.
        /// If the function fails, the return value is NULL.
        /// </returns>
        nint WTHelperGetProvCertFromChainWrapper(nint pSgnr, int idxCert);

        /// <summary>
        /// Invokes the FindFirstFileNameW from kernel32.lib .
        /// </summary>
        /// <param name="lpFileName">
        /// File name for which you want to enumerate additional names.
        /// </param>
        /// <param name="dwFlags">
        /// Reserved. This parameter must be zero.
        /// </param>
        /// <param name="stringLength">
        /// Receives the number of characters copied to the buffer
        /// pointed to by <paramref name="fileName"/> .
        /// </param>
        /// <param name="fileName">
        /// Pointer to a buffer that receives the full path of a
        /// hard-linked file .
        /// </param>
        /// <returns>Pointer to the search handle.</returns>
        nint FindFirstFileNameWWrapper(
            string lpFileName,
            uint dwFlags,
            ref uint stringLength,
            StringBuilder fileName);

        /// <summary>
        /// Invokes the FindNextFileNameW from kernel32.lib .
        /// </summary>
        /// <param name="hFindStream">
        /// Search handle returned by a previous call to the
        /// FindFirstFileNameW function.
        /// </param>
        /// <param name="stringLength">
        /// Receives the number of characters copied to the buffer pointed
        /// to by <paramref name="fileName"/> .
        /// </param>
        /// <param name="fileName">Receives the hard link name.</param>
        /// <returns>
        /// <see langword="true"/> if function succeeds;
        /// otherwise, <see langword="false"/> .
        /// </returns>
        bool FindNextFileNameWWrapper(
            nint hFindStream,
            ref uint stringLength,
            StringBuilder fileName);

        /// <summary>
        /// Invokes the FindCloseW function from kernel32.lib .
        /// </summary>
        /// <param name="fFindHandle">The search handle.</param>
        /// <returns>
        /// <see langword="true"/> if function succeeds;
        /// otherwise, <see langword="false"/> .
        /// </returns>
        bool FindCloseWrapper(nint fFindHandle);

        /// <summary>
        /// Invokes the GetVolumePathNameW function from kernel32.lib .
        /// </summary>
        /// <param name="lpszFileName">
        /// File path string.
        /// </param>
        /// <param name="lpszVolumePathName">
        /// The returned root path of the specified path file.
        /// </param>
        /// <param name="cchBufferLength">
        /// The length of the buffer to receive the path .
        /// </param>
        /// <returns>
        /// <see langword="true"/> if function succeeds;
        /// otherwise, <see langword="false"/> .
        /// </returns>
        bool GetVolumePathNameWrapper(
            string lpszFileName,
            [Out] StringBuilder lpszVolumePathName,
            uint cchBufferLength);

        /// <summary>
        /// Invokes the OpenProcess method under kernel32.dll .
        /// </summary>
        /// <param name="dwDesiredAccess">
        /// The access to the process object. If the caller has enabled
        /// the SeDebugPrivilege privilege, the requested access is granted
        /// regardless of the contents of the security-descriptor .
        /// </param>
        /// <param name="bInheritHandle">
        /// If this value is TRUE, processes created by this process will inherit
        /// the handle. Otherwise, the processes do not inherit this handle.
        /// </param>
        /// <param name="dwProcessId">
        /// The identifier of the local process to be opened.
        /// </param>
        /// <returns>
        /// If the function succeeds, the return value is an open handle
        /// to the specified process.
        /// If the function fails, the return value is NULL.
        /// </returns>
        nint OpenProcessWrapper(int dwDesiredAccess, bool bInheritHandle, int dwProcessId);

        /// <summary>
        /// Invokes DuplicateTokenEx method under advapi32.dll .
        /// </summary>
        /// <param name="ExistingTokenHandle">
        /// An access token opened with TOKEN_DUPLICATE access.
        /// </param>
        /// <param name="dwDesiredAccess">
        /// Specifies the requested access rights for the new token.
        /// To request the same access rights as existing token, specify zero.
        /// To request all access rights that are valid for the caller,
        /// specify MAXIMUM_ALLOWED.
        /// </param>
        /// <param name="lpThreadAttributes">
        /// A pointer to a SECURITY_ATTRIBUTES structure that specifies a security
        /// descriptor for the new token and determines whether child processes
        /// can inherit the token.
        /// </param>
        /// <param name="TokenType">
        /// Specifies a value from the TOKEN_TYPE enumeration.
        /// </param>
        /// <param name="ImpersonationLevel">
        /// Specifies a value from the SECURITY_IMPERSONATION_LEVEL enumeration.
        /// </param>
        /// <param name="DuplicateTokenHandle">
        /// A pointer to a HANDLE variable that receives the new token.
        /// </param>
        /// <returns>
        /// <see langword="true"/> if the function succeeds;
        /// otherwise, <see langword="false"/>.
        /// </returns>
        bool DuplicateTokenExWrapper(
            nint ExistingTokenHandle,
            uint dwDesiredAccess,
            ref SECURITY_ATTRIBUTES lpThreadAttributes,
            int TokenType,
            int ImpersonationLevel,
            out nint DuplicateTokenHandle);
    }

    /// <summary>
    /// Security attributes such as access rights.
    /// </summary>
    public struct SECURITY_ATTRIBUTES
    {
        /// <summary>
        /// The size, in bytes, of this structure.
        /// </summary>
        public int Length;

        /// <summary>
        /// The descriptor for the object.
        /// </summary>
        public nint lpSecurityDescriptor;

        /// <summary>
        /// If TRUE, the returned handle is inherited by new processes
        /// that the caller creates.
        /// </summary>
        public bool bInheritHandle;
    }

    /// <summary>
    /// An enumerated type that supplies values that describe the security impersonation
    /// level to use when opening a handle to another process's token with
    /// TOKEN_IMPERSONATE access.
    /// </summary>
    public enum SECURITY_IMPERSONATION_LEVEL
    {
        /// <summary>
        /// Anonymous.
        /// </summary>
        SecurityAnonymous = 0,

        /// <summary>
        /// Identification.
        /// </summary>
        SecurityIdentification = 1,

        /// <summary>
        /// Impersonation.
        /// </summary>
        SecurityImpersonation = 2,

        /// <summary>
        /// Delegation.
        /// </summary>
        SecurityDelegation = 3,
    }

    /// <summary>
    /// Platform helper to check if the process is elevated.
    /// </summary>
    internal interface IPlatformHelper
    {
        /// <summary>
        /// Determines if the process is elevated.
        /// </summary>
        /// <returns>
        /// <see langword="true" /> if the process is elevated;
        /// otherwise, <see langword="false" />.
        /// </returns>
        bool IsElevated();
    }

    /// <summary>
    /// Specifies file's contents encryption or signing key scope.
    /// </summary>
    public enum KeyScope
    {
        /// <summary>
        /// Generated encryption key is device bound.
        /// </summary>
        Device,

        /// <summary>
        /// Generated encryption key is user bound.
        /// </summary>
        User,

        /// <summary>
        /// Generated encryption key is device and user bound.
        /// </summary>
        DeviceUser,

        /// <summary>
        /// Generated encryption key is group bound.
        /// </summary>
        Group,

        /// <summary>
        /// Generated encryption key is resource bound.
        /// </summary>
        PerResource,

        /// <summary>
        /// Generated encryption key is application defined.
        /// </summary>
        Custom,
    }

    /// <summary>
    /// An enumerated type that supplies error codes to determine the
    /// nature of the error.
    /// </summary>
    public enum PathCheckErrorCodes
    {
        /// <summary>
        /// The path containing the file or folder exists and is valid.
        /// </summary>
        SUCCESS = 0,

        /// <summary>
        /// The path contains invalid characters.
        /// </summary>
        ERROR_PATH_CONTAINS_INVALID_CHARACTER = 1,

        /// <summary>
        /// The path is relative.
        /// </summary>
        ERROR_PATH_IS_RELATIVE = 2,

        /// <summary>
        /// The file does not exist.
        /// </summary>
        ERROR_FILE_DOES_NOT_EXIST = 3,

        /// <summary>
        /// The directory does not exist.
        /// </summary>
        ERROR_DIRECTORY_DOES_NOT_EXIST = 4,

        /// <summary>
        /// The path is not rooted.
        /// </summary>
        ERROR_PATH_IS_NOT_ROOTED = 5,
    }

    /// <summary>
    /// An enumerated type that supplies values that describe the return
    /// values of File Redirection methods.
    /// </summary>
    public enum PathRedirectionReturn
    {
        /// <summary>
        /// Path validated does not contain symbolic links or hard links.
        /// </summary>
        PathIsNormal = 0,

        /// <summary>
        /// Path contains symbolic link.
        /// </summary>
        SymbolicLinkDetected = 1,

        /// <summary>
        /// Path contains hard link.
        /// </summary>
        HardLinkDetected = 2,

        /// <summary>
        /// Path contains junction mount point.
        /// </summary>
        JunctionMountpointDetected = 3,

        /// <summary>
        /// Path is not found.
        /// </summary>
        PathDoesNotExist = 4,
    }

    /// <summary>
    /// Flags to define access level of a process.
    /// </summary>
    [Flags]
    public enum ProcessAccessFlags : uint
    {
        /// <summary>
        /// Information query access. This enables the use of the process handle
        /// with functions such as GetExitCodeProcess and GetProcessTimes .
        /// </summary>
        QueryInformation = 0x00000400,
    }

    /// <summary>
    /// A structure to represent the reparse point buffer.
    /// This captures information regarding symbolic link junction or
    /// mount points in NTFS.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct ReparseDataBuffer
    {
        /// <summary>
        /// Tag of an extension.
        /// </summary>
        public uint ReparseTag;

        /// <summary>
        /// Length (in bytes) of ReparseData.
        /// </summary>
        internal ushort ReparseDataLength;

        /// <summary>
        /// Reserved.
        /// </summary>
        internal ushort Reserved;

        /// <summary>
        /// Byte offset, in bytes, of the substitute name string in the PathBuffer array.
        /// </summary>
        public ushort SubstituteNameOffset;

        /// <summary>
        /// Length, in bytes, of the substitute name string.
        /// If this string is NULL-terminated, SubstituteNameLength doesn't include the NULL.
        /// </summary>
        public ushort SubstituteNameLength;

        /// <summary>
        /// Byte offset, in bytes, of the print name string in the PathBuffer array.
        /// </summary>
        internal ushort PrintNameOffset;

        /// <summary>
        /// Length, in bytes, of the print name string.
        /// If this string is NULL-terminated, PrintNameLength doesn't include the NULL.
        /// </summary>
        internal ushort PrintNameLength;

        /// <summary>
        /// Reserved.
        /// </summary>
        internal uint Flags;

        /// <summary>
        /// A buffer containing the unicode-encoded path string.
        /// The path string contains the substitute name string and print name string.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16368)]
        public byte[] PathBuffer;

        /// <summary>
        /// Buffer containing the unicode-encoded path string.
        /// The path string contains the substitute name string and print name string.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2048)]
        internal byte[] DataBuffer;
    }

    /// <summary>
    /// An enumerated type that supplies values that describe the format
    /// of the data interpreted from a secure file.
    /// </summary>
    public enum SecureFileDataFormat
    {
        /// <summary>
        /// Unset.
        /// </summary>
        Unknown,

        /// <summary>
        /// JSON encoded.
        /// </summary>
        Json,

        /// <summary>
        /// XML encoded.
        /// </summary>
        Xml,

        /// <summary>
        /// Binary encoded.
        /// </summary>
        Binary,

        /// <summary>
        /// Plain text string.
        /// </summary>
        PlainText,

        /// <summary>
        /// Trusted manifest JSON encoded.
        /// </summary>
        DTMJson,
    }

    /// <summary>
    /// Versions of secure file format.
    /// </summary>
    public enum SecureFileVersion
    {
        /// <summary>
        /// Unset.
        /// </summary>
        Unassigned,

        /// <summary>
        /// Version 1.
        /// </summary>
        V1,
    }

    /// <summary>
    /// An enumerated type that supplies values that describe information
    /// that the native token is requesting.
    /// </summary>
    public enum TOKEN_INFORMATION_CLASS
    {
        /// <summary>
        /// TokenUser.
        /// </summary>
        TokenUser = 1,

        /// <summary>
        /// TokenGroups.
        /// </summary>
        TokenGroups,

        /// <summary>
        /// TokenPrivileges.
        /// </summary>
        TokenPrivileges,

        /// <summary>
        /// TokenOwner.
        /// </summary>
        TokenOwner,

        /// <summary>
        /// TokenPrimaryGroup.
        /// </summary>
        TokenPrimaryGroup,

        /// <summary>
        /// TokenDefaultDacl.
        /// </summary>
        TokenDefaultDacl,

        /// <summary>
        /// TokenSource.
        /// </summary>
        TokenSource,

        /// <summary>
        /// TokenType.
        /// </summary>
        TokenType,

        /// <summary>
        /// TokenImpersonationLevel.
        /// </summary>
        TokenImpersonationLevel,

        /// <summary>
        /// TokenStatistics.
        /// </summary>
        TokenStatistics,

        /// <summary>
        /// TokenRestrictedSids.
        /// </summary>
        TokenRestrictedSids,

        /// <summary>
        /// TokenSessionId.
        /// </summary>
        TokenSessionId,

        /// <summary>
        /// TokenGroupsAndPrivileges.
        /// </summary>
        TokenGroupsAndPrivileges,

        /// <summary>
        /// TokenSessionReference.
        /// </summary>
        TokenSessionReference,

        /// <summary>
        /// TokenSandBoxInert.
        /// </summary>
        TokenSandBoxInert,

        /// <summary>
        /// TokenAuditPolicy.
        /// </summary>
        TokenAuditPolicy,

        /// <summary>
        /// TokenOrigin.
        /// </summary>
        TokenOrigin,

        /// <summary>
        /// TokenElevationType.
        /// </summary>
        TokenElevationType,

        /// <summary>
        /// TokenLinkedToken.
        /// </summary>
        TokenLinkedToken,

        /// <summary>
        /// TokenElevation.
        /// </summary>
        TokenElevation,

        /// <summary>
        /// TokenHasRestrictions.
        /// </summary>
        TokenHasRestrictions,

        /// <summary>
        /// TokenAccessInformation.
        /// </summary>
        TokenAccessInformation,

        /// <summary>
        /// TokenVirtualizationAllowed.
        /// </summary>
        TokenVirtualizationAllowed,

        /// <summary>
        /// TokenVirtualizationEnabled.
        /// </summary>
        TokenVirtualizationEnabled,

        /// <summary>
        /// TokenIntegrityLevel.
        /// </summary>
        TokenIntegrityLevel,

        /// <summary>
        /// TokenUIAccess.
        /// </summary>
        TokenUIAccess,

        /// <summary>
        /// TokenMandatoryPolicy.
        /// </summary>
        TokenMandatoryPolicy,

        /// <summary>
        /// TokenLogonSid.
        /// </summary>
        TokenLogonSid,

        /// <summary>
        /// TokenIsAppContainer.
        /// </summary>
        TokenIsAppContainer,

        /// <summary>
        /// TokenCapabilities.
        /// </summary>
        TokenCapabilities,

        /// <summary>
        /// TokenAppContainerSid.
        /// </summary>
        TokenAppContainerSid,

        /// <summary>
        /// TokenAppContainerNumber.
        /// </summary>
        TokenAppContainerNumber,

        /// <summary>
        /// TokenUserClaimAttributes.
        /// </summary>
        TokenUserClaimAttributes,

        /// <summary>
        /// TokenDeviceClaimAttributes.
        /// </summary>
        TokenDeviceClaimAttributes,

        /// <summary>
        /// TokenRestrictedUserClaimAttributes.
        /// </summary>
        TokenRestrictedUserClaimAttributes,

        /// <summary>
        /// TokenRestrictedDeviceClaimAttributes.
        /// </summary>
        TokenRestrictedDeviceClaimAttributes,

        /// <summary>
        /// TokenDeviceGroups.
        /// </summary>
        TokenDeviceGroups,

        /// <summary>
        /// TokenRestrictedDeviceGroups.
        /// </summary>
        TokenRestrictedDeviceGroups,

        /// <summary>
        /// TokenSecurityAttributes.
        /// </summary>
        TokenSecurityAttributes,

        /// <summary>
        /// TokenIsRestricted.
        /// </summary>
        TokenIsRestricted,

        /// <summary>
        /// TokenProcessTrustLevel.
        /// </summary>
        TokenProcessTrustLevel,

        /// <summary>
        /// TokenPrivateNameSpace.
        /// </summary>
        TokenPrivateNameSpace,

        /// <summary>
        /// TokenSingletonAttributes.
        /// </summary>
        TokenSingletonAttributes,

        /// <summary>
        /// TokenBnoIsolation.
        /// </summary>
        TokenBnoIsolation,

        /// <summary>
        /// TokenChildProcessFlags.
        /// </summary>
        TokenChildProcessFlags,

        /// <summary>
        /// TokenIsLessPrivilegedAppContainer.
        /// </summary>
        TokenIsLessPrivilegedAppContainer,

        /// <summary>
        /// MaxTokenInfoClass.
        /// </summary>
        MaxTokenInfoClass,
    }

    /// <summary>
    /// An enumerated type that supplies values that describe the two types
    /// of access tokens.
    /// </summary>
    public enum TOKEN_TYPE
    {
        /// <summary>
        /// Primary access token.
        /// </summary>
        TokenPrimary = 1,

        /// <summary>
        /// Impersonation access token.
        /// </summary>
        TokenImpersonation,
    }

    /// <summary>
    /// An enumerated type containing valid values that can be specified to
    /// get either credential or the access rights access flags from the token.
    /// </summary>
    [Flags]
    public enum TokenAccessLevels
    {
        /// <summary>
        /// Duplicate.
        /// </summary>
        Duplicate = 0x00000002,

        /// <summary>
        /// MaximumAllowed.
        /// </summary>
        MaximumAllowed = 0x02000000,
    }

    /// <summary>
    /// An interface for opening and closing a secure file.
    /// </summary>
    public interface ISecureFile
    {
        /// <summary>
        /// Checks if the requested secure file exists.
        /// </summary>
        /// <param name="metadata">Metadata of the file to be opened.</param>
        /// <returns>
        /// <see langword="true"/> if secure file exists
        /// and can be opened; otherwise, <see langword="false"/>.
        /// </returns>
        bool Exists(SecureFileMetadata metadata);

        /// <summary>
        /// Closes the handle to the file stream.
        /// </summary>
        /// <remarks>
        /// This will close the handle to the file or device
        /// opened by a MS API call to CreateFile method.
        /// </remarks>
        void Close();
    }

    /// <summary>
    /// An interface for reading from a secure file.
    /// </summary>
    public interface ISecureFileReader : ISecureFile
    {
        /// <summary>
        /// Gets the reader to read from the file stream.
        /// </summary>
        /// <param name="metadata">The secure file's metadata.</param>
        /// <returns>Reader to read.</returns>
        StreamReader GetFileReader(SecureFileMetadata metadata);
    }

    /// <summary>
    /// An interface for writing to a secure file.
    /// </summary>
    public interface ISecureFileWriter : ISecureFile
    {
        /// <summary>
        /// Creates a file.
        /// </summary>
        /// <param name="metadata">The file's metadata.</param>
        /// <param name="security">Optional additional security descriptor.</param>
        /// <returns>File stream.</returns>
        StreamWriter Create(SecureFileMetadata metadata, NativeObjectSecurity security = null);

        /// <summary>
        /// Opens a file.
        /// </summary>
        /// <param name="metadata">The file's metadata.</param>
        /// <param name="append">Whether to append when writing.</param>
        /// <returns>File stream.</returns>
        StreamWriter Open(SecureFileMetadata metadata, bool append = true);

        /// <summary>
        /// Flushes the output buffer after writing to a file.
        /// </summary>
        void Flush();
    }

    /// <summary>
    /// Wrapper around X509Certificate list.
    /// </summary>
    internal interface IX509Store : IDisposable
    {
        /// <summary>
        /// Gets the certificates.
        /// </summary>
        X509Certificate2Collection Certificates
        {
            // This is read-only on the interface. Changes to the store go through Add, AddRange,
            // Remove and RemoveRange.
            get;
        }

        /// <summary>
        /// Opens a certificate store if it exists, using a specified flag.
        /// </summary>
        /// <param name="flags">
        /// A bitwise union of one or more
        /// <see cref="T:System.Security.Cryptography.X509Certificates.OpenFlags" />
        /// values.
        /// </param>
        void Open(OpenFlags flags);

        /// <summary>
        /// Adds a certificate to a store.
        /// </summary>
        /// <param name="certificate">The certificate.</param>
        void Add(X509Certificate2 certificate);

        /// <summary>
        /// Adds a range of certificates to an X.509 store.
        /// </summary>
        /// <param name="certificates">The certificates.</param>
        void AddRange(X509Certificate2Collection certificates);

        /// <summary>
        /// Removes a certificate from a store.
        /// </summary>
        /// <param name="certificate">
        /// The certificate to be removed from the store.
        /// </param>
        void Remove(X509Certificate2 certificate);

        /// <summary>
        /// Removes a range of certificates from an X.509 store.
        /// </summary>
        /// <param name="certificates">
        /// An X509Certificate2Collection of certificates to remove from the store.
        /// </param>
        void RemoveRange(X509Certificate2Collection certificates);

        /// <summary>
        /// Closes an X.509 store and the certificates it contains, if the store
        /// was opened with the default X509KeyStorageFlags.MachineKeySet flag,
        /// or the X509KeyStorageFlags.UserKeySet flag.
        /// </summary>
        void Close();

        /// <summary>
        /// Deletes stores, removing the entire certificate list where supported.
        /// Returns whether the deletion was successful.
        /// </summary>
        /// <returns>true if it was successfully deleted, false otherwise</returns>
        bool Delete();
    }

    /// <summary>
    /// Factory to create an X509Store.
    /// </summary>
    internal interface IX509StoreFactory
    {
        /// <summary>
        /// Creates an X509Store.
        /// </summary>
        /// <param name="storeName">
        /// The stores name that can be opened.
        /// </param>
        /// <param name="storeLocation">
        /// The location associated with the store.
        /// </param>
        /// <returns>The created X509Store.</returns>
        IX509Store Create(string storeName, StoreLocation storeLocation);
    }
}
