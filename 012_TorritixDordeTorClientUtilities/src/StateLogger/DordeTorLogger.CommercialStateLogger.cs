/*
 * Sends one state message to up to three logging targets chosen by a flags value, so a caller can
 * log to the DordeTor log, the event log, WMI, or any mix of them in one call. The constructor
 * builds one instance of each target, and every public method reuses them. The three methods share
 * the same switch layout and differ only in which target method they forward to. Each target gets
 * the text, the full flags value and the level unchanged. The switch tests whole combinations
 * rather than single bits, so a value matching none of them reaches no target.
 */
using Torritix.DordeTor.Client.DomainModel;

namespace Torritix.DordeTor.Client.Utilities.StateLogger
{
    public class CommercialStateLogger : ISystemStateLogger
    {
        #region Private Variables
        /// <summary>
        /// Each target is created once in the constructor and reused by all three methods; these
        /// three fields are the class's only state.
        /// </summary>
        private readonly LogWrapper _logWrapper;
        /// <summary>
        /// This target catches its own exceptions and reports them as false, a result the methods
        /// here discard.
        /// </summary>
        private readonly EventStateLogger _eventStateLogger;
        private readonly WmistateLogger _wmiStateLogger;
        #endregion

        #region Constructor
        public CommercialStateLogger()
        {
            // Built here, so a CommercialStateLogger always holds one of each target even when a
            // call uses only one of them.
            _logWrapper = new LogWrapper();
            _eventStateLogger = new EventStateLogger();
            _wmiStateLogger = new WmistateLogger();
        }
        #endregion

        #region Public Method
        /// <summary>
        /// Logs the registration state
        /// </summary>
        /// <param name="registryStateInfo"></param>
        /// <param name="logOwners"></param>
        /// <param name="logLevel"></param>
        /// <returns></returns>
        public bool LogRegistryState(string registryStateInfo, LogOwners logOwners,
            SystemStateLogLevel logLevel = SystemStateLogLevel.Information)
        {
            // Becomes false only in the default branch, so true means the flags value was one of
            // the recognised combinations, not that any target wrote successfully.
            var success = true;
            // Case labels are whole values, not bit tests: for example, WMIState | DordeTor calls
            // the WMI target and then LogWrapper, and the event log is skipped.
            switch (logOwners)
            {
                case LogOwners.DordeTor:
                    // Each target is handed the full logOwners value, not only the flag that
                    // selected it.
                    _logWrapper.LogRegistryState(registryStateInfo, logOwners, logLevel);
                    break;
                case LogOwners.EventLog:
                    _eventStateLogger.LogRegistryState(registryStateInfo, logOwners, logLevel);
                    break;
                // For a given combination, the targets are always called in the same order: WMI
                // first, then the event log, then the DordeTor log.
                case LogOwners.EventLog | LogOwners.DordeTor:
                    _eventStateLogger.LogRegistryState(registryStateInfo, logOwners, logLevel);
                    _logWrapper.LogRegistryState(registryStateInfo, logOwners, logLevel);
                    break;
                case LogOwners.WMIState:
                    _wmiStateLogger.LogRegistryState(registryStateInfo, logOwners, logLevel);
                    break;
                case LogOwners.WMIState | LogOwners.DordeTor:
                    _wmiStateLogger.LogRegistryState(registryStateInfo, logOwners, logLevel);
                    _logWrapper.LogRegistryState(registryStateInfo, logOwners, logLevel);
                    break;
                case LogOwners.WMIState | LogOwners.EventLog:
                    _wmiStateLogger.LogRegistryState(registryStateInfo, logOwners, logLevel);
                    _eventStateLogger.LogRegistryState(registryStateInfo, logOwners, logLevel);
                    break;
                // Nothing here catches exceptions, so if a target throws, the call ends there and
                // the targets after it in the case are not reached.
                case LogOwners.WMIState | LogOwners.EventLog | LogOwners.DordeTor:
                    _wmiStateLogger.LogRegistryState(registryStateInfo, logOwners, logLevel);
                    _eventStateLogger.LogRegistryState(registryStateInfo, logOwners, logLevel);
                    _logWrapper.LogRegistryState(registryStateInfo, logOwners, logLevel);
                    break;
                // Any value equal to none of the seven combinations, such as one with a bit
                // outside these three flags, lands here: no target is called and false is
                // returned.
                default:
                    success = false;
                    break;
            }
            return success;
        }

        /// <summary>
        /// Logs the remote command state
        /// </summary>
        /// <param name="remoteCommandStateInfo"></param>
        /// <param name="logOwners"></param>
        /// <param name="logLevel"></param>
        /// <returns></returns>
        public bool LogRemoteCommandState(string remoteCommandStateInfo, LogOwners logOwners,
            SystemStateLogLevel logLevel = SystemStateLogLevel.Information)
        {
            var success = true;
            // Same dispatch as LogRegistryState; a new flag must get its combinations in all three
            // switches, or values using it fall to default and return false.
            switch (logOwners)
            {
                case LogOwners.DordeTor:
                    _logWrapper.LogRemoteCommandState(remoteCommandStateInfo, logOwners, logLevel);
                    break;
                case LogOwners.EventLog:
                    _eventStateLogger.LogRemoteCommandState(remoteCommandStateInfo, logOwners, logLevel);
                    break;
                case LogOwners.EventLog | LogOwners.DordeTor:
                    _eventStateLogger.LogRemoteCommandState(remoteCommandStateInfo, logOwners, logLevel);
                    _logWrapper.LogRemoteCommandState(remoteCommandStateInfo, logOwners, logLevel);
                    break;
                case LogOwners.WMIState:
                    _wmiStateLogger.LogRemoteCommandState(remoteCommandStateInfo, logOwners, logLevel);
                    break;
                case LogOwners.WMIState | LogOwners.DordeTor:
                    _wmiStateLogger.LogRemoteCommandState(remoteCommandStateInfo, logOwners, logLevel);
                    _logWrapper.LogRemoteCommandState(remoteCommandStateInfo, logOwners, logLevel);
                    break;
                case LogOwners.WMIState | LogOwners.EventLog:
                    _wmiStateLogger.LogRemoteCommandState(remoteCommandStateInfo, logOwners, logLevel);
                    _eventStateLogger.LogRemoteCommandState(remoteCommandStateInfo, logOwners, logLevel);
                    break;
                case LogOwners.WMIState | LogOwners.EventLog | LogOwners.DordeTor:
                    _wmiStateLogger.LogRemoteCommandState(remoteCommandStateInfo, logOwners, logLevel);
                    _eventStateLogger.LogRemoteCommandState(remoteCommandStateInfo, logOwners, logLevel);
                    _logWrapper.LogRemoteCommandState(remoteCommandStateInfo, logOwners, logLevel);
                    break;
                default:
                    // Unrecognised flags here also return false without writing anything, matching
                    // the other two methods.
                    success = false;
                    break;
            }
            return success;
        }

        /// <summary>
        /// Logs the installer state
        /// </summary>
        /// <param name="installationState"></param>
        /// <param name="logOwners"></param>
        /// <param name="logLevel"></param>
        /// <returns></returns>
        public bool LogInstallerState(string installationState, LogOwners logOwners,
            SystemStateLogLevel logLevel = SystemStateLogLevel.Information)
        {
            var success = true;
            // Forwards to each target's LogInstallerState with the same combinations and call
            // order as the other two methods.
            switch (logOwners)
            {
                case LogOwners.DordeTor:
                    _logWrapper.LogInstallerState(installationState, logOwners, logLevel);
                    break;
                case LogOwners.EventLog:
                    _eventStateLogger.LogInstallerState(installationState, logOwners, logLevel);
                    break;
                case LogOwners.EventLog | LogOwners.DordeTor:
                    _eventStateLogger.LogInstallerState(installationState, logOwners, logLevel);
                    _logWrapper.LogInstallerState(installationState, logOwners, logLevel);
                    break;
                case LogOwners.WMIState:
                    _wmiStateLogger.LogInstallerState(installationState, logOwners, logLevel);
                    break;
                case LogOwners.WMIState | LogOwners.DordeTor:
                    _wmiStateLogger.LogInstallerState(installationState, logOwners, logLevel);
                    _logWrapper.LogInstallerState(installationState, logOwners, logLevel);
                    break;
                case LogOwners.WMIState | LogOwners.EventLog:
                    _wmiStateLogger.LogInstallerState(installationState, logOwners, logLevel);
                    _eventStateLogger.LogInstallerState(installationState, logOwners, logLevel);
                    break;
                case LogOwners.WMIState | LogOwners.EventLog | LogOwners.DordeTor:
                    _wmiStateLogger.LogInstallerState(installationState, logOwners, logLevel);
                    _eventStateLogger.LogInstallerState(installationState, logOwners, logLevel);
                    _logWrapper.LogInstallerState(installationState, logOwners, logLevel);
                    break;
                default:
                    // An unmatched value skips all targets, so the caller gets false before
                    // anything is written.
                    success = false;
                    break;
            }
            return success;
        }
        #endregion
    }
}
