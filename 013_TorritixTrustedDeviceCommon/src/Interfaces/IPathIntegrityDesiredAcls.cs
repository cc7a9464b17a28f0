using System.Security.AccessControl;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// Get PathAcls for various top level paths that are needed.
    /// </summary>
    public interface IPathIntegrityDesiredAcls
    {
        /// <summary>
        /// This method calculates the PathAcls for all of the given paths user/groups are defined.
        /// </summary>
        /// <param name="path">path to calculate desired acls</param>
        /// <param name="newDirectoryCreation">flag to accomodate new directory creation (by default this is false)</param>
        /// <returns>openSourceAcls, or for directory or defined File</returns>
        PathAcls GetPathDesiredAcls(string path, bool newDirectoryCreation = false);

        /// <summary>
        /// This method calculates the PathAcls for all of the given paths user/groups are defined.
        /// </summary>
        /// <param name="path">path to calculate desired acls</param>
        /// <returns></returns>
        PathAcls GetInstallerPathDesiredAcls(string path);

        /// <summary>
        /// Get the torritix path for the current user.
        /// </summary>
        /// <returns>path to torritix directory for user</returns>
        string GetTorritixPath();
        /// <summary>
        /// Get desired directory security for directories in Torritix folder.
        /// </summary>
        /// <param name="path">complete path of directory</param>
        /// <returns>DirectorySecurity</returns>
        DirectorySecurity GetDesiredDirectorySecurity(string path);

        /// <summary>
        /// Get desired FileSecurity the for files in Torritix folder.
        /// </summary>
        /// <param name="path">complete path of file</param>
        /// <returns>FileSecurity</returns>
        FileSecurity GetDesiredFileSecurity(string path);
    }
}
