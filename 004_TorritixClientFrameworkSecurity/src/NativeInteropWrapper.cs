using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32.SafeHandles;

namespace Torritix.Client.Framework.Security;

/// <summary>
/// <see cref="INativeInterop"/> over the Windows API itself: each wrapper calls the function it
/// names and returns its result as is. Off Windows every call throws DllNotFoundException or
/// EntryPointNotFoundException.
/// </summary>
public class NativeInteropWrapper : INativeInterop
{
    public bool CertUnregisterSystemStoreWrapper(string systemStore, uint flags) => NativeMethods.CertUnregisterSystemStore(systemStore, flags);

    public bool CloseHandleWrapper(nint hHandle) => NativeMethods.CloseHandle(hHandle);

    public SafeFileHandle CreateFileWrapper(string lpFileName, uint dwDesiredAccess, FileShare dwShareMode, IntPtr lpSecurityAttributes,
        FileMode dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile)
        => NativeMethods.CreateFileW(lpFileName, dwDesiredAccess, dwShareMode, lpSecurityAttributes, dwCreationDisposition, dwFlagsAndAttributes, hTemplateFile);

    public bool DeviceIoControlWrapper(SafeFileHandle hDevice, uint dwIoControlCode, IntPtr lpInBuffer, uint nInBufferSize,
        IntPtr lpOutBuffer, uint nOutBufferSize, out uint lpBytesReturned, IntPtr lpOverlapped)
        => NativeMethods.DeviceIoControl(hDevice, dwIoControlCode, lpInBuffer, nInBufferSize, lpOutBuffer, nOutBufferSize, out lpBytesReturned, lpOverlapped);

    public bool GetFileInformationByHandleWrapper(SafeFileHandle handle, out ByHandleFileInformation lpFileInformation)
        => NativeMethods.GetFileInformationByHandle(handle, out lpFileInformation);

    public bool GetTokenInformationWrapper(nint tokenHandle, TOKEN_INFORMATION_CLASS tokenInformationClass, nint tokenInformation,
        uint tokenInformationLength, out uint returnLength)
        => NativeMethods.GetTokenInformation(tokenHandle, tokenInformationClass, tokenInformation, tokenInformationLength, out returnLength);

    public nint GetSidSubAuthorityWrapper(nint sid, uint subAuthorityIndex) => NativeMethods.GetSidSubAuthority(sid, subAuthorityIndex);

    public nint GetSidSubAuthorityCountWrapper(nint sid) => NativeMethods.GetSidSubAuthorityCount(sid);

    public bool OpenProcessTokenWrapper(nint processHandle, uint desiredAccess, out nint tokenHandle)
        => NativeMethods.OpenProcessToken(processHandle, desiredAccess, out tokenHandle);

    public bool TranslateNameWrapper(string accountName, int nameFormat, int desiredFormat, StringBuilder translatedName, ref int userNameSize)
        => NativeMethods.TranslateNameA(accountName, nameFormat, desiredFormat, translatedName, ref userNameSize);

    // The wintrust calls go through WinTrust's own imports, which take the action GUID by value
    // and the indexes as uint.
    public int WinVerifyTrustWrapper(nint hWnd, nint pgActionID, nint pWVTData)
        => WinTrust.NativeMethods.WinVerifyTrust(hWnd, Marshal.PtrToStructure<Guid>(pgActionID), pWVTData);

    public nint WTHelperProvDataFromStateDataWrapper(nint hStateData) => WinTrust.NativeMethods.WTHelperProvDataFromStateData(hStateData);

    public nint WTHelperGetProvSignerFromChainWrapper(nint pProvData, int idxSigner, bool fCounterSigner, int idxCounterSigner)
        => WinTrust.NativeMethods.WTHelperGetProvSignerFromChain(pProvData, (uint)idxSigner, fCounterSigner, (uint)idxCounterSigner);

    public nint WTHelperGetProvCertFromChainWrapper(nint pSgnr, int idxCert) => WinTrust.NativeMethods.WTHelperGetProvCertFromChain(pSgnr, (uint)idxCert);

    public nint FindFirstFileNameWWrapper(string lpFileName, uint dwFlags, ref uint stringLength, StringBuilder fileName)
        => NativeMethods.FindFirstFileNameW(lpFileName, dwFlags, ref stringLength, fileName);

    public bool FindNextFileNameWWrapper(nint hFindStream, ref uint stringLength, StringBuilder fileName)
        => NativeMethods.FindNextFileNameW(hFindStream, ref stringLength, fileName);

    public bool FindCloseWrapper(nint fFindHandle) => NativeMethods.FindClose(fFindHandle);

    public bool GetVolumePathNameWrapper(string lpszFileName, StringBuilder lpszVolumePathName, uint cchBufferLength)
        => NativeMethods.GetVolumePathNameW(lpszFileName, lpszVolumePathName, cchBufferLength);

    public nint OpenProcessWrapper(int dwDesiredAccess, bool bInheritHandle, int dwProcessId)
        => NativeMethods.OpenProcess(dwDesiredAccess, bInheritHandle, dwProcessId);

    /// <summary>
    /// Passes its arguments on in DuplicateTokenEx's own order (impersonation level, then token
    /// type), which is the order ProcessSecurityHelper gives them in; the interface's parameter
    /// names have the two the other way round.
    /// </summary>
    public bool DuplicateTokenExWrapper(nint ExistingTokenHandle, uint dwDesiredAccess, ref SECURITY_ATTRIBUTES lpThreadAttributes,
        int ImpersonationLevel, int TokenType, out nint DuplicateTokenHandle)
        => NativeMethods.DuplicateTokenEx(ExistingTokenHandle, dwDesiredAccess, ref lpThreadAttributes, ImpersonationLevel, TokenType, out DuplicateTokenHandle);

    private static class NativeMethods
    {
        [DllImport("crypt32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern bool CertUnregisterSystemStore(string pvSystemStore, uint dwFlags);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool CloseHandle(IntPtr hObject);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern SafeFileHandle CreateFileW(string lpFileName, uint dwDesiredAccess, FileShare dwShareMode,
            IntPtr lpSecurityAttributes, FileMode dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool DeviceIoControl(SafeFileHandle hDevice, uint dwIoControlCode, IntPtr lpInBuffer, uint nInBufferSize,
            IntPtr lpOutBuffer, uint nOutBufferSize, out uint lpBytesReturned, IntPtr lpOverlapped);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool GetFileInformationByHandle(SafeFileHandle hFile, out ByHandleFileInformation lpFileInformation);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern IntPtr FindFirstFileNameW(string lpFileName, uint dwFlags, ref uint StringLength, StringBuilder LinkName);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern bool FindNextFileNameW(IntPtr hFindStream, ref uint StringLength, StringBuilder LinkName);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool FindClose(IntPtr hFindFile);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern bool GetVolumePathNameW(string lpszFileName, StringBuilder lpszVolumePathName, uint cchBufferLength);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern IntPtr OpenProcess(int dwDesiredAccess, bool bInheritHandle, int dwProcessId);

        [DllImport("advapi32.dll", SetLastError = true)]
        internal static extern bool GetTokenInformation(IntPtr TokenHandle, TOKEN_INFORMATION_CLASS TokenInformationClass,
            IntPtr TokenInformation, uint TokenInformationLength, out uint ReturnLength);

        [DllImport("advapi32.dll", SetLastError = true)]
        internal static extern IntPtr GetSidSubAuthority(IntPtr pSid, uint nSubAuthority);

        [DllImport("advapi32.dll", SetLastError = true)]
        internal static extern IntPtr GetSidSubAuthorityCount(IntPtr pSid);

        [DllImport("advapi32.dll", SetLastError = true)]
        internal static extern bool OpenProcessToken(IntPtr ProcessHandle, uint DesiredAccess, out IntPtr TokenHandle);

        [DllImport("advapi32.dll", SetLastError = true)]
        internal static extern bool DuplicateTokenEx(IntPtr hExistingToken, uint dwDesiredAccess, ref SECURITY_ATTRIBUTES lpTokenAttributes,
            int ImpersonationLevel, int TokenType, out IntPtr phNewToken);

        [DllImport("secur32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool TranslateNameA(string lpAccountName, int AccountNameFormat, int DesiredNameFormat,
            StringBuilder lpTranslatedName, ref int nSize);
    }
}
