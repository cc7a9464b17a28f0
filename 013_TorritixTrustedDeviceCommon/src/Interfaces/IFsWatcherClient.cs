using System.IO;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    // Interface that invokes it's own callbacks for filesystem renames and deletions

    public interface IFsWatcherClient
    {
        /// <summary>
        /// Signatures match FileSystemEventHandler and RenamedEventHandler for IFsWatcher.
        /// </summary>
        void DeletionCallback(object source, FileSystemEventArgs e);
        void RenameCallback(object source, RenamedEventArgs e);
    }
}
