/*
 * Applies restricted access control lists to a given file or directory path.
 */
namespace Torritix.Client.Framework.Security.Interfaces
{
    public interface IFileSystemAcls
    {
        void SetRestrictedAclsForFile(string file);

        void SetRestrictedAclsForDirectory(string directory);
    }
}
