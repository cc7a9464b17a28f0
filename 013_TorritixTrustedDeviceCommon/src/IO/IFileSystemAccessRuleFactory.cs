using System.Security.AccessControl;
using System.Security.Principal;

namespace Torritix.TrustedDevice.Common.IO
{
    /// <summary>
    /// Create FileSystemAccessRule objects.
    /// This is especially useful for unit test mocking.
    /// </summary>
    public interface IFileSystemAccessRuleFactory
    {
        /// <summary>
        /// Create a new FileSystemAccessRule
        /// </summary>
        /// <param name="identityReference"></param>
        /// <param name="fileSystemRights"></param>
        /// <param name="inheritanceFlags"></param>
        /// <param name="propagationFlags"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        FileSystemAccessRule Create(IdentityReference identityReference, FileSystemRights fileSystemRights, InheritanceFlags inheritanceFlags,
            PropagationFlags propagationFlags, AccessControlType type);

        /// <summary>
        /// Create a new FileSystemAccessRule
        /// </summary>
        /// <param name="identity"></param>
        /// <param name="fileSystemRights"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        FileSystemAccessRule Create(IdentityReference identity, FileSystemRights fileSystemRights, AccessControlType type);

        /// <summary>
        /// Create a new FileSystemAccessRule
        /// </summary>
        /// <param name="identity"></param>
        /// <param name="fileSystemRights"></param>
        /// <param name="inheritanceFlags"></param>
        /// <param name="propagationFlags"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        FileSystemAccessRule Create(string identity, FileSystemRights fileSystemRights, InheritanceFlags inheritanceFlags,
            PropagationFlags propagationFlags, AccessControlType type);

        /// <summary>
        /// Create a new FileSystemAccessRule
        /// </summary>
        /// <param name="identity"></param>
        /// <param name="fileSystemRights"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        FileSystemAccessRule Create(string identity, FileSystemRights fileSystemRights, AccessControlType type);
    }
}
