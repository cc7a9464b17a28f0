// Stands in for the Windows kernel32 file calls behind Torritix.Client.Framework.Security.INativeInterop
// (CreateFileW, DeviceIoControl with FSCTL_GET_REPARSE_POINT, GetFileInformationByHandle, the hard
// link name search) on Linux, so PathHelper.CheckPathRedirection looks at this machine's real file
// system: a symbolic link reports the symlink reparse tag, a file's link count comes from statx.
// Link names are not listed. The token, WinTrust and crypt32 calls are Windows-only and throw.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Microsoft.Win32.SafeHandles;
using Torritix.Client.Framework.Security;

namespace Stubs.Kernel32
{
    public sealed class UnixFileNativeInterop : INativeInterop
    {
        private const uint FsctlGetReparsePoint = 0x000900a8;
        private static readonly IntPtr InvalidHandle = new IntPtr(-1);

        // A handle here names the path it was opened on; it holds no descriptor.
        private readonly ConcurrentDictionary<IntPtr, string> _paths = new ConcurrentDictionary<IntPtr, string>();
        private int _lastHandle;

        public SafeFileHandle CreateFileWrapper(string lpFileName, uint dwDesiredAccess, FileShare dwShareMode, IntPtr lpSecurityAttributes,
            FileMode dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile)
        {
            // Like FILE_FLAG_OPEN_REPARSE_POINT, the link itself is opened, even one whose target is gone.
            var info = new FileInfo(lpFileName);
            if (!info.Exists && !Directory.Exists(lpFileName) && info.LinkTarget == null)
            {
                return new SafeFileHandle(InvalidHandle, false);
            }
            var handle = new IntPtr(Interlocked.Increment(ref _lastHandle));
            _paths[handle] = lpFileName;
            return new SafeFileHandle(handle, false);
        }

        public bool DeviceIoControlWrapper(SafeFileHandle hDevice, uint dwIoControlCode, IntPtr lpInBuffer, uint nInBufferSize,
            IntPtr lpOutBuffer, uint nOutBufferSize, out uint lpBytesReturned, IntPtr lpOverlapped)
        {
            lpBytesReturned = 0;
            if (dwIoControlCode != FsctlGetReparsePoint)
            {
                throw new NotSupportedException($"IOCTL 0x{dwIoControlCode:x}");
            }
            // Fails as for ERROR_NOT_A_REPARSE_POINT unless the path is a symbolic link.
            if (new FileInfo(PathOf(hDevice)).LinkTarget == null)
            {
                return false;
            }
            Marshal.WriteInt32(lpOutBuffer, unchecked((int)PathHelper.IoReparseTagSymlink));
            lpBytesReturned = sizeof(uint);
            return true;
        }

        public bool GetFileInformationByHandleWrapper(SafeFileHandle handle, out ByHandleFileInformation lpFileInformation)
        {
            lpFileInformation = default;
            string path = PathOf(handle);
            // As on NTFS, a directory has no hard links (Linux counts its entries as links).
            if (Directory.Exists(path))
            {
                lpFileInformation.NumberOfLinks = 1;
                return true;
            }
            var statx = new byte[256];
            if (Statx(AtFdCwd, path, AtSymlinkNoFollow, StatxNlink, statx) != 0)
            {
                return false;
            }
            lpFileInformation.NumberOfLinks = BitConverter.ToUInt32(statx, 16);
            return true;
        }

        public bool GetVolumePathNameWrapper(string lpszFileName, StringBuilder lpszVolumePathName, uint cchBufferLength)
        {
            lpszVolumePathName.Append(Path.GetPathRoot(Path.GetFullPath(lpszFileName)));
            return true;
        }

        public nint FindFirstFileNameWWrapper(string lpFileName, uint dwFlags, ref uint stringLength, StringBuilder fileName) => InvalidHandle;

        public bool FindNextFileNameWWrapper(nint hFindStream, ref uint stringLength, StringBuilder fileName) => false;

        public bool FindCloseWrapper(nint fFindHandle) => true;

        public bool CloseHandleWrapper(nint hHandle) => _paths.TryRemove(hHandle, out _);

        public bool CertUnregisterSystemStoreWrapper(string systemStore, uint flags) => throw WindowsOnly();
        public bool GetTokenInformationWrapper(nint tokenHandle, TOKEN_INFORMATION_CLASS tokenInformationClass, nint tokenInformation,
            uint tokenInformationLength, out uint returnLength) => throw WindowsOnly();
        public nint GetSidSubAuthorityWrapper(nint sid, uint subAuthorityIndex) => throw WindowsOnly();
        public nint GetSidSubAuthorityCountWrapper(nint sid) => throw WindowsOnly();
        public bool OpenProcessTokenWrapper(nint processHandle, uint desiredAccess, out nint tokenHandle) => throw WindowsOnly();
        public bool TranslateNameWrapper(string accountName, int nameFormat, int desiredFormat, StringBuilder translatedName,
            ref int userNameSize) => throw WindowsOnly();
        public int WinVerifyTrustWrapper(nint hWnd, nint pgActionID, nint pWVTData) => throw WindowsOnly();
        public nint WTHelperProvDataFromStateDataWrapper(nint hStateData) => throw WindowsOnly();
        public nint WTHelperGetProvSignerFromChainWrapper(nint pProvData, int idxSigner, bool fCounterSigner, int idxCounterSigner)
            => throw WindowsOnly();
        public nint WTHelperGetProvCertFromChainWrapper(nint pSgnr, int idxCert) => throw WindowsOnly();
        public nint OpenProcessWrapper(int dwDesiredAccess, bool bInheritHandle, int dwProcessId) => throw WindowsOnly();
        public bool DuplicateTokenExWrapper(nint ExistingTokenHandle, uint dwDesiredAccess, ref SECURITY_ATTRIBUTES lpThreadAttributes,
            int TokenType, int ImpersonationLevel, out nint DuplicateTokenHandle) => throw WindowsOnly();

        private string PathOf(SafeFileHandle handle) => _paths[handle.DangerousGetHandle()];

        private static PlatformNotSupportedException WindowsOnly() => new PlatformNotSupportedException("Windows-only call");

        private const int AtFdCwd = -100;
        private const int AtSymlinkNoFollow = 0x100;
        private const uint StatxNlink = 0x4;

        // struct statx has one layout on every Linux architecture; stx_nlink is the u32 at offset 16.
        [DllImport("libc", EntryPoint = "statx", SetLastError = true)]
        private static extern int Statx(int dirfd, string pathname, int flags, uint mask, byte[] statxbuf);
    }
}
