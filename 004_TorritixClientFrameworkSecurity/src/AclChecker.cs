using Torritix.Client.Framework.Security.Interfaces;
using System.Collections;
using System.Collections.Concurrent;
using System.DirectoryServices;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading.Tasks;

namespace Torritix.Client.Framework.Security
{
    /// <summary>
    /// This class is used to check ACLs
    /// </summary>
    [System.Runtime.Versioning.SupportedOSPlatform("windows")]
    public class AclChecker : IAclChecker
    {
        /// <summary>
        /// This field has the access rights that will be restricted
        /// </summary>
        /// <remarks>
        /// See https://docs.microsoft.com/en-us/windows/desktop/fileio/file-security-and-access-rights for more information
        /// </remarks>
        private const FileSystemRights RestrictedAccessRightsMask = FileSystemRights.CreateFiles |
                                                                    FileSystemRights.AppendData |
                                                                    FileSystemRights.WriteExtendedAttributes |
                                                                    FileSystemRights.WriteAttributes |
                                                                    FileSystemRights.ChangePermissions |
                                                                    FileSystemRights.TakeOwnership;

        /// <summary>
        /// The generic access rights to be restricted
        /// </summary>
        private const GenericAccessRights RestrictedGenericAccessRightsMask = GenericAccessRights.GenericWrite |
                                                                              GenericAccessRights.GenericAll;

        /// <summary>
        /// This field has all of the relevant access rights
        /// </summary>
        /// <remarks>
        /// See https://docs.microsoft.com/en-us/windows/desktop/fileio/file-security-and-access-rights for more information
        /// </remarks>
        private const FileSystemRights AccessRightsMask = (FileSystemRights) 16777215; // 0xFFFFFF (The bottom 24 bits)

        /// <summary>
        /// The generic access rights
        /// </summary>
        private const GenericAccessRights GenericAccessRightsMask = GenericAccessRights.GenericWrite |
                                                                    GenericAccessRights.GenericRead |
                                                                    GenericAccessRights.GenericExecute |
                                                                    GenericAccessRights.GenericAll;

        /// <summary>
        /// The SID of the TrustedInstaller account
        /// </summary>
        private const string TrustedInstallerSidValue = "S-1-5-80-956008885-3418522649-1831038044-1853292631-2271478464";

        /// <summary>
        /// Checks if there are unprivileged accounts apart from the builtin administrators with write permissions
        /// </summary>
        /// <param name="directoryInfo">the directory to check</param>
        /// <returns><c>true</c> if there are unprivileged accounts besides administrators with write access to the directory, otherwise <c>false</c></returns>
        public bool ContainsUnprivilegedWriteAccess(DirectoryInfo directoryInfo)
        {
            // Null is rejected up front so a missing argument surfaces as ArgumentNullException
            // rather than failing inside the ACL read.
            if (directoryInfo == null)
            {
                throw new ArgumentNullException(nameof(directoryInfo));
            }

            // The owner is read as an NTAccount and translated back to a SID later, so the owner's
            // own write access counts as privileged.
            DirectorySecurity directorySecurity = directoryInfo.GetAccessControl();
            IdentityReference directoryOwner = directorySecurity.GetOwner(typeof(NTAccount));

            return ContainsUnprivilegedWriteAccess(directorySecurity, directoryOwner);
        }

        /// <summary>
        /// Checks if there are unprivileged accounts apart from the builtin administrators with write permissions
        /// </summary>
        /// <param name="fileInfo">the file to check</param>
        /// <returns><c>true</c> if there are unprivileged accounts besides administrators with write access to the file, otherwise <c>false</c></returns>
        public bool ContainsUnprivilegedWriteAccess(FileInfo fileInfo)
        {
            if (fileInfo == null)
            {
                throw new ArgumentNullException(nameof(fileInfo));
            }

            FileSecurity fileSecurity = fileInfo.GetAccessControl();
            IdentityReference fileOwner = fileSecurity.GetOwner(typeof(NTAccount));

            return ContainsUnprivilegedWriteAccess(fileSecurity, fileOwner);
        }

        /// <inheritdoc />
        public bool ContainsUnprivilegedWriteAccess(IFileLock fileLock)
        {
            if (fileLock == null)
            {
                throw new ArgumentNullException(nameof(fileLock));
            }

            // A lock that is not yet held is taken before the check, so the file's ACL is read
            // while the lock is in place; the lock is left held afterwards.
            if (!fileLock.Locked)
            {
                fileLock.Lock();
            }

            return ContainsUnprivilegedWriteAccess(new FileInfo(fileLock.Filepath));
        }

        /// <summary>
        /// Checks if the file system security and file system owner contains unprivileged write access. The owner of the directory/file
        /// is considered a privileged write access.
        /// </summary>
        /// <param name="security">the directory/file system security</param>
        /// <param name="creatorOwner">the directory/file owner</param>
        /// <returns><c>true</c> if there is unprivileged write access, otherwise <c>false</c></returns>
        private static bool ContainsUnprivilegedWriteAccess(FileSystemSecurity security, IdentityReference creatorOwner)
        {
            // Written from parallel workers but only ever set to true, so concurrent writes cannot
            // undo a positive result.
            bool foundUnprivilegedWriteAccess = false;

            string computerName = Environment.MachineName;
            // The group name is resolved from the well-known SID so localized names still work;
            // DirectoryInfo.Name keeps only the part after the backslash, e.g.
            // "BUILTIN\Administrators" becomes "Administrators".
            string administratorsGroupName = new DirectoryInfo(new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null).Translate(typeof(NTAccount)).Value)
                .Name; //remove the domain name

            // The WinNT provider binds to the local machine's SAM so the group can be looked up by
            // its short name.
            using (DirectoryEntry machine = new DirectoryEntry("WinNT://" + computerName + ",Computer"))
            {
                DirectoryEntry adminGroup = machine.Children.Find(administratorsGroupName, "group");
                if (adminGroup == null)
                {
                    throw new InvalidOperationException("Failed to find Administrators Group (" + administratorsGroupName + ")");
                }

                // Create a lazy evaluated concurrent bag of security identifiers (SIDs) of the administrative group.
                // The lazy part is due to fact that if no access controls need the security identifiers of the administrative group,
                // then the administrative group SIDs will never have to be evaluated.
                // The expensive part is calling Invoke("Members") due to possible name resolutions of the SIDs both on the domain of the machine and
                // on the domain the machine is part of.
                Lazy<ConcurrentBag<string>> administratorsGroupMemberSids = new Lazy<ConcurrentBag<string>>(() =>
                {
                    ConcurrentBag<string> sids = new ConcurrentBag<string>();
                    try
                    {
                        // Create SID for the Administrators group
                        Parallel.ForEach(((IEnumerable) adminGroup.Invoke("Members")).Cast<object>(), member =>
                        {
                            using DirectoryEntry directoryEntry = new DirectoryEntry(member);
                            // objectSid holds the binary SID; offset 0 reads it from the start of
                            // the byte array.
                            SecurityIdentifier identifier = new SecurityIdentifier((byte[]) directoryEntry.Properties["objectSid"].Value, 0);
                            sids.Add(identifier.Value);
                        });
                    }
                    catch (Exception e)
                    {
                        // Any member that cannot be resolved fails the whole lookup, so a partial
                        // member list is never used to judge access.
                        throw new InvalidOperationException("Failed to retrieve all administrative group members", e);
                    }

                    return sids;
                });

                // go through each access control used to secure the directory
                //
                // 1. Ignore access rules indicating a FileSystemAccessRule of Deny
                //
                // 2. Only check access rules that pertain to creating, appending, editing, or giving up ownership of the item
                //    (i.e.Write Data/Add File[WD], Append Data/Add Subdirectory[AD], Write Attributes[WA], Write Extended Attributes[WEA], Change Permissions[WDAC], Take Ownership[WdO]...)
                //    Some access rules handle access masks of a type BitwiseRights/FileSystemRights, others GenericAccessRights
                //
                // 3. Ignore access rules for
                //    the administrator builtin group (S-1-5-32-544), local system (S-1-5-18), creator owner, or the
                //    trusted installer (S-1-5-80-956008885-3418522649-1831038044-1853292631-2271478464)
                //
                // 5. Ignore access rules for the directory/file owner
                //
                // 6. Ignore access rules for administrators
                Parallel.ForEach(security.GetAccessRules(true, true, typeof(SecurityIdentifier)).Cast<FileSystemAccessRule>(), (rule, state) =>
                {
                    // #1
                    if (rule.AccessControlType == AccessControlType.Deny)
                    {
                        // Deny entries only remove access, so they can never grant unprivileged
                        // write access.
                        return;
                    }

                    // #2
                    FileSystemRights accessRights = rule.FileSystemRights;
                    // Keeps the bottom 24 bits, the standard and object-specific rights, apart
                    // from the generic bits in the high byte.
                    FileSystemRights bitwiseRights = accessRights & AccessRightsMask;
                    // Generic rights sit in the top bits, e.g. GenericWrite is 0x40000000, which
                    // the 24-bit mask would drop.
                    GenericAccessRights genericRights = (GenericAccessRights) ((uint) accessRights & (uint) GenericAccessRightsMask);

                    int bitwiseIntersection = (int) (bitwiseRights & RestrictedAccessRightsMask);
                    GenericAccessRights genericIntersection = genericRights & RestrictedGenericAccessRightsMask;

                    // A rule that grants neither a restricted specific right nor
                    // GenericWrite/GenericAll cannot write, so it is skipped before any SID work.
                    if (bitwiseIntersection == 0 && genericIntersection == 0)
                    {
                        return;
                    }

                    // Rules were requested as SecurityIdentifier, so this translation keeps the
                    // comparison SID-based.
                    SecurityIdentifier identity = (SecurityIdentifier) rule.IdentityReference.Translate(typeof(SecurityIdentifier));

                    SecurityIdentifier creator = (SecurityIdentifier) creatorOwner.Translate(typeof(SecurityIdentifier));

                    // #3 and #5
                    if
                    (
                        identity.IsWellKnown(WellKnownSidType.BuiltinAdministratorsSid) || // This check also matches the security group for the local domain
                                                                                           // which includes the domain administrator (see GPOnline81188).
                        identity.IsWellKnown(WellKnownSidType.LocalSystemSid) ||
                        identity.IsWellKnown(WellKnownSidType.CreatorOwnerSid) ||
                        identity.Value == creator.Value ||
                        identity.Value.Equals(TrustedInstallerSidValue, StringComparison.InvariantCultureIgnoreCase)
                    )
                    {
                        // Administrators, SYSTEM, CREATOR OWNER, the actual owner and
                        // TrustedInstaller are treated as privileged writers.
                        return;
                    }

                    // #6
                    if (!administratorsGroupMemberSids.Value.Contains(identity.Value))
                    {
                        // One unprivileged writer is enough, so the loop is stopped to skip the
                        // remaining rules.
                        foundUnprivilegedWriteAccess = true;
                        state.Stop();
                    }
                });
            }

            // False when no Allow rule grants write to anyone outside the privileged set,
            // including an ACL with no rules.
            return foundUnprivilegedWriteAccess;
        }

        /// <summary>
        /// An enum for speaking about generic access rights
        /// </summary>
        private enum GenericAccessRights : uint
        {
            /// <summary>
            /// Read access rights
            /// </summary>
            GenericRead = 0x80000000,

            /// <summary>
            /// Execute access rights
            /// </summary>
            GenericExecute = 0x20000000,

            /// <summary>
            /// Write access rights
            /// </summary>
            GenericWrite = 0x40000000,

            /// <summary>
            /// All access rights
            /// </summary>
            GenericAll = 0x10000000
        }
    }
}
