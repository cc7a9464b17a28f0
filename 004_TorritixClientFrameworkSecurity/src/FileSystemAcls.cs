using Torritix.Client.Framework.Security.Interfaces;
using System.IO;
using System.Security.AccessControl;

namespace Torritix.Client.Framework.Security
{
    /// <summary>
    /// Manages file system acls
    /// </summary>
    /// <remarks>
    /// File owners are going to be the builtin administrators group
    /// </remarks>
    [System.Runtime.Versioning.SupportedOSPlatform("windows")]
    public class FileSystemAcls : IFileSystemAcls
    {
        /// <summary>
        /// Creates an instance of the <see cref="FileSystemAcls"/> class
        /// </summary>
        public FileSystemAcls()
        {
        }

        /// <summary>
        /// Sets access to file so that the owner is the local administrator.  Access will be configured so that
        /// the local administrator and local system account can read/write, but other users will only be able to read.
        /// </summary>
        /// <param name="file">The file to secure.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="file"/> is <c>null</c></exception>
        /// <exception cref="System.ArgumentException"><paramref name="file"/> is a zero length string</exception>
        public void SetRestrictedAclsForFile(string file)
        {
            if (file == null)
            {
                throw new ArgumentNullException(nameof(file));
            }

            // Also rejects whitespace-only paths, which would otherwise fail later as an invalid
            // path.
            if (string.IsNullOrWhiteSpace(file))
            {
                throw new ArgumentException("File name cannot be empty", nameof(file));
            }

            // Every failure, including the missing-file case, is rethrown wrapped in
            // AclSecurityException so callers handle a single type.
            try
            {
                FileInfo fileInfo = new FileInfo(file);
                if (!fileInfo.Exists)
                {
                    // Checked explicitly so a missing file is reported plainly rather than through
                    // the ACL call.
                    throw new FileNotFoundException(file + " does not exist");
                }

                FileSecurity fileSecurity = GetDefaultRestrictedAclsForFiles();
                // Replaces the owner and the explicit rules with the restricted set built below.
                fileInfo.SetAccessControl(fileSecurity);
            }
            catch (Exception ex)
            {
                throw new AclSecurityException(ex);
            }
        }

        /// <summary>
        /// Sets access to a directory so that the owner is the local administrator.  Access will be configured so that
        /// the local administrator and local system account can read/write, but other users will only be able to read.
        /// </summary>
        /// <param name="directory">The directory to secure.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="directory"/> is <c>null</c></exception>
        /// <exception cref="System.ArgumentException"><paramref name="directory"/> is a zero length string</exception>
        /// <exception cref="AclSecurityException">ACLs could not be set due to an error on the filesystem</exception>
        public void SetRestrictedAclsForDirectory(string directory)
        {
            if (directory == null)
            {
                throw new ArgumentNullException(nameof(directory));
            }

            // Also rejects whitespace-only paths, which would otherwise fail later as an invalid
            // path.
            if (string.IsNullOrWhiteSpace(directory))
            {
                throw new ArgumentException("Directory name cannot be empty", nameof(directory));
            }

            // Every failure, including the missing-directory case, is rethrown wrapped in
            // AclSecurityException.
            try
            {
                DirectoryInfo dirInfo = new DirectoryInfo(directory);
                if (!dirInfo.Exists)
                {
                    throw new DirectoryNotFoundException(directory + " does not exist");
                }

                DirectorySecurity security = GetDefaultRestrictedAclsForDirectories();
                // The rules use InheritanceFlags.None, so existing children keep their own ACLs.
                dirInfo.SetAccessControl(security);
            }
            catch (Exception ex)
            {
                throw new AclSecurityException(ex);
            }
        }

        /// <summary>
        /// Gets default security for files
        /// </summary>
        /// <returns><see cref="FileSecurity"/> object</returns>
        /// <remarks>
        /// Local System is given full control as is Builtin Administrators group.
        /// Builtin users are given read only access.
        /// </remarks>
        public static FileSecurity GetDefaultRestrictedAclsForFiles()
        {
            FileSecurity security = new FileSecurity();

            // Protects the ACL and drops inherited rules, so only the three rules added below
            // apply.
            security.SetAccessRuleProtection(true, false);
            security.AddAccessRule(new FileSystemAccessRule(LocalAccounts.Users.LocalSystemSid,
                FileSystemRights.FullControl, InheritanceFlags.None, PropagationFlags.None, AccessControlType.Allow));
            security.AddAccessRule(new FileSystemAccessRule(LocalAccounts.Groups.BuiltinAdminsSid,
                FileSystemRights.FullControl, InheritanceFlags.None, PropagationFlags.None, AccessControlType.Allow));
            security.AddAccessRule(new FileSystemAccessRule(LocalAccounts.Groups.BuiltinUsersSid, FileSystemRights.Read,
                InheritanceFlags.None, PropagationFlags.None, AccessControlType.Allow));
            // Setting the owner usually requires the caller to hold administrative or
            // take-ownership rights.
            security.SetOwner(LocalAccounts.Groups.BuiltinAdminsSid);

            return security;
        }

        /// <summary>
        /// Gets default security for directories
        /// </summary>
        /// <returns><see cref="DirectorySecurity"/> object</returns>
        /// <remarks>
        /// Local System is given full control as is Builtin Administrators group.
        /// Builtin users are given read only access.
        /// </remarks>
        public static DirectorySecurity GetDefaultRestrictedAclsForDirectories()
        {
            DirectorySecurity security = new DirectorySecurity();

            // Same protection as for files: inherited rules are removed rather than copied in.
            security.SetAccessRuleProtection(true, false);
            security.AddAccessRule(new FileSystemAccessRule(LocalAccounts.Users.LocalSystemSid,
                FileSystemRights.FullControl, InheritanceFlags.None, PropagationFlags.None, AccessControlType.Allow));
            security.AddAccessRule(new FileSystemAccessRule(LocalAccounts.Groups.BuiltinAdminsSid,
                FileSystemRights.FullControl, InheritanceFlags.None, PropagationFlags.None, AccessControlType.Allow));
            // Rules on the directory do not inherit, so new children follow their own defaults.
            security.AddAccessRule(new FileSystemAccessRule(LocalAccounts.Groups.BuiltinUsersSid, FileSystemRights.Read,
                InheritanceFlags.None, PropagationFlags.None, AccessControlType.Allow));
            security.SetOwner(LocalAccounts.Groups.BuiltinAdminsSid);

            return security;
        }
    }
}
