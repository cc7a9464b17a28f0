/*
 * Defines tests that return whether a directory, a file or a locked file allows write access to
 * unprivileged accounts.
 */
using System.IO;

namespace Torritix.Client.Framework.Security.Interfaces
{
    public interface IAclChecker
    {
        bool ContainsUnprivilegedWriteAccess(DirectoryInfo directoryInfo);
        bool ContainsUnprivilegedWriteAccess(FileInfo fileInfo);
        bool ContainsUnprivilegedWriteAccess(IFileLock fileLock);
    }
}
