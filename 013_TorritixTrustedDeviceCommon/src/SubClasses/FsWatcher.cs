/*
 * Extends FileSystemWatcher to report deletions and renames of entries matching one filter to
 * handlers supplied at start. StartWatching stores the path, filter, subdirectory flag and both
 * handlers, then enables events. The static OnDeleted and OnRenamed route each raised event back
 * to the instance, which logs it and calls the stored handler. StopWatching turns events off and
 * clears the handlers. Calling StartWatching again replaces the path, filter and handlers.
 */
using System;
using System.IO;
using Torritix.TrustedDevice.Common.Interfaces;

namespace Torritix.TrustedDevice.Common.SubClasses
{
    public class FsWatcher : FileSystemWatcher,IFsWatcher
    {
        #region constructors
        public FsWatcher(ILogHelper logHelper)
        {
            LogHelper = logHelper;
            // The watcher starts with an empty path and filter. It raises nothing until
            // StartWatching sets EnableRaisingEvents.
            Path = string.Empty;
            Filter = string.Empty;
        }
        #endregion

        #region public interface

        public void StartWatching(string path, string filter, bool includeSubDirectories,RenamedEventHandler renameHandler, FileSystemEventHandler deletionHandler)
        {
            LogHelper?.LogDebug($"FsWatcher - StartWatching called for path '{path}' and filter '{filter}'");
            // Only one pattern is accepted. "*.txt" works, but "*.txt|*.log" throws before any
            // setting is changed.
            if (filter.Contains("|"))
            {
                throw new ArgumentException("Filter does not support multiple extensions!");
            }
            Path = path;
            Filter = filter;
            IncludeSubdirectories = includeSubDirectories;
            _deletionHandler = deletionHandler;
            _renameHandler = renameHandler;
            NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite | NotifyFilters.LastAccess;
            // https://docs.microsoft.com/en-us/dotnet/api/system.io.filesystemwatcher.notifyfilter?redirectedfrom=MSDN&view=net-5.0
            Deleted -= OnDeleted;
            // Removing both subscriptions first, where removing an absent one does nothing, keeps
            // repeated StartWatching calls from attaching them twice. Otherwise each user handler
            // would run twice per event.
            Renamed -= OnRenamed;
            Deleted += OnDeleted;
            Renamed += OnRenamed;
            // Enabled last, so events only start after the handlers and settings are in place.
            EnableRaisingEvents = true;
            LogHelper?.LogDebug($"FsWatcher - StartWatching succeeded for path '{Path}' and filter '{Filter}'");

        }

        public void StopWatching()
        {
            LogHelper?.LogDebug($"FsWatcher - StopWatching called for path '{Path}' and filter '{Filter}'");
            try
            {
                // Events are switched off before the handlers are cleared. Clearing is inside the
                // try only because it follows this call.
                EnableRaisingEvents = false;
                _deletionHandler = null;
                _renameHandler = null;
            }
            catch (Exception ex)
            {
                LogHelper?.LogException($"Exception occurred while cancelling file system watching of path '{Path}' and filter '{Filter}'", ex);
            }
            LogHelper?.LogDebug($"FsWatcher - StopWatching completed for path '{Path}' and filter '{Filter}'");

        }

        #endregion

        #region private methods
        /// <summary>
        /// The sender is the watcher that raised the event. Casting it back gives the static
        /// handler access to that instance's stored delegates.
        /// </summary>
        private static void OnDeleted(object source, FileSystemEventArgs e)
        {
            ((FsWatcher)source).HandleDeletion(e);
        }

        private static void OnRenamed(object source, RenamedEventArgs e)
        {
            ((FsWatcher)source).HandleRename(e);
        }

        private void HandleDeletion(FileSystemEventArgs e)
        {
            LogHelper?.LogDebug($"FsWatcher - HandleDeletion called for file '{e.FullPath}'");
            // Null before StartWatching or after StopWatching, in which case the event is only
            // logged.
            _deletionHandler?.Invoke(this, e);
            LogHelper?.LogDebug($"FsWatcher - HandleDeletion completed for file '{e.FullPath}'");
        }

        private void HandleRename(RenamedEventArgs e)
        {
            LogHelper?.LogDebug($"FsWatcher - HandleRename called for rename '{e.OldFullPath}' => '{e.FullPath}'");
            _renameHandler?.Invoke(this, e);
            LogHelper?.LogDebug($"FsWatcher - HandleRename completed for rename '{e.OldFullPath}' => '{e.FullPath}'");
        }
        #endregion

        #region private fields
        /// <summary>
        /// May be null. Every use goes through ?., so a missing logger just skips logging.
        /// </summary>
        private readonly ILogHelper LogHelper;
        private FileSystemEventHandler _deletionHandler;
        private RenamedEventHandler _renameHandler;
        #endregion
    }
}
