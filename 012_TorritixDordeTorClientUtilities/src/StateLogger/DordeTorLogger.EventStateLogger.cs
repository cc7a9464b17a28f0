/*
 * Implements the three state-logging calls by writing a prefixed message to the Windows event log
 * and turning any failure into a false result. Each method opens its own EventLog inside a using
 * block, so no handle is shared between calls and nothing needs to be called first. The registry
 * and installer paths map the level argument to an entry type, while the remote command path
 * leaves the type at its default. CommercialStateLogger calls these methods when the EventLog flag
 * is set and ignores their results.
 */
using Torritix.DordeTor.Client.DomainModel;
using System;
using System.Diagnostics;

namespace Torritix.DordeTor.Client.Utilities.StateLogger
{
    /// <summary>
    /// Writes each state as one entry in the Windows event log under the source "DordeTor".
    /// The logOwners argument is not used.
    /// </summary>
    public class EventStateLogger : ISystemStateLogger
    {
        #region Constants
        /// <summary>
        /// Set as the Source of each EventLog created below; WriteEntry writes entries under this
        /// source name.
        /// </summary>
        private const string _eventLogSource = "DordeTor";
        #endregion

        #region Public Method

        /// <summary>
        /// Logs the Registration state
        /// </summary>
        /// <param name="registryStateInfo"></param>
        /// <param name="logOwners"></param>
        /// <param name="logLevel"></param>
        /// <returns></returns>
        public bool LogRegistryState(string registryStateInfo, LogOwners logOwners,
            SystemStateLogLevel logLevel = SystemStateLogLevel.Information)
        {
            Exception exception = null;
            var success = true;
            try
            {
                // A new EventLog is created and disposed on every call, so no handle stays open
                // between calls and concurrent calls do not share an instance.
                using (var eventLog = new EventLog { Source = _eventLogSource })
                {
                    EventLogEntryType logLevelType;
                    // Error maps to an Error entry; Information and every other level map to
                    // Information.
                    switch (logLevel)
                    {
                        case SystemStateLogLevel.Error:
                            logLevelType = EventLogEntryType.Error;
                            break;
                        case SystemStateLogLevel.Information:
                            logLevelType = EventLogEntryType.Information;
                            break;
                        default:
                            logLevelType = EventLogEntryType.Information;
                            break;
                    }
                    // For example, registryStateInfo "Done" at level Error writes an Error entry
                    // reading "Registration State : Done".
                    eventLog.WriteEntry("Registration State : " + registryStateInfo, logLevelType);
                }
            }
            catch (Exception ex)
            {
                // The exception is kept only to set the result; it is neither logged nor rethrown,
                // so a failure shows up only as a false return.
                exception = ex;
            }
            if (exception != null)//Whether we found any exception
                success = false;
            return success;
        }

        /// <summary>
        /// Logs the RemoteCommand State
        /// </summary>
        /// <param name="remoteCommandStateInfo"></param>
        /// <param name="logOwners"></param>
        /// <param name="logLevel"></param>
        /// <returns></returns>
        public bool LogRemoteCommandState(string remoteCommandStateInfo, LogOwners logOwners,
            SystemStateLogLevel logLevel = SystemStateLogLevel.Information)
        {
            var success = true;
            Exception exception = null;
            try
            {
                using (var eventLog = new EventLog { Source = _eventLogSource })
                {
                    // This overload takes no entry type, so logLevel is not applied and the entry
                    // gets Information, the overload's default type.
                    eventLog.WriteEntry("Remote commmand State  : " + remoteCommandStateInfo);
                }
            }
            catch (Exception ex)
            {
                exception = ex;
            }
            if (exception != null)//Whether we found any exception
                success = false;
            return success;
        }

        /// <summary>
        /// Logs the Installer state
        /// </summary>
        /// <param name="installationState"></param>
        /// <param name="logOwners"></param>
        /// <param name="logLevel"></param>
        /// <returns></returns>
        public bool LogInstallerState(string installationState, LogOwners logOwners,
            SystemStateLogLevel logLevel = SystemStateLogLevel.Information)
        {
            var success = true;
            Exception exception = null;
            try
            {
                // Same open, map and write steps as LogRegistryState, with the same level mapping.
                using (var eventLog = new EventLog { Source = _eventLogSource })
                {
                    EventLogEntryType logLevelType;
                    switch (logLevel)
                    {
                        case SystemStateLogLevel.Error:
                            logLevelType = EventLogEntryType.Error;
                            break;
                        case SystemStateLogLevel.Information:
                            logLevelType = EventLogEntryType.Information;
                            break;
                        default:
                            logLevelType = EventLogEntryType.Information;
                            break;
                    }
                    eventLog.WriteEntry("Registration State : " + installationState, logLevelType);
                }
            }
            catch (Exception ex)
            {
                exception = ex;
            }
            // True only when the EventLog was created and the entry written without an exception.
            if (exception != null)//Whether we found any exception
                success = false;
            return success;
        }
        #endregion
    }
}
