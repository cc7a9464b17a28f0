/*
 * Streams raw event records from all of a secure log's files as one sequence, reading each file
 * through its own enumerator and moving to the next file when one runs out. The list of log files
 * is copied once at construction, so files added to the log later are not visited. Files that
 * cannot be opened, or whose enumerator cannot be obtained, are logged and skipped. Corruption
 * reports from per-file enumerators are forwarded with the file name filled in. MoveNext and Reset
 * drive the walk, and Dispose releases the file enumerator in use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Torritix.TrustedDevice.Common;
using Torritix.TrustedDevice.Sel.Common.DataElements;
using Torritix.TrustedDevice.SecureEventLog.Interfaces;
using Torritix.TrustedDevice.Sel.Common;

namespace Torritix.TrustedDevice.SecureEventLog.DataModel
{
    public class EventQueueEnumerator : IEnumerator<RawEventData>, ICorruptedEventFile
    {
        private readonly ILogHelper _logHelper;
        private readonly ISecureLog _log;
        private readonly IEnumerator<IMetadataLogFileInfo> _logFiles;
 
        private bool disposedValue = false;
        private IEnumerator<RawEventData> _currentEnum;

        public event CorruptedEventFileHandler CorruptedEvent;

        internal EventQueueEnumerator(ILogHelper logHelper, ISecureLog log) {

            _logHelper = logHelper;
            _log = log;

            // A null Logs collection yields an empty snapshot, so MoveNext then returns false on
            // its first call.
            _logFiles = new List<IMetadataLogFileInfo>(_log.Logs ?? new ObservableCollection<IMetadataLogFileInfo>()).GetEnumerator();

            Reset();

        }

        public RawEventData Current { get; private set; }

        object IEnumerator.Current { get { return Current; } }

        /// <summary>
        /// Returns the next record from the current file. When that file is used up, it opens the
        /// next one and calls itself again to read that file's first record. Each empty file, null
        /// enumerator or failed enumerator adds one level of recursion, so a run of N such files
        /// nests about N calls.
        /// </summary>
        private bool GetNextRecord() {

            bool gotRecord = false;

            if (_currentEnum != null) {

                gotRecord = _currentEnum.MoveNext();
            }

            if (gotRecord) {

                Current = _currentEnum.Current;

                return true;
            }
            
            var logFile = ReadOtherFiles();
            
            if (logFile == null) {

                return false;
            }

            try
            {
                var tmp = logFile.GetEnumerator();

                // The old enumerator is disposed only when the file hands back a different
                // instance, so a reused enumerator is not disposed while it is still in use.
                if ((_currentEnum != null) && (_currentEnum != tmp))
                {
                    _currentEnum.Dispose();
                }

                _currentEnum = tmp;

                if (_currentEnum == null) {

                    return GetNextRecord();
                }

                if (_currentEnum is EventLogFileEnumerator eventEnum) {

                    // Subscribing here lets corruption found while reading this file reach this
                    // class's CorruptedEvent.
                    eventEnum.CorruptedEvent += LogFile_CorruptedEvent;
                }
            }
            catch(StackOverflowException ex) {

                _logHelper?.LogDebug("GetNextRecord - Stack overflow exception occurred while acquiring enumerator: " + ex.Message);

                throw;
            }
            catch (Exception ex) {

                _logHelper?.LogDebug("GetNextRecord - Exception occurred while acquiring enumerator: " + ex.Message);

                if (_currentEnum != null) {

                    _currentEnum.Dispose();

                    _currentEnum = null;
                }           
                
                return GetNextRecord();
            }

            return GetNextRecord();
        }

        /// <summary>
        /// Walks forward through the snapshot until a file opens to a non-null ILogFile. Null
        /// entries, null results and exceptions are skipped, and a null return means the snapshot
        /// is used up.
        /// </summary>
        private ILogFile ReadOtherFiles() {

            ILogFile logFile = null;

            IMetadataLogFileInfo logFileInfo = null;

            while(logFileInfo == null && _logFiles.MoveNext()) {

                logFileInfo = _logFiles.Current;

                if (logFileInfo != null) {

                    try {

                        logFile = _log.OpenLogFile(logFileInfo);

                        if (logFile == null) {

                            logFileInfo = null;
                        }
                    }
                    catch (Exception ex) {

                        _logHelper?.LogDebug("GetNextRecord - Exception occurred while opening log file: " + ex.Message);

                        logFileInfo = null;
                    }
                }
            }

            return logFile;
        }

        private void LogFile_CorruptedEvent(object sender, CorruptedEventFileEventArgs args)
        {
            if (_currentEnum is EventLogFileEnumerator eventEnum)
            {
                // The name comes from the enumerator that is active when the event fires, which is
                // the file now being read.
                args.Filename = eventEnum.FileInfoFileName;
                CorruptedEvent?.Invoke(sender, args);
            }
            else
            {
                _logHelper?.LogWarning($"LogFile_CorruptedEvent - event log enumerator is invalid");
            }
        }


        public bool MoveNext() {

            if (_logFiles == null) {

                return false;
            }

            return GetNextRecord();
        }

        /// <summary>
        /// Restarts from the first file of the snapshot taken at construction and clears Current
        /// until the next MoveNext.
        /// </summary>
        public void Reset() {

            _logFiles?.Reset();

            if (_currentEnum != null) {

                _currentEnum.Dispose();

                _currentEnum = null;
            }

            Current = null;
        }

        protected virtual void Dispose(bool disposing) {

            if (!disposedValue) {

                if (disposing) {

                    _currentEnum?.Dispose();

                    _currentEnum = null;
                }

                disposedValue = true;
            }
        }

        public void Dispose() {

            Dispose(true);

            GC.SuppressFinalize(this);
        }
    }
}
