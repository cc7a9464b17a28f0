using System;
using System.Collections.Generic;
using System.IO;
using Torritix.TrustedDevice.Common;
using Torritix.TrustedDevice.Common.Constants;
using Torritix.TrustedDevice.Common.Interfaces;
using Torritix.TrustedDevice.SecureEventLog.Constants;
using Torritix.TrustedDevice.SecureEventLog.Interfaces;
using Torritix.TrustedDevice.SelCrypt;
using Torritix.TrustedDevice.SelCrypt.Interfaces;

namespace Torritix.TrustedDevice.SecureEventLog
{
    /// <summary>
    /// This class implements a log manager object.
    /// </summary>
    public class LogManager : ILogManager, IDisposable
    {
        /// <summary>
        /// Default name, replaced when the constructor receives a non-null metadataFilename.
        /// </summary>
        private readonly string _metadataFilename = "DTDSEL_89sw9yyg.MDAT";
        private readonly string _eventFolderHeirarchy;
        private string SecureStoragePath => _secureStoragePath ??
                                            Path.Combine(SecureLogConfig.TorritixDataFolder, "TrustedDevice", "SecureEventLog", "logdata.xml");
        /// <summary>
        /// Earlier storage locations, passed to secure storage as its rename file list alongside
        /// SecureStoragePath.
        /// </summary>
        private string[] OldSecureStoragePaths => new[]
        {
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Torritix", "SecureEventLog", "logdata.xml")
        };
        private readonly string _secureStoragePath;
        public const string SecureStorageConfigName = "SecureStorageObject";
        private readonly Dictionary<string, object> _configData;
        private readonly IWindowsEventLogger _windowsEventLogger;
        private ISecureStorage _secureStorage;
        /// <summary>
        /// Stays null unless the driver returns a key. IsSecured depends only on this.
        /// </summary>
        private readonly byte[] _publicKey = null;

        /// <summary>
        /// Public instance-specific configuration values exposed read-only.
        /// </summary>
        public Dictionary<string, object> ConfigData => _configData;

        /// <summary>
        /// ILogHelper exposed read-only for logging.
        /// </summary>
        public ILogHelper LogHelper { get; private set; }

        /// <summary>
        /// Instance of an ISecureEventLogPolicy object for retrieving policy values.
        /// </summary>
        public StaticPolicy.ISecureEventLogPolicy Policy { get; private set; }

        /// <summary>
        /// MetadataFile name exposed read-only.
        /// </summary>
        public string MetadataFileName => _metadataFilename;

        /// <summary>
        /// EventFolderHeirarchy, exposed read-only.
        /// </summary>
        public string EventFolderHeirarchy => _eventFolderHeirarchy ?? SecureLogConfig.EventLogFolder;

        /// <summary>
        /// SecureStorage, exposed read-only.
        /// </summary>
        public ISecureStorage SecureStorage => _secureStorage;

        /// <summary>
        /// Public key, exposed read-only.
        /// </summary>
        public byte[] PublicKey => _publicKey;

        /// <summary>
        /// Indicates if the SEL instance is secured, exposed read-only.
        /// </summary>
        public bool IsSecured => _publicKey != null;

        /// <summary>
        /// Main constructor for a LogManager.
        /// </summary>
        /// <param name="agent">Torritix.Client.Framework agent.</param>
        /// <param name="windowsEventLogger">Torritix.TrustedDevice.Common.Interfaces windows event logger.</param>
        /// <param name="logHelper">Torritix.TrustedDevice.Common logging helper class.</param>
        /// <param name="logPolicy">Secure Event Log policy instance.</param>
        /// <param name="metadataFilename">Optional name of a metadata file for metatdata.</param>
        /// <param name="eventFolder">Optional pathname of a folder to use for event logger files.</param>
        /// <param name="secureStoragePath">Optional pathname of a folder for secured data storage.</param>
        /// <param name="configData">Optional config data update.</param>
        public LogManager(Torritix.Client.Framework.Interfaces.IAgent agent, IWindowsEventLogger windowsEventLogger, ILogHelper logHelper, StaticPolicy.ISecureEventLogPolicy logPolicy,
            string metadataFilename = null, string eventFolder = null, string secureStoragePath = null, Dictionary<string, object> configData = null)
        {
            _windowsEventLogger = windowsEventLogger;
            LogHelper = logHelper;
            Policy = logPolicy;

            if (metadataFilename != null)
            {
                _metadataFilename = metadataFilename;
            }

            if (eventFolder != null)
            {
                _eventFolderHeirarchy = eventFolder;
            }

            if (secureStoragePath != null)
            {
                // The argument is a folder. The file name logdata.xml is always appended to it.
                _secureStoragePath = Path.Combine(secureStoragePath, "logdata.xml");
            }

            // some authorities may simply pass in overrides directly instead of accessing the underlying
            // secure store.
            _configData = configData;
            // _configData keeps the caller's dictionary, or null when none was given. The local
            // configData built below is used only for Initialize, so ConfigData returns null in
            // that case.
            if (configData == null)
            {
                // use secure storage for the sel keys
                IDataStorage xmlStorage = new XmlDataStorage();
                // Built before the dictionary, because its parameter names are used as the
                // dictionary keys.
                _secureStorage = new SecureStorage(agent, logHelper?.Instance, false);

                // set up config data
                configData = new Dictionary<string, object>
                {
                    [_secureStorage.StorageParameterName] = xmlStorage,
                    [_secureStorage.StorageOpenString] = SecureStoragePath,
                    [_secureStorage.RenameFileListString] = OldSecureStoragePaths
                };
            }

            // A SecureStorage object supplied in configData replaces the one built above. Callers
            // who pass their own configData must include this entry, because otherwise
            // _secureStorage is not assigned here.
            if (configData.ContainsKey(SecureStorageConfigName))
            {
                _secureStorage = (ISecureStorage)configData[SecureStorageConfigName];
            }

            _secureStorage.Initialize(configData);

            // last, but not least, try to get the server community key
            try
            {
                // Any failure reading the key leaves _publicKey null. The manager then runs
                // unsecured instead of failing construction.
                _publicKey = DriverInterface.DriverInfo.CommKey;
            }
            catch (Exception)
            {
                // nothing to do here, we will be unsecured
            }
        }

        /// <summary>
        /// Checks for the existence of a named log in the underlying host.
        /// It is expected that the log is not normally open at the time of the check, by the 
        ///     process making the call.
        /// </summary>
        /// <param name="logName">Name of the log to check (without any extension)</param>
        /// <returns>True of the named log exists, false otherwise</returns>
        public bool LogExists(string logName)
        {
            // A log is a folder named after the log, so existence is checked on the directory.
            return Directory.Exists(Path.Combine(EventFolderHeirarchy, logName));
        }

        /// <summary>
        /// Delete a log in the underlying host.
        /// It is expected that the log is not normally open at the time the delete
        ///     is called by the process making the call.
        /// </summary>
        /// <param name="logName">Name of the log to be deleted (without any extension)</param>
        public void Delete(string logName)
        {
            // Metadata is removed before the folder. If a later step throws, the metadata is
            // already gone while files or stored keys may remain.
            MetadataFile.Delete(this, logName);
            string logFolder = Path.Combine(EventFolderHeirarchy, logName);

            try
            {
                // delete all files in the log folder
                foreach (string f in Directory.EnumerateFiles(logFolder))
                {
                    try
                    {
                        File.Delete(f);
                    }
                    catch (Exception ex)
                    {
                        LogHelper?.LogException("Exception occured while deleting the file", ex);
                        throw;
                    }
                }

                // Not recursive: this throws if the folder still holds subfolders, since only
                // top-level files were deleted above.
                Directory.Delete(logFolder);
                // Stored data for the log is removed last, only after the folder is gone.
                SecureStorage.DeleteData(logName);
            }
            catch (DirectoryNotFoundException exd)
            {
                LogHelper?.LogException("Directory not found", exd);
                throw;
            }
            catch (Exception ex)
            {
                LogHelper?.LogException("Exception occured while deleting the directory " + logFolder + " :", ex);
                throw;
            }
        }

        /// <summary>
        /// Create a log in the underlying host with the given attribute dictionary.
        /// It is expected that the named log does not normally exist, and will be expected to be to be
        ///     open and accessible by the calling process after the call is completed.
        /// </summary>
        /// <param name="logName">Name of the log to be created (without any extension)</param>
        /// <param name="properties">Dictionary of attributes to apply to the metadata for the log</param>
        /// <returns>A valid ISecureLog instance if succeeded.  The Log API calls will throw an exception if calls fail.</returns>
        public ISecureLog Create(string logName, Dictionary<string, object> properties)
        {
            // Create throws on failure, so any instance returned has been created.
            SecureLog secureLog = new SecureLog(_windowsEventLogger, LogHelper, Policy);
            ((ISecureLog)secureLog).Create(this, logName, properties);
            return secureLog;
        }

        /// <summary>
        /// Open a named log in the underlying host with the given attribute dictionary.
        /// It is expected that the named log normally exists.  The log may not be open to write at the time of the call,
        ///     if the returned ISecureLog was not created, and if the passed in dictionary indicates that this is the case.
        /// </summary>
        /// <param name="logName">Name of the log to be opened (without any extension)</param>
        /// <param name="properties">Dictionary of attributes to apply to the metadata for the log</param>
        /// <returns>A valid ISecureLog instance if succeeded.  The Log API calls will throw an exception if calls fail.</returns>
        public ISecureLog Open(string logName, Dictionary<string, object> properties)
        {
            SecureLog secureLog = new SecureLog(_windowsEventLogger, LogHelper, Policy);
            ((ISecureLog)secureLog).Open(this, logName, properties);
            return secureLog;
        }

        #region IDisposable Support
        private bool _disposedValue = false; // To detect redundant calls

        /// <summary>
        /// Protected internal Dispose override, per Microsoft IDisposable support.
        /// </summary>
        /// <param name="disposing">True if disposing, false otherwise.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                if (disposing)
                {
                    if (_secureStorage != null)
                    {
                        // This also disposes a SecureStorage object supplied by the caller through
                        // configData, so the manager owns it.
                        _secureStorage.Dispose();
                        _secureStorage = null;
                    }
                }
                _disposedValue = true;
            }
        }

        /// <summary>
        /// Public Dispose method, as per Microsoft IDisposable support.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
