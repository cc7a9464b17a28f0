using System.Collections.Generic;
using System.IO;
using System.Security.AccessControl;
using Torritix.TrustedDevice.Common.Constants;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// Manage Path Integrity for Torritix folder
    /// </summary>
    public interface IPathIntegrityImplementation
    {
        /// <summary>
        /// This list updated on demand will always have everything in it
        /// top level 
        /// </summary>
        /// <remarks>
        /// This is created in IPathIntegrityImplementation.BuildTopLevelPathList.
        /// </remarks>
        List<string> TopLevelPathList { get; }

        /// <summary>
        /// Logic to build or rebuild list of TopLevelPathList
        /// </summary>
        void BuildTopLevelPathList();

        /// <summary>
        /// Ensure that the TorritixRoot folder is available.
        /// When a new profile is created TorritixRoot is not created
        /// by default we have to take on a role to make sure
        /// TorritixRoot exists
        /// </summary>
        /// <returns></returns>
        bool EnsureTorritixRootExists();

        /// <summary>
        /// If path exists
        /// </summary>
        /// <param name="path">given path</param>
        /// <returns>true if exists false otherwise</returns>
        bool PathExists(string path);

        /// <summary>
        /// get the directory security for given path
        /// </summary>
        /// <param name="path">directory exists</param>
        /// <exception cref="DirectoryNotFoundException">throws if directory does not exist.</exception>
        /// <returns>DirectorySecurity of the directory</returns>
        DirectorySecurity GetDirectorySecurity(string path);

        /// <summary>
        /// Create directory with openSourceDirectoryCreationAcls
        /// </summary>
        /// <param name="path">path to create</param>
        /// <returns>created directorythat has Acls set</returns>
        DirectoryInfo CreateDirectoryWithDesiredAcls(string path);

        /// <summary>
        /// get the file security for given path
        /// </summary>
        /// <param name="path">directory exists</param>
        /// <exception cref="FileNotFoundException">throws if file does not exist.</exception>
        /// <returns>FileSecurity of the file</returns>
        FileSecurity GetFileSecurity(string path);

        /// <summary>
        /// Create a file with openSourceFileCreationAcls
        /// Because its more complicated than directories,
        /// it is more difficult to
        /// build a new implementation. So lets use exisitng
        /// implemenation as its.
        /// The directory with having openSourceDirectoryCreationAcls
        /// then the file will also have that Permissions
        /// correctly but if the file is created underneath custom created
        /// directory (owned by Agent) then file will not be having proper Permissions
        /// so best to create directory first then create
        /// file.
        /// </summary>
        /// <param name="path">path to create.</param>
        FileStream CreateFileWithDesiredAcls(string path);

        /// <summary>
        /// Open file for writing with desired Acls
        /// if the file does not exist this will create.
        /// </summary>
        /// <param name="path">path for the file to be opened</param>
        /// <returns>Filestream</returns>
        Stream OpenFileForWriteWithDesiredAcls(string path);

        /// <summary>
        /// Calls ValidateCorrectPathIntegrity to validate whether given
        /// file has correct destails. Pass back true if OK false otherwise
        /// </summary>
        /// <param name="filePath">path to validate</param>
        /// <param name="noSymlinkCorrection">If true no change of symlink will be performed if bad symlink is encountered, default is false</param>
        /// <param name="isDirectory">True when the path names a directory rather than a file.</param>
        /// <returns></returns>
        bool ValidateCorrectPathIntegrity(string filePath, bool noSymlinkCorrection = false, bool isDirectory = false);

        /// <summary>
        /// This is the installer-path counterpart of ValidateCorrectPathIntegrity. It has no
        /// noSymlinkCorrection switch, so callers cannot ask it to leave a bad symlink untouched.
        /// The validator interface holds installer paths to a looser rule than the Torritix folder.
        /// There, only the creator owner, administrators and system entries form the minimal ACL,
        /// instead of the owner and group checks applied to the Torritix folder. Desired ACLs for
        /// installer paths come from GetInstallerPathDesiredAcls rather than GetPathDesiredAcls.
        /// </summary>
        bool ValidateCorrectInstallerPathIntegrity(string filePath);

        /// <summary>
        /// Scans through the given folder to report unwated files.
        /// </summary>
        /// <param name="pathList">list where unexpected path are added.</param>
        void CheckUnexpectedPath(List<string> pathList);

        /// <summary>
        /// Confirm the file or directory exists, if not creates it.
        /// </summary>
        /// <param name="pathOfObject">the path to confirm, if it is not there</param>
        /// <param name="isDirectory">flag to indicate whether directory or file.</param>
        void InsurePathObjectExists(string pathOfObject, bool isDirectory);

        /// <summary>
        /// convert full file path to directory name skips taking profile name in upgrade cases.
        /// </summary>
        /// <param name="path">file name with full file name.</param>
        /// <returns>Directory name of the FilePath</returns>
        string GetDirectoryName(string path);

        /// <summary>
        /// Gets directory path from a file path.
        /// </summary>
        /// <param name="path">path to get the directory name from</param>
        /// <returns>directory path</returns>
        /// <exception cref="DirectoryNameNotFine">If given path is not a file or invalid path.</exception>
        string GetPathDirectoryName(string path);

        /// <summary>
        /// Reapply the Acls necessary to the given file, assuming that we are the Owner.
        /// </summary>
        /// <param name="path">path to validate</param>
        /// <returns>true if successfully able to apply Acls or false otherwise</returns>
        bool ReapplyAclsToExistingFile(string path);

        /// <summary>
        /// Validate the given path becfore write
        /// it calls ValidateParents if path does not exisit
        /// else validate the path for access Control.
        /// </summary>
        /// <param name="path">path for a file, the file does not have to exist.
        /// path can also be folder as well.</param>
        /// <returns>true true if not able to write to the file, false otherwise</returns>
        bool ValidatePathBeforeWrite(string path);

        /// <summary>
        /// Reapply the Acls necessary to the given directory, assuming that we are the Owner.
        /// </summary>
        /// <param name="path">path to validate</param>
        /// <returns>true if successfully able to apply Acls or false otherwise</returns>
        bool ReapplyAclsToExistingDirectory(string path);

        /// <summary>
        /// This insures all the service directories are present in \\Torritix\TorritixTrustedDevice .
        /// </summary>
        void EnsureServiceDirectoriesExist();

    }
}
