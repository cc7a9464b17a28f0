using System.Collections.Generic;
using Torritix.TrustedDevice.PathIntegrity.Interfaces;
using System.Security.AccessControl;
using System.Security.Principal;
using Torritix.TrustedDevice.PathIntegrity.Enums;
using Torritix.TrustedDevice.PathIntegrity.DataObjects;
using Torritix.TrustedDevice.Common.Enums;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// Check the Torritix folder permissions and report on any issues
    /// </summary>
    public interface IPathIntegrityValidator
    {
        /// <summary>
        /// Log path integrity message.
        /// </summary>
        ILogPathIntegrityMessage LogPathIntegrityMessage { get; }

        /// <summary>
        /// Log helper object. Passing null will create a new LogHelper.
        /// </summary>
        ILogHelper LogHelper { get; set; }

        /// <summary>
        /// Flag to whether to log to windows or local logger.
        /// </summary>
        LoggingHost LoggingHost { get; set; }

        /// <summary>
        ///  Log the message to dcflogs or windows Event.
        /// </summary>
        /// <param name="sender">Sender of the message.</param>
        /// <param name="e">LogMessageEventArgs Contains the PathIntegrityMessageEnum and help text</param>
        void LogMessages(object sender, LogMessageEventArgs e);

        /// <summary>
        /// This method validates if the given path and file does not contain symbolic or junction with 
        /// correct path. This breaks down the path and verifies if on each inteverl the path does not 
        /// contain symbolic or junction. This is bit slower method than directly checking for the filePath
        /// but more reliable, how ever if the directories are invalid it will not go deeper for example
        /// if c:\Users\testuser\Torritix is an invalid path, this will not validate further.
        /// </summary>
        /// <param name="filePath">path to validate for symlink/junction</param>
        /// <param name="torritixPathPrefix">prefix for the given path folder</param>
        /// <param name="validateChildren">Optional parameter, default true tells ValidateCorrectPathSymlinkJunction
        /// wether we need to validate the child directories if given path consist of child paths</param>
        /// <returns>PathSymlinkJunctionReturn results of the method.</returns>
        PathSymlinkJunctionReturn ValidateCorrectPathSymlinkJunction(string filePath, string torritixPathPrefix, bool validateChildren = true);

        /// <summary>
        /// This method validates if the given path and file does not have symbolic or junction with 
        /// correct path. This does only validation for file, for example c:\Users\testuser\Torritix\somefile.txt,
        /// this method only checks if somefile.txt is a symlink or juction and does not check if others
        /// above tree c:\Users\testuser or c:\Users or c:\ are legitimate symlink/junction. If above lines
        /// are a concern please use ValidateCorrectPathSymlinkJunction, this is flaot method than
        /// ValidateCorrectPathSymlinkJunction as it only checks for last folder or file name.
        /// </summary>
        /// <param name="filePath">file path to validate</param>
        /// <param name="torritixPathPrefix">the name of the Torritix folder prefix</param>
        /// <returns></returns>
        PathSymlinkJunctionReturn ValidateFileSymlinkJunction(string filePath, string torritixPathPrefix);

        /// <summary>
        /// This method validates the given path has proper access Control setting with below parameters.
        /// Torritix Folder is maintained by the application and hence should have owner of the folder is current user
        /// GroupSID: For the folder Torritix the group set should be Local BuildIn Users, with ReadAndExecute with inheritence.
        /// </summary>
        /// <param name="filePath">path to validate</param>
        /// <param name="torritixPathPrefix">the name of the Torritix folder prefix</param>
        /// <returns>returns PathAccessControlReturnEnum with potential status.</returns>
        PathAccessControlReturn ValidateCorrectPathAccessControl(string filePath, string torritixPathPrefix);

        /// <summary>
        /// This method validates the given path has proper access Control setting with below parameters.
        /// Installer Folder is maintained by very top level and is open source. So this will only check
        /// creator owner, admistrators, and system are minimal acl.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns>returns PathAccessControlReturnEnum with potential status.</returns>
        PathAccessControlReturn ValidateCorrectInstallerPathAccessControl(string filePath);

        /// <summary>
        /// Builds the string for Owner and all the rules
        /// </summary>
        /// <param name="existingOwner">existing owner</param>
        /// <param name="existingRulesSet">existing rules for the path.</param>
        /// <returns></returns>
        string GetAccessControlListDataString(IdentityReference existingOwner, HashSet<FileSystemAccessRule> existingRulesSet);
    }
}
