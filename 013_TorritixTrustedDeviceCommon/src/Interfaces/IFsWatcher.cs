/*
 * Watches a path with a filter, optionally recursively, calling the given handlers on renames and
 * deletions until stopped.
 */
using System.IO;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IFsWatcher
    {
        void StartWatching(string path, string filter, bool includeSubDirectories,
                           RenamedEventHandler renameHandler, FileSystemEventHandler deletionHandler);

        void StopWatching();
    }
}
