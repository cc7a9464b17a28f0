using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Torritix.TrustedDevice.SecureEventLog
{
    using System;
    using System.Runtime.InteropServices;    
    using Torritix.TrustedDevice.Common;
    using Torritix.TrustedDevice.Common.Enums;
    using Torritix.TrustedDevice.Common.Interfaces;
    using Torritix.TrustedDevice.SecureEventLog.DataModel;
    using Torritix.TrustedDevice.SecureEventLog.DriverInterface;
    using Torritix.TrustedDevice.SecureEventLog.Interfaces;
    using Torritix.TrustedDevice.SecureEventLog.StaticPolicy;    
    using Torritix.TrustedDevice.Sel.Common.DataElements;
    using Torritix.TrustedDevice.Sel.Interfaces;
    using EventSeverity = Torritix.TrustedDevice.Sel.Interfaces.EventSeverity;

    /// <summary>
    /// Exposes the ability to create, open, read and write secure logs
    /// </summary>
    public class SecureLog : ISecureLog, IDisposable
    {        
        /// <summary>
        /// Current log file state where any writes revert to NEW log file
        /// </summary>
        private enum CreatingLogFileState
        {
            /// <summary>
            /// Creating event queue state new.
            /// </summary>
            creatingEventQueueStateNew = 0,
            /// <summary>
            /// Creating event queue state unexpected
            /// </summary>
            creatingEventQueueStateUnexpected = 1,
            /// <summary>
            /// Creating log file state rollover.
            /// </summary>
            creatingLogFileStateRollover = 2
        }

        private readonly IWindowsEventLogger _windowsEventLogger;
        private readonly ILogHelper LogHelper;

        /// <summary>
        /// Object used for synchronization
        /// </summary>
        private readonly object syncObj = new object();

        /// <summary>
        /// List of log files contained in this log
        /// </summary>
        private List<ILogFile> _logFiles;

        /// <summary>
        /// Reconstructed events from the log
        /// </summary>
        private readonly Dictionary<string, RawEventData> _events;

        /// <summary>
        /// Object used to access the metadata file
        /// </summary>
        private IMetadataFile _metadataFile = null;

        /// <summary>
        /// Log manager used by this log
        /// </summary>
        private ILogManager _manager;

        /// <summary>
        /// Name of the log
        /// </summary>
        private string _logName;

        /// <summary>
        /// Gets the name of the securelog
        /// </summary>
        public string Name => _logName;

        /// <summary>
        /// Gets the content version.
        /// </summary>
        /// <value>
        /// The content version.
        /// </value>
        public uint ContentVersion => _metadataFile.ContentVersion;

        /// <summary>
        /// Gets the length of the record in decimal.
        /// </summary>
        /// <value>
        /// The length of the record.
        /// </value>
        public uint RecordLength => _metadataFile.RecordLength;

        /// <summary>
        /// Gets the signing algorithm.
        /// </summary>
        /// <value>
        /// The signing algorithm.
        /// </value>
        public DtdselAlgorithm SigningAlgorithm => _metadataFile.SigningAlgorithm;

        /// <summary>
        /// Gets the hash algorithm.
        /// </summary>
        /// <value>
        /// The hash algorithm.
        /// </value>
        public DtdselHash HashAlgorithm => _metadataFile.HashAlgorithm;

        /// <summary>
        /// Policy used to manage this log
        /// </summary>
        public readonly ISecureEventLogPolicy Policy;

        /// <summary>
        /// Gets or sets the logs.
        /// </summary>
        /// <value>
        /// The logs.
        /// </value>
        /// <exception cref="InvalidOperationException">Cannot set log file info list</exception>
        public System.Collections.ObjectModel.ObservableCollection<IMetadataLogFileInfo> Logs
        {
            get
            {
                return this._metadataFile.Logs;
            }
            set
            {
                // Always throws, because the list belongs to the metadata file.
                throw new InvalidOperationException("Cannot set log file info list");
            }
        }

        /// <summary>
        /// Gets the events.
        /// </summary>
        /// <value>
        /// The events.
        /// </value>
        public Dictionary<string, RawEventData> Events => this._events;

        /// <summary>
        /// Initializes a new instance of the <see cref="SecureLog"/> class.
        /// </summary>
        /// <param name="windowsEventLogger">The windows event logger.</param>
        /// <param name="logHelper">The log helper.</param>
        /// <param name="logPolicy">The log policy.</param>
        /// <exception cref="ArgumentNullException">windowsEventLogger</exception>
        public SecureLog(IWindowsEventLogger windowsEventLogger, ILogHelper logHelper, ISecureEventLogPolicy logPolicy)
        {
            this._windowsEventLogger = windowsEventLogger ?? throw new ArgumentNullException(nameof(windowsEventLogger));
            // logHelper may be null, since every use is null-conditional or passed on. Policy is
            // needed by the size and age checks.
            this.LogHelper = logHelper;
            this.Policy = logPolicy;
            this._logFiles = new List<ILogFile>();
            this._events = new Dictionary<string, RawEventData>();
        }

        /// <summary>
        /// Closes this log instance.
        /// </summary>
        public void Close()
        {
            if (_logFiles != null)
            {
                foreach (var lf in _logFiles)
                {
                    lf.Dispose();
                }

                // The list stays null after Close, so this instance cannot be used for Create,
                // Open or writes again.
                _logFiles = null;
            }

            if (_metadataFile != null)
            {
                _metadataFile.Dispose();
                _metadataFile = null;
            }
        }

        /// <summary>
        /// Gets the metadata file object.
        /// </summary>
        /// <param name="properties">The properties.</param>
        /// <returns></returns>
        private IMetadataFile GetMetadataFileObject(Dictionary<string, object> properties)
        {
            IMetadataFile metadataFileObj = null;

            // The metadata object comes first from properties, then from a NewMetadataFile factory
            // in ConfigData, then from the default MetadataFile. properties must not be null, and
            // _manager must be set before this call.
            if (properties.ContainsKey("MetadataObject"))
            {
                metadataFileObj = (IMetadataFile)properties["MetadataObject"];
            }

            if (metadataFileObj == null && _manager.ConfigData != null && _manager.ConfigData.ContainsKey("MetadataObjectFactory"))
            {
                var objFactory = _manager.ConfigData["MetadataObjectFactory"];
                var type = objFactory.GetType();
                var meth = type.GetMethod("NewMetadataFile");
                // NewMetadataFile is called with no arguments. A missing method or a null result
                // falls through to the default, but a result that is not an IMetadataFile fails
                // the cast.
                metadataFileObj = (IMetadataFile)meth?.Invoke(objFactory, null);
            }

            if (metadataFileObj == null)
            {
                metadataFileObj = new MetadataFile();
            }

            return metadataFileObj;
        }

        /// <summary>
        /// Returns null until metadata is loaded, and callers dereference the result.
        /// </summary>
        private ILogFile GetLogFileObject()
        {
            ILogFile logFileObj = null;
            if (_metadataFile != null)
            {
                logFileObj = _metadataFile.GetNewLogFile();
            }

            return logFileObj;
        }

        /// <summary>
        /// Method to create a new secure log
        /// </summary>
        /// <param name="manager">Log manager to be used</param>
        /// <param name="logName">Name of the log</param>
        /// <param name="properties">Additional properties that will control the creation of the log</param>
        public void Create(ILogManager manager, string logName, Dictionary<string, object> properties)
        {
            try
            {
                this._manager = manager;
                this._logName = logName;

                // Create the metadata file
                this._metadataFile = GetMetadataFileObject(properties);
                this._metadataFile.SetManager(manager);
                this._metadataFile.SetProperties(properties);
                this._metadataFile.Open(logName, FileMode.CreateNew);

                // Create the log files
                LoadLogs();
                // The first file is named "<Name>_File.0", while later rollover files get GUID
                // names. Log "Sys" gives "Sys\Sys_File.0.dlog".
                NewLogFilePrivate($"{Name}_File.0", CreatingLogFileState.creatingEventQueueStateNew);
            }
            catch (Exception ex)
            {
                // Any failure releases what was opened so far, then the error is wrapped.
                this.Close();
                throw new SecureEventLogException("Could not create log " + logName + ": " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Open a log instance.
        /// </summary>
        /// <param name="manager">Log manager to use</param>
        /// <param name="logName">Name of the log</param>
        /// <param name="properties">Additional properties that will control how the log is opened</param>
        public void Open(ILogManager manager, string logName, Dictionary<string, object> properties)
        {
            try
            {
                this._manager = manager;
                this._logName = logName;
                var created = false;

                // Open the metadata file
                this._metadataFile = GetMetadataFileObject(properties);
                this._metadataFile.SetManager(manager);
                this._metadataFile.SetProperties(properties);

                // A missing directory means the notice is attempted and the exception rethrown, so
                // Open fails. A missing metadata file is recreated and the log recovered.
                // Tampering is reported to the Windows event log and rethrown. Every rethrow ends
                // in Close and a SecureEventLogException below.
                try
                {
                    // If the metadata file exists, then the logfiles must as well... Old-The log files may have removed without 
                    // our knowledge.  In this case, data is lost, but we can recover.
                    // If the directory does not exist, we have a much bigger problem.
                    this._metadataFile.Open(logName, FileMode.Open);
                }
                catch(DirectoryNotFoundException)
                {
                    WriteMissingFileEvent(this._manager.MetadataFileName);
                    // Serious error occurred
                    throw;
                }
                catch(FileNotFoundException)
                {
                    // If the metadata file is missing we must create it. We can recover from this simply by having recreated it
                    this._metadataFile.Open(logName, FileMode.OpenOrCreate);
                    created = true;
                }
                catch(SecureEventLogTamperException)
                {
                    this._windowsEventLogger.WriteEventLog(EventLogSource.SecureEventLog, EventId.DataLogCorrupt, LogHelper, null, logName);
                    throw;
                }

                // If we have a new file, then we *may* have log files that need to be restored into the metadata
                if (created)
                {
                    // Recreated metadata starts with no files listed, so the .dlog files still on
                    // disk are registered before LoadLogs.
                    ResolveDirectoryLogFiles();

                    // Load logs will load and verify all files specified in metadata.
                    // The new log file gets created.
                    LoadLogs();
                    // Pick up the end of the log file list or create a random one
                    var lastFilename = this._metadataFile.Logs.LastOrDefault();
                    // Writing continues in the last listed file. If none were found, a random GUID
                    // name is used. ToString gives the name without ".dlog".
                    var logFileName = lastFilename != null ? lastFilename.ToString() : Guid.NewGuid().ToString("D");
                    // The last file loaded above is reopened below, so its loaded entry is dropped
                    // to keep it listed once.
                    if (lastFilename != null)
                    {
                        this._logFiles.Remove(OpenLogFile(lastFilename));
                    }

                    // In the unexpected-close state the file is reopened if it exists, otherwise
                    // created, and an UnexpectedLogClose record is written.
                    NewLogFilePrivate(logFileName, CreatingLogFileState.creatingEventQueueStateUnexpected);
                    // MissingFileEventAlreadyRecorded keeps this notice to one per file name
                    // across repeated openings.
                    WriteMissingFileEvent(this._manager.MetadataFileName);
                }
                else
                {
                    // Retention leaves _logFiles empty, and LoadLogs then rebuilds it from
                    // metadata.
                    ProcessLogFileRetention();
                    
                    // Now load logs as above statement will clear and refresh the LogFiles list.
                    LoadLogs();
                }
            }
            catch (Exception ex)
            {
                this.Close();
                throw new SecureEventLogException("Could not open log " + logName + ": " + ex.Message, ex);
            }
        }

        #region Code Coverage Ignore

        private void ProcessLogFileRetention()
        {
            this.LogHelper?.LogTrace($"ProcessLogFileRetention - Beginning retention processing for {this._logName}");
        
            try
            {
                this.LogHelper?.LogTrace($"ProcessLogFileRetention - Log {this._logName} currently has {this._metadataFile.Logs.Count} logfile(s)");

                // Check age of all log files
                foreach (var logFileInfo in this._metadataFile.Logs)
                {
                    // A failure on one file is logged and the loop moves on, so retention errors
                    // never stop Open.
                    try
                    {
                        var logFileName = logFileInfo.ToString();
                        var fullPathFile = Path.Combine(this._logName, logFileName) + ".dlog";

                        this.LogHelper?.LogTrace($"ProcessLogFileRetention - Retention check: Log {this._logName} logfile {fullPathFile}");

                        var removeLogFile = this.GetLogFileObject();
                        removeLogFile.SetManager(this._manager);
                        removeLogFile.Open(fullPathFile, FileMode.Open);

                        try
                        {
                            removeLogFile.EvaluateRetentionPeriod();
                        }
                        catch (Exception ex)
                        {
                            this.LogHelper?.LogException($"ProcessLogFileRetention - [{this._logName}] Exception occurred while evaluating retention period for log {logFileInfo}", ex);
                        }

                        try
                        {
                            removeLogFile.Close();
                        }
                        catch (Exception ex)
                        {
                            this.LogHelper?.LogException($"ProcessLogFileRetention - [{this._logName}] Exception occurred while closing log {logFileInfo}", ex);
                        }
                    }
                    catch (Exception ex)
                    {
                        this.LogHelper?.LogException($"ProcessLogFileRetention - [{this._logName}] Exception occurred while processing log file {logFileInfo} ", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                this.LogHelper?.LogException($"ProcessLogFileRetention - [{this._logName}] Exception occurred while processing stale log files", ex);
            }

            this.LogHelper?.LogTrace($"ProcessLogFileRetention - Clearing logfile list for {this._logName}");

            // _logFiles is emptied whatever happened above.
            this.ClearLogFileList();

            this.LogHelper?.LogTrace($"ProcessLogFileRetention - Refreshing metadata for {this._logName}");
            this._metadataFile.Refresh(true);

            this.LogHelper?.LogTrace($"ProcessLogFileRetention - Log {this._logName} currently has {this._metadataFile.Logs.Count} logfile(s)");

            // Last chance 
            if (this._metadataFile.Logs.Count == 0)
            {
                // If retention left no files, a rollover file is created so writes have a target.
                // The list is cleared again because LoadLogs rebuilds it.
                this.LogHelper?.LogInfo($"ProcessLogFileRetention - [{this._logName}] Triggering creation of new logfile");
                lock (this.syncObj)
                {
                    this.CreateNewLogFileForRollover();
                }
                this.LogHelper?.LogTrace($"ProcessLogFileRetention - Closing all log files for {this._logName}");

                this.ClearLogFileList();
            }
            else
            {
                foreach (var logFileInfo in this._metadataFile.Logs)
                {
                    var logFileName = logFileInfo.ToString();
                    var fullPathFile = Path.Combine(this._logName, logFileName) + ".dlog";
                    this.LogHelper?.LogTrace($"ProcessLogFileRetention - Post retention check: Log {this._logName} logfile {fullPathFile}");
                }
            }

            this.LogHelper?.LogTrace($"ProcessLogFileRetention - Completed retention processing for {this._logName}");
        }
        #endregion

        private void ClearLogFileList()
        {
            foreach (var lf in this._logFiles)
            {
                lf.Close();
            }
            this._logFiles.Clear();
        }

        /// <summary>
        /// Creates a new log file.
        /// </summary>
        /// <param name="logName">Name of the log.</param>
        public void NewLogFile(string logName)
        {
            NewLogFilePrivate(logName, CreatingLogFileState.creatingEventQueueStateNew);
        }

        /// <summary>
        /// Private new log file in which the internal tracking variable to indicate rollover, a new log file or unexpected log close violation
        /// </summary>
        /// <param name="logName"></param>
        /// <param name="creatingEventQueue"></param>
        private void NewLogFilePrivate(string logName, CreatingLogFileState creatingEventQueue)
        {
            // The path is relative to EventFolderHeirarchy: log "Sys" and name "abc" give
            // "Sys\abc.dlog". The existence check below adds the EventFolderHeirarchy prefix.
            var fullPathFile = Path.Combine(this._logName, logName) + ".dlog";

            var newLogFile = GetLogFileObject();
            // Only the unexpected-close state reuses an existing file. New and rollover files are
            // opened with CreateNew, and CreateNewLogFileForRollover retries a failure under
            // another GUID name.
            newLogFile.SetManager(this._manager);

            // this is where we expect unexpected-type to find the matching file.
            if (creatingEventQueue == CreatingLogFileState.creatingEventQueueStateUnexpected && File.Exists(Path.Combine(this._manager.EventFolderHeirarchy, fullPathFile)))
            {
                // It already exists!
                newLogFile.Open(fullPathFile, FileMode.Open);
            }
            else
            {
                newLogFile.Open(fullPathFile, FileMode.CreateNew);
            }
            // The file must be in the list before the notification is written, because
            // WriteEventPrivate writes to the last entry.
            this._logFiles.Add(newLogFile);
            this._metadataFile.Refresh(false);

            // Construct and write the system notification event to the event queue
            IEventData systemEvent = null;
            // All three states are covered, so systemEvent is never null below.
            switch (creatingEventQueue)
            {
                case CreatingLogFileState.creatingEventQueueStateNew:
                    systemEvent = new SystemNotificationEventRecord(SystemNotificationEventRecordSystemMessageId.NewEventLogFile, null, EventSeverity.Audit, DateTime.Now);
                    break;
                case CreatingLogFileState.creatingLogFileStateRollover:
                    systemEvent = new SystemNotificationEventRecord(SystemNotificationEventRecordSystemMessageId.EventQueueRollover, null, EventSeverity.Audit, DateTime.Now);
                    break;
                case CreatingLogFileState.creatingEventQueueStateUnexpected:
                    systemEvent = new SystemNotificationEventRecord(SystemNotificationEventRecordSystemMessageId.UnexpectedLogClose, null, EventSeverity.Audit, DateTime.Now);
                    break;
            }

            // WriteEventPrivate skips the rollover check. During a rollover, this notice comes
            // before the reason record that Rollover writes.
            WriteEventPrivate(new RawEventData(systemEvent));
        }

        /// <summary>
        /// Opens the log file for reading.
        /// </summary>
        /// <param name="logName">Name of the log file.</param>
        /// <returns></returns>
        public ILogFile OpenLogFile(string logName)
        {
            // Only files already in the loaded list are searched, by full path under
            // EventFolderHeirarchy and ignoring case. Otherwise null is returned and nothing is
            // opened from disk.
            var fullPathFile = Path.Combine(new string[] { this._manager.EventFolderHeirarchy, this._logName, logName }) + ".dlog";
                        
            foreach (var logFile in _logFiles)
            {
                if (logFile.Name.Equals(fullPathFile, StringComparison.InvariantCultureIgnoreCase))
                {
                    return logFile;
                }           
            }

            return null;
        }

        /// <summary>
        /// Opens the log file for reading.
        /// </summary>
        /// <param name="logFileInfo">LogFileInfo object</param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException">logFileInfo</exception>
        public ILogFile OpenLogFile(IMetadataLogFileInfo logFileInfo)
        {
            if (logFileInfo == null)
            {
                throw new ArgumentNullException(nameof(logFileInfo));
            }

            foreach (var logFile in this._logFiles)
            {
                if (logFile != null)
                {
                    // File names are compared without directory or ".dlog" extension, and null
                    // entries are skipped.
                    var logFileName = Path.GetFileNameWithoutExtension(logFile.Name);
                    if (!string.IsNullOrEmpty(logFileName) &&
                            logFileName.Equals(logFileInfo.FileInfoFilename, StringComparison.InvariantCultureIgnoreCase))
                    {
                        return logFile;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Create a new log file for rollover
        /// </summary>
        private void CreateNewLogFileForRollover()
        {
            // Makes up to 100 attempts, each under a fresh GUID name, and any exception counts as
            // a failed attempt. After the last failure a FileNotFoundException is thrown, whatever
            // the cause. The tryCount shown in the log message is zero-based.
            var tryCount = 0u;
            var fileCreated = false;
            var newLogFileName = string.Empty;
            do
            {
                try
                {
                    newLogFileName = Guid.NewGuid().ToString("D");
                    NewLogFilePrivate(newLogFileName, CreatingLogFileState.creatingLogFileStateRollover);
                    fileCreated = true;
                }
                catch (Exception ex)
                {
                    this.LogHelper?.LogDebug($"{nameof(CreateNewLogFileForRollover)} - Failed to create new log file ({tryCount}): {ex.Message}");
                }
                tryCount++;
            }
            while (!fileCreated && tryCount < 100);

            if (!fileCreated)
            {
                throw new FileNotFoundException($"Failed to create new log file for rollover");
            }

            this.LogHelper?.LogDebug($"CreateNewLogFileForRollover - Created new log file: {newLogFileName}");
        }

        /// <summary>
        /// Rolls over an existing log
        /// </summary>
        /// <param name="reason">Reason for the rollover event</param>
        /// <param name="fileName">Name of the file that was found to be corrupt</param>
        /// <param name="offset">Offset within the file of the tampered with data</param>
        public void Rollover(RolloverReason reason = RolloverReason.Manual, string fileName = null, long offset = 0L)
        {
            this.LogHelper?.LogDebug($"Rollover - Entry");
            lock (syncObj)
            {
                // This writes an EventQueueRollover record to the new file. The reason record
                // below follows it in the same file.
                CreateNewLogFileForRollover();

                // Construct the system event for this rollover.
                IEventData systemEvent;
                // Any other reason, such as Manual, RadixError, IOCTLError or InvalidRecord, falls
                // to the default branch and is logged as ComponentInitialization with Warning
                // severity. The reason travels as the 4 bytes from BitConverter, in machine byte
                // order.
                switch (reason)
                {
                    case RolloverReason.NewLogFileCreated:
                    case RolloverReason.MaxLogFileSizeExceeded:
                    case RolloverReason.MaxLogAgeExceeded:
                        systemEvent = new SystemNotificationEventRecord(SystemNotificationEventRecordSystemMessageId.EventLogFileClosed, BitConverter.GetBytes((uint)reason), EventSeverity.Audit);
                        break;
                    case RolloverReason.CorruptLogFileFound:
                        systemEvent = new SystemNotificationCorruptedRecordEventRecord(fileName, offset);
                        break;
                    default:
                        systemEvent = new SystemNotificationEventRecord(SystemNotificationEventRecordSystemMessageId.ComponentInitialization, BitConverter.GetBytes((uint)reason), EventSeverity.Warning);
                        break;
                }

                WriteEventPrivate(new RawEventData(systemEvent));
            }

            this.LogHelper?.LogDebug($"Rollover - Exit");
        }

        /// <summary>
        /// Writes the event.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <exception cref="ArgumentNullException">data</exception>
        public void WriteEvent(RawEventData data)
        {
            if (data == null)
            {
                throw new ArgumentNullException(nameof(data));
            }

            // The rollover check and the write happen under one lock. This keeps another writer
            // from using the last free record slot between the check and the write.
            lock (syncObj)
            {
                // Check for need of rollover
                var rolloverReason = CheckForRollover();

                // Write the event
                if (rolloverReason == RolloverReason.NoReason)
                {
                    try
                    {
                        WriteEventPrivate(data);
                    }
                    catch (SecureEventLogIOCTLException ex)
                    {
                        this.LogHelper?.LogDebug($"{nameof(WriteEvent)} - IOCTL exception occurred: {ex.OpenError}");
                        // Only an IOCTL failure on the first write becomes a rollover. Any other
                        // exception from WriteEventPrivate reaches the caller without one.
                        rolloverReason = RolloverReason.IOCTLError;
                    }
                }

                if (rolloverReason != RolloverReason.NoReason)
                {
                    this.LogHelper?.LogDebug($"{nameof(WriteEvent)} - Rolling for reason: {rolloverReason}");
                    // Rollover takes syncObj again. C# lock is re-entrant on the same thread, so
                    // this does not block.
                    Rollover(rolloverReason);
                    // The retried write is not caught, so a second failure reaches the caller.
                    WriteEventPrivate(data);
                }
            }
        }

        /// <summary>
        /// Checks for rollover.
        /// </summary>
        /// <returns></returns>
        private RolloverReason CheckForRollover()
        {
            // Writes only ever go to the last file in _logFiles, so that is the file checked. Age
            // is not checked here; it is checked only when a log is opened, in ValidateALogFile.
            var logfile = _logFiles.LastOrDefault();
            if (logfile == null)
            {
                this.LogHelper?.LogDebug($"{nameof(CheckForRollover)} - No log files are registered");
                return RolloverReason.NewLogFileCreated;
            }

            if (!logfile.Exists())
            {
                this.LogHelper?.LogDebug($"{nameof(CheckForRollover)} - Current log file is missing");
                return RolloverReason.NewLogFileCreated;
            }

            // Check the size and see if we need to rollover by size.
            var fileInfo = new FileInfo(logfile.Name);
            var fileSize = fileInfo.Length;

            // Only possibly roll over if we have events in this file
            if (fileSize > 0)
            {
                // A size that is not a multiple of RecordLength triggers a RadixError rollover.
                // RecordLength must be non-zero, or the modulo throws DivideByZeroException.
                if ((fileSize % RecordLength) != 0)
                {
                    this.LogHelper?.LogDebug($"{nameof(CheckForRollover)} - Log file contains a non-integral number of records");
                    return RolloverReason.RadixError;
                }

                // Rolls over before a write would pass the cap. With RecordLength 512 and
                // MaxFileSizeInBytes 4096, a 3584-byte file still takes one more record, because
                // 3584 + 512 = 4096 is not over the cap. At 4096 bytes the next record would make
                // 4608, so the log rolls over. An empty file never rolls over here, even if one
                // record is larger than the cap.
                if ((fileSize + RecordLength) > Policy.MaxFileSizeInBytes)
                {
                    this.LogHelper?.LogDebug($"{nameof(CheckForRollover)} - Maximum file size reached");
                    return RolloverReason.MaxLogFileSizeExceeded;
                }
            }

            return RolloverReason.NoReason;
        }

        /// <summary>
        /// Writes the event without synchronization or rollover
        /// </summary>
        /// <param name="data">Data to write to the log</param>
        private void WriteEventPrivate(RawEventData data)
        {
            // With no log file loaded, the event is dropped without error.
            var logfile = this._logFiles.LastOrDefault();
            if (logfile != null)
            {
                // Refresh comes first because the serializer below is built from the file's
                // InitialHash and CurrentEof, and it must use their current values.
                logfile.Refresh();
                // The hash name "SHA256" is the same one used in ReadEvents and ValidateALogFile;
                // all three must match for records to read back.
                var serializer = new SecuredSerializer(this._metadataFile.RecordLength,
                                                       (uint)this._metadataFile.SigningKeyLengthInBytes,
                                                       logfile.InitialHash,
                                                       logfile.CurrentEof,
                                                       this._metadataFile.BcryptRsaSigningKey,
                                                       "SHA256");

                try
                {
                    var signedData = serializer.SignObject(data);
                    logfile.WriteEvent(signedData);
                }
                catch (Exception ex)
                {
                    // Every failure is logged and rethrown unchanged, so WriteEvent can still
                    // catch SecureEventLogIOCTLException.
                    this.LogHelper?.LogException($"{nameof(WriteEventPrivate)} - IOCTL exception occurred:", ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Reads the events into the "Events" dictionary
        /// </summary>
        public void ReadEvents()
        {
            lock (syncObj)
            {
                // Events are rebuilt from scratch on each call, not merged with an earlier read.
                this._events.Clear();
                var count = 0;

                foreach (var lf in this._logFiles)
                {
                    try
                    {
                        lf.SetReadOffset(0);
                        byte[] blob;
                        while ((blob = lf.ReadEvent()) != null)
                        {
                            var serializer = new SecuredSerializer(
                                (uint)this._metadataFile.SigningKeyLengthInBytes, "SHA256");
                            var le = (int)this.RecordLength;

                            // One read may return several records in a blob, so it is cut into
                            // RecordLength slices and trailing bytes shorter than a record are
                            // dropped. For example, 1100 bytes with RecordLength 512 give two
                            // records.
                            var n = blob.Length / le;    // Number of records            
                            for (var i = 0; i < n; i++)
                            {
                                var data = blob.Skip(i * le).Take(le).ToArray();

                                var record = serializer.Deserialize(data);

                                if (record != null)
                                {
                                    this._events.Add($"{(++count):d3}::{lf.Name}", record);
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // A failure stops reading this file, but records already taken from it are
                        // kept. A BadRecordFound record is then written to the last log file
                        // without a rollover check, and reading goes on with the next file.
                        var e = new SystemNotificationEventRecord(SystemNotificationEventRecordSystemMessageId.BadRecordFound, System.Text.Encoding.ASCII.GetBytes($"Event record signature failure"), EventSeverity.Error);
                        WriteEventPrivate(new RawEventData(e));
                    }
                }
            }
        }        

        private bool MissingFileEventAlreadyRecorded(string fileName)
        {
            this.LogHelper?.LogDebug($"Searching for existing missing file event for file {fileName}");
            try
            {
                // The corruption handler is off for this scan, so looking for duplicates cannot
                // cause a rollover.
                var existingLogRecords = GetEventEnumerator(false);
                foreach (var existingRecord in existingLogRecords)
                {                    
                    // ComponentId 0 with MetaDataFileUnexpectedlyClosed marks an earlier
                    // missing-file notice. Its data is the UTF-8 file name written by
                    // WriteMissingFileEvent.
                    if (existingRecord.ComponentId == SecureEventRecord.SystemComponentId && existingRecord.MessageId == (uint)SystemNotificationEventRecordSystemMessageId.MetaDataFileUnexpectedlyClosed)
                    {
                        SecureEventRecord.GetEventObject(Guid.Empty, existingRecord.ComponentId, existingRecord.MessageId, existingRecord.Severity, existingRecord.Timestamp, existingRecord.Data);
                        var dataString = System.Text.Encoding.UTF8.GetString(existingRecord.Data);
                        this.LogHelper?.LogDebug($"Found existing missing file event for file {dataString}");
                        // Names match ignoring case. If the scan throws, the method returns false
                        // and the notice is written again.
                        if (String.Compare(fileName, dataString, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            this.LogHelper?.LogDebug($"Missing file event has matching file name");
                            return true;
                        }                                
                    }
                }
            }
            catch(Exception ex)
            {
                this.LogHelper?.LogException(ex);
            }
            this.LogHelper?.LogDebug($"Matching missing file event was not found");
            return false;
        }

        private bool WriteMissingFileEvent(string fileName)
        {
            this.LogHelper?.LogDebug($"Attempting to write missing file event for file {fileName}");
            //If the event queue given to us was a final and unchanged state,
            //records may have been removed without our knowledge. In this
            //case, lets check to see if we've already recorded this event and
            //if so, ignore. This condition may continue indefinitely and we
            //dont want to keep spewing this event containing the same
            //information to the log.            
            if (MissingFileEventAlreadyRecorded(fileName))
            {
                this.LogHelper?.LogDebug($"Missing file event already recorded for file {fileName}");
                return false;
            }
            byte[] bytes;
            try
            {
                // A null fileName makes GetBytes throw; the notice then carries "BadFilename"
                // instead.
                bytes = System.Text.Encoding.UTF8.GetBytes(fileName);
            }
            catch(Exception ex)
            {
                this.LogHelper?.LogException(ex);
                bytes = System.Text.Encoding.UTF8.GetBytes("BadFilename");
            }            
            var e = new SystemNotificationEventRecord(SystemNotificationEventRecordSystemMessageId.MetaDataFileUnexpectedlyClosed, bytes, EventSeverity.Warning);
            // This goes through WriteEvent, so unlike the other system notices it runs the
            // rollover check and may create a new file first.
            WriteEvent(new RawEventData(e));
            this.LogHelper?.LogDebug($"Missing file event was written to log");
            return true;
        }

        /// <summary>
        /// Resolve any inconsistency between the actual dlog files and the metafile log array.
        /// </summary>
        private void ResolveDirectoryLogFiles()
        {
            var logDirectory = Path.Combine(this._manager.EventFolderHeirarchy, this._logName);

            try
            {
                var searchResult = Directory.EnumerateFiles(logDirectory, "*.dlog");
                foreach (var file in searchResult)
                {
                    ILogFile tempLogFile = null;

                    var fi = new FileInfo(file);
                    var archiveFile = Path.Combine(this._logName, fi.Name);
                    // metaName is used only in messages.
                    var metaName = fi.Name.Substring(0, fi.Name.Length - ".dlog".Length);

                    try
                    {
                        tempLogFile = this.GetLogFileObject();
                        tempLogFile.SetManager(this._manager);
                        // A file that fails to open is logged and skipped. A rollover exception
                        // rolls the log over instead of skipping the file.
                        tempLogFile.Open(archiveFile, FileMode.OpenOrCreate);
                        tempLogFile.Close();
                        this._logFiles.Add(tempLogFile);
                        this._metadataFile.Refresh(false);
                    }
                    catch (SecureEventLogRolloverException ex)
                    {
                        this.Rollover(ex.Reason);
                    }
                    catch(DirectoryNotFoundException ex)
                    {
                        this.LogHelper?.LogException($"Not found existing directory {metaName}:", ex);
                    }
                    catch(FileNotFoundException ex)
                    {
                        this.LogHelper?.LogException($"Not found existing log {metaName}: ", ex);
                    }
                    catch(SecureEventLogException ex)
                    {
                        this.LogHelper?.LogException($"Issue accessing exsting log {metaName}:", ex);
                    }
                    catch (Exception ex)
                    {
                        this.LogHelper?.LogException($"Could not open existing log {metaName}:", ex);
                    }
                    finally
                    {
                        tempLogFile?.Close();
                    }
                }
                // The list built above is thrown away and reloaded from metadata, so only files
                // that metadata now lists remain.
                this.ClearLogFileList();
                this.LoadFilestoList();
            }
            catch(Exception ex)
            {
                // Failures outside a single file, such as DirectoryNotFoundException from
                // EnumerateFiles, are rethrown and fail Open.
                this.LogHelper?.LogDebug($"{nameof(ResolveDirectoryLogFiles)} - Error occurred while processing the log files: " + ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Load each log file found in the metadata file
        /// </summary>
        private void LoadLogs()
        {
            // Confirm the metafile is in sync with the metadata file.
            var currentLogFile = this._metadataFile.Logs.LastOrDefault();
            // Only the last listed file is validated, since writes go to it. The other files are
            // only opened, in LoadFilestoList.
            if (currentLogFile != null)
            {
                var logFile = currentLogFile.ToString();
                var fullPathFile = Path.Combine(this._logName, logFile) + ".dlog";

                ILogFile lf = null;
                try
                {
                    // A missing file is recorded through WriteEvent, which checks for rollover
                    // against whatever _logFiles holds at that moment. If the list is empty, a new
                    // GUID-named file is created first.
                    lf = this.ValidateFiles(fullPathFile);                    
                }
                catch (SecureEventLogRolloverException ex)
                {
                    // The rollover adds a new file before the list is rebuilt below.
                    this.Rollover(ex.Reason);
                }
                catch(DirectoryNotFoundException)
                {
                    // This is a big problem now as we have no file to write to. Log the event.                    
                    WriteMissingFileEvent(logFile);
                }
                catch(FileNotFoundException)
                {
                    // This is a problem. A log file is missing from the
                    // event_queue folder. However, it is in the metadata file.
                    // Log that event and continue.
                    WriteMissingFileEvent(logFile);
                }
                catch (SecureEventLogException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    throw new SecureEventLogException($"Could not open log {currentLogFile}: {ex.Message}", ex);
                }
                finally
                {
                    lf?.Close();
                }
            }
            // The list is rebuilt in metadata order, so its last entry is the current write
            // target. A file that fails to open is left out, with only a debug message.
            ClearLogFileList();
            LoadFilestoList();
        }

        private void LoadFilestoList()
        {
            foreach (var logFileInfo in this._metadataFile.Logs)
            {
                var logFile = logFileInfo.ToString();
                var fullPathFile = Path.Combine(this._logName, logFile) + ".dlog";
                try
                {
                    var loadedLogFile = GetLogFileObject();
                    loadedLogFile.SetManager(this._manager);
                    loadedLogFile.Open(fullPathFile, FileMode.Open);
                    loadedLogFile.Close();
                    this._logFiles.Add(loadedLogFile);
                }
                catch (Exception ex)
                {
                    this.LogHelper?.LogDebug($"Could not open log {logFileInfo}: {ex.Message}");
                }
            }
        }

        
        private void ValidateALogFile(ILogFile lf)
        {
            try
            {
                // Check to verify the first record has not expired
                // NOTE: Only the first record is decoded for ageing purposes
                //  This allows us to discover a rollover event immediately upon opening a log file
                lf.SetReadOffset(0);
                // An empty read, or a first record that does not deserialize, is reported as
                // InvalidRecord, like any other failure here.
                var blob = lf.ReadEvent();

                if (blob == null)
                {
                    this.LogHelper?.LogDebug($"LoadLogs - Error occurred while reading first record");
                    throw new SecureEventLogRolloverException(RolloverReason.InvalidRecord);
                }

                var serializer = new SecuredSerializer((uint)this._metadataFile.SigningKeyLengthInBytes, "SHA256");
                var record = serializer.Deserialize(blob);
                if (record == null)
                {
                    this.LogHelper?.LogDebug($"LoadLogs - Error occurred while deserializing first record");
                    throw new SecureEventLogRolloverException(RolloverReason.InvalidRecord);
                }

                // Age comes from the first record only. A first record at 10:00 with
                // MaxAgeInMinutes 60 causes a rollover when the file is opened after 11:00.
                if (record.Timestamp.AddMinutes(this.Policy.MaxAgeInMinutes) < DateTime.Now)
                {
                    this.LogHelper?.LogDebug($"LoadLogs - Maximum log file age has been exceeded");
                    throw new SecureEventLogRolloverException(RolloverReason.MaxLogAgeExceeded);
                }
            }
            catch (SecureEventLogRolloverException)
            {
                throw;
            }
            catch (Exception ex)
            {
                this.LogHelper?.LogDebug("LoadLogs - exception occurred while processing the record- " + ex.Message);
                throw new SecureEventLogRolloverException(RolloverReason.InvalidRecord);
            }
        }

        private ILogFile ValidateFiles(string filePath)
        {
            var lf = this.GetLogFileObject();
            lf.SetManager(this._manager);
            lf.Open(filePath, FileMode.Open);

            // Applies the same size rules as CheckForRollover, but as exceptions, so the callers
            // can roll over. An empty file skips validation.
            var fileInfo = new FileInfo(lf.Name);
            var fileSize = fileInfo.Length;

            // Only possibly rollover if we have events in this file
            if (fileSize > 0)
            {
                // Verify the log file integrity first
                if ((fileSize % RecordLength) != 0)
                {
                    this.LogHelper?.LogDebug($"LoadLogs - Log file contains a non-integral number of records");
                    throw new SecureEventLogRolloverException(RolloverReason.RadixError);
                }

                if ((fileSize + RecordLength) > Policy.MaxFileSizeInBytes)
                {
                    this.LogHelper?.LogDebug($"LoadLogs - Maximum file size reached");
                    throw new SecureEventLogRolloverException(RolloverReason.MaxLogFileSizeExceeded);
                }

                try
                {
                    ValidateALogFile(lf);
                }
                catch (SecureEventLogRolloverException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    this.LogHelper?.LogDebug("LoadLogs - Error occurred while validating first record: " + ex.Message);
                    throw new SecureEventLogRolloverException(RolloverReason.InvalidRecord);
                }
                finally
                {
                    if (lf != null)
                    {
                        lf.Close();
                        lf = null;
                    }
                }
            }
            // The handle is closed on every path, so this method always returns null.
            if (lf != null)
            {
                lf.Close();
                lf = null;
            }
            return lf;
        }

        /// <summary>
        /// Gets the event enumerator.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<RawEventData> GetEventEnumerator()
        {
            return GetEventEnumerator(true);
        }

        /// <summary>
        /// Gets the event enumerator.
        /// </summary>
        /// <param name="fireCorruptedEvent">if set to <c>true</c> [fire corrupted event].</param>
        /// <returns></returns>
        private IEnumerable<RawEventData> GetEventEnumerator(bool fireCorruptedEvent)
        {
            // Public enumeration passes true and may roll the log over while reading. Internal
            // scans pass false to read without that handler.
            var enumerator = new Torritix.TrustedDevice.SecureEventLog.DataModel.EventQueueEnum(this.LogHelper, this);

            if(fireCorruptedEvent)
            {
                enumerator.CorruptedEvent += (object sender, CorruptedEventFileEventArgs args) =>
                {
                    // Earlier corruption notices are looked up with the handler off, so this
                    // lookup cannot raise the handler again. A rollover happens once per file and
                    // offset, so re-reading the same damaged spot does not add a new file each
                    // time.
                    var existingNotificationRecords = GetEventEnumerator(false).Where(rec => rec.ComponentId == SecureEventRecord.SystemComponentId && rec.MessageId == (uint)SystemNotificationEventRecordSystemMessageId.CorruptedInputToSecureEventLog)
                                                                              .Select(rec => SecureEventRecord.Deserialize(Guid.Empty, rec.Serialize()) as SystemNotificationCorruptedRecordEventRecord);
                    // Names are compared without directory or extension, ignoring case.
                    var fileName = Path.GetFileNameWithoutExtension(args.Filename);
                    foreach (var existingNotificationRecord in existingNotificationRecords)
                    {
                        if (existingNotificationRecord.FileName.Equals(fileName, StringComparison.InvariantCultureIgnoreCase) && existingNotificationRecord.Offset == args.Offset)
                        {
                            return;
                        }
                    }

                    this.Rollover(RolloverReason.CorruptLogFileFound, args.Filename, args.Offset);                
                };
            }
            return enumerator;
        }

        #region IDisposable Support
        private bool _disposedValue = false; // To detect redundant calls

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Close runs only once, and a second Dispose does nothing.
            if (!_disposedValue)
            {
                if (disposing)
                {
                    this.Close();
                }

                _disposedValue = true;
            }
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);            
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
