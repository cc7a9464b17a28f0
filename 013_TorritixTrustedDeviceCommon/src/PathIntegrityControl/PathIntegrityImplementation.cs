using System;
using System.Collections.Generic;
using System.IO;
using System.Security.AccessControl;
using Torritix.Client.Framework.Security;
using Torritix.Client.Framework.Security.Interfaces;
using Torritix.TrustedDevice.Common.Interfaces;

namespace Torritix.TrustedDevice.Common.PathIntegrityControl
{
    /// <summary>
    /// Keeps the Torritix folder's paths free of redirection (symbolic links, junctions, hard
    /// links), through PathHelper.CheckPathRedirection, and gives what it creates the restricted
    /// ACLs of FileSystemAcls (on Windows; elsewhere there are no ACLs to set).
    /// </summary>
    public class PathIntegrityImplementation : IPathIntegrityImplementation
    {
        private readonly ILogHelper _log;
        private readonly INativeInterop _nativeInterop;

        public PathIntegrityImplementation(ILogHelper logHelper, INativeInterop nativeInterop = null)
        {
            _log = logHelper;
            _nativeInterop = nativeInterop;
        }

        // Members that nothing in this code calls are not supported.
        public List<string> TopLevelPathList => throw new NotSupportedException();

        public void BuildTopLevelPathList() => throw new NotSupportedException();

        public bool EnsureTorritixRootExists() => throw new NotSupportedException();

        public bool PathExists(string path) => throw new NotSupportedException();

        public DirectorySecurity GetDirectorySecurity(string path) => throw new NotSupportedException();

        public FileSecurity GetFileSecurity(string path) => throw new NotSupportedException();

        public DirectoryInfo CreateDirectoryWithDesiredAcls(string path)
        {
            var directory = Directory.CreateDirectory(path);
            if (OperatingSystem.IsWindows())
            {
                new FileSystemAcls().SetRestrictedAclsForDirectory(path);
            }
            return directory;
        }

        public FileStream CreateFileWithDesiredAcls(string path)
        {
            var stream = new FileStream(path, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.Read);
            if (OperatingSystem.IsWindows())
            {
                new FileSystemAcls().SetRestrictedAclsForFile(path);
            }
            return stream;
        }

        /// <summary>
        /// Null when the path is redirected; an existing file is truncated.
        /// </summary>
        public Stream OpenFileForWriteWithDesiredAcls(string path)
        {
            if (!ValidatePathBeforeWrite(path))
            {
                return null;
            }
            return File.Exists(path) ? new FileStream(path, FileMode.Truncate, FileAccess.Write, FileShare.Read) : CreateFileWithDesiredAcls(path);
        }

        /// <summary>
        /// True when neither the path nor a folder above it is redirected. A redirected path is
        /// refused; unless noSymlinkCorrection is set, a symbolic link at the path itself is also
        /// removed, so that the path can be made anew.
        /// </summary>
        public bool ValidateCorrectPathIntegrity(string filePath, bool noSymlinkCorrection = false, bool isDirectory = false)
        {
            var redirection = CheckRedirection(filePath);
            if (redirection == PathRedirectionReturn.PathIsNormal)
            {
                return true;
            }
            _log?.LogWarning($"Path integrity: {redirection} at {filePath}");
            FileSystemInfo info = isDirectory ? new DirectoryInfo(filePath) : new FileInfo(filePath);
            if (!noSymlinkCorrection && info.LinkTarget != null)
            {
                info.Delete();
                _log?.LogWarning($"Path integrity: removed the symbolic link {filePath}");
            }
            return false;
        }

        public bool ValidateCorrectInstallerPathIntegrity(string filePath) => throw new NotSupportedException();

        /// <summary>
        /// Not supported: which entries belong in the Torritix folder is the product's list, which
        /// this code does not hold.
        /// </summary>
        public void CheckUnexpectedPath(List<string> pathList)
        {
            throw new NotSupportedException("The list of expected Torritix paths is not part of this library.");
        }

        public void InsurePathObjectExists(string pathOfObject, bool isDirectory)
        {
            if (isDirectory)
            {
                if (!Directory.Exists(pathOfObject))
                {
                    CreateDirectoryWithDesiredAcls(pathOfObject);
                }
                return;
            }
            if (!File.Exists(pathOfObject))
            {
                string directory = GetPathDirectoryName(pathOfObject);
                if (!Directory.Exists(directory))
                {
                    CreateDirectoryWithDesiredAcls(directory);
                }
                CreateFileWithDesiredAcls(pathOfObject).Dispose();
            }
        }

        public string GetDirectoryName(string path) => throw new NotSupportedException();

        public string GetPathDirectoryName(string path)
        {
            string directory = Path.GetDirectoryName(path);
            return string.IsNullOrEmpty(directory) ? throw new ArgumentException($"{path} names no file in a folder", nameof(path)) : directory;
        }

        public bool ReapplyAclsToExistingFile(string path)
        {
            if (!File.Exists(path))
            {
                return false;
            }
            return !OperatingSystem.IsWindows() || TrySetAcls(() => new FileSystemAcls().SetRestrictedAclsForFile(path), path);
        }

        /// <summary>
        /// True when neither the path (which need not exist) nor a folder above it is redirected.
        /// </summary>
        public bool ValidatePathBeforeWrite(string path)
        {
            return CheckRedirection(path) == PathRedirectionReturn.PathIsNormal;
        }

        public bool ReapplyAclsToExistingDirectory(string path) => throw new NotSupportedException();

        /// <summary>
        /// Not supported: the list of service folders is the product's, which this code does not hold.
        /// </summary>
        public void EnsureServiceDirectoriesExist()
        {
            throw new NotSupportedException("The list of Torritix service folders is not part of this library.");
        }

        private PathRedirectionReturn CheckRedirection(string path)
        {
            return PathHelper.CheckPathRedirection(path, _nativeInterop, RedirectionCheckOption.IgnorePathDoesNotExist);
        }

        private bool TrySetAcls(Action setAcls, string path)
        {
            try
            {
                setAcls();
                return true;
            }
            catch (AclSecurityException ex)
            {
                _log?.LogException($"Could not set the ACLs of {path}", ex);
                return false;
            }
        }
    }
}
