using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Management;
using System.Runtime.Versioning;
using System.Text.Json;
using Torritix.DordeTor.Client.DomainModel;
using Torritix.DordeTor.Client.DomainModel.AddLogger;
using Torritix.DordeTor.Client.Logger;

namespace Torritix.DordeTor.Client.Utilities.StateLogger
{
    /// <summary>
    /// Stores registration and remote command state as instances of classes in the
    /// root\DordeTor management namespace. Every call needs that namespace and its classes to
    /// exist on the machine.
    /// </summary>
    [ExcludeFromCodeCoverage(Justification = "WMI code requiring a physical device to test.")]
    [SupportedOSPlatform("windows")]
    public class WmistateLogger : ISystemStateLogger
    {
        private static readonly ILogger logger = LogManager.GetLogger(typeof(WmistateLogger));
        private const string Scope = @"root\DordeTor";
     
        private const string RegistrationWmiClassName = "DSA_RegistrationInformation";
        private const string RemoteActionWmiClassName = "DSA_RemoteAction";
        /// <summary>
        /// To maintain a maximum of 10 rows in the WMI class.
        /// </summary>
        private const int RemoteActionMaxRowCount = 10;

        /// <summary>
        /// Logs the registration state details in wmi class
        /// </summary>
        /// <param name="registryStateInfo">Registration status information in string format</param>
        /// <param name="logLevel">Log level</param>
        /// <returns>True if logged successfully or else false</returns>
        public bool LogRegistryState(string registryStateInfo, LogOwners logOwners, SystemStateLogLevel logLevel = SystemStateLogLevel.Information)
        {

            // This method returns false on any failure, including bad JSON, a missing namespace or
            // a failed Put, and logs only the exception message.
            bool executionStatus = true;
            try
            {
                // JSON "null" deserializes to null, and the InstanceID access below then throws
                // into the catch.
                RegistryStateInfo registryStateDetails = JsonSerializer.Deserialize<RegistryStateInfo>(registryStateInfo);

                string queryText = "Select * from DSA_RegistrationInformation";
                using (ManagementObjectCollection managementObjCol = new ManagementObjectSearcher(Scope, queryText).Get())
                {
                    if (managementObjCol?.Count> 0)
                    {
                        logger.Debug("Existing registration entry found.");
                        // The match is on InstanceID, ignoring case. If instances exist but none
                        // matches this device, no new one is created and the call still returns
                        // true.
                        ManagementObject manageObj = managementObjCol.Cast<ManagementObject>().FirstOrDefault(x => string.Equals(Convert.ToString(x["InstanceID"]), registryStateDetails.InstanceID, StringComparison.OrdinalIgnoreCase));
                        if (manageObj != null)
                        {
                            
                            UpdateRegistrationFailureStatus(registryStateDetails, manageObj);
                        }
                        else
                        {
                            logger.Warning("Entry not found for device in WMI.");
                        }
                    }
                    else
                    {
                        logger.Debug("Existing registration entry not found.");
                       
                        // An instance is created only when the class holds none at all. The
                        // InstanceID must be set before Put so the new row identifies this device.
                        ManagementObject manageObj = new ManagementClass(Scope, RegistrationWmiClassName, null).CreateInstance(); 
                        if (manageObj != null)
                        {
                            manageObj["InstanceID"] = registryStateDetails.InstanceID;
                          
                            UpdateRegistrationFailureStatus(registryStateDetails, manageObj);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error("Exception occured while Log Registry State : " + ex.Message);
                executionStatus = false;
            }

            return executionStatus;
        }

        /// <summary>
        /// Log remote command state details in WMI class(Telemetry).
        /// Only the last ten records will be in class.
        /// </summary>
        /// <param name="remoteCommandStateInfo">Remote command object in string format</param>
        /// <param name="logLevel">Log level</param>
        /// <returns>True if logged successfully or else false</returns>
        [ExcludeFromCodeCoverage]
        public bool LogRemoteCommandState(string remoteCommandStateInfo, LogOwners logOwners, SystemStateLogLevel logLevel = SystemStateLogLevel.Information)
        {
            // Failures are swallowed and reported only as false, without being logged.
            Exception? exception = null;

            bool executionStatus = true;
            try
            {
                string queryText = "Select * from DSA_RemoteAction";
                // This collection is not disposed, unlike the one in LogRegistryState.
                ManagementObjectCollection managementObjCol = new ManagementObjectSearcher(Scope, queryText).Get();
                if (managementObjCol?.Count > 0)
                {
                    // When rows exist, a new row is added alongside them.
                    ManagementObject? manageObj = new ManagementClass(Scope, RemoteActionWmiClassName, null).CreateInstance();
                    if (manageObj != null)
                    {
                        UpdateRemoteActiontatus(remoteCommandStateInfo, manageObj);
                    }

                    // The query is run again after the update. Rows are sorted by DtVersion as an
                    // object, so that value must be comparable for the oldest to come first. Only
                    // one row is deleted per call, so a count above 11 shrinks by one each time.
                    var managementObjects = new ManagementObjectSearcher(Scope, queryText).Get().Cast<ManagementObject>().OrderBy(obj => obj["DtVersion"]).ToList();
                    // With a maximum of 10, the delete happens only when there are 11 or more
                    // rows.
                    if (managementObjects.Count > RemoteActionMaxRowCount)
                    {
                        // Delete the oldest entry.
                        managementObjects[0].Delete();
                    }
                }
                else
                {
                    // The class is empty, so its first row is created.
                    ManagementObject manageObj = new ManagementClass(Scope, RemoteActionWmiClassName, null).CreateInstance();
                    if (manageObj != null)
                    {
                        UpdateRemoteActiontatus(remoteCommandStateInfo, manageObj);
                    }
                }
            }
            catch (Exception ex)
            {
                exception = ex;
            }
            if (exception != null)
                executionStatus = false;
            return executionStatus;
        }
        
        /// <summary>
        /// Update registration failure details in wmi
        /// </summary>
        /// <param name="registryStateDetails"></param>
        /// <param name="managementObj"></param>
        [ExcludeFromCodeCoverage]
        private static void UpdateRegistrationFailureStatus(RegistryStateInfo registryStateDetails, ManagementObject managementObj)
        {
            // Every call records the registration as not done, and the time and status code both
            // come from the supplied info. Time is converted to the DMTF datetime text the
            // management store expects.
            logger.Info("Updating registration failure status code : " + registryStateDetails.StatusCode);
            managementObj["IsRegistrationDone"] = false;
            managementObj["RegistrationTime"] = ManagementDateTimeConverter.ToDmtfDateTime(registryStateDetails.Time);
            managementObj["RegistrationErrorCode"] = registryStateDetails.StatusCode;
            managementObj.Put();
        }

        /// <summary>
        /// Installer state is not written to the management store here, and the method always
        /// reports success.
        /// </summary>
        public bool LogInstallerState(string installationState, LogOwners logOwners, SystemStateLogLevel logLevel = SystemStateLogLevel.Information)
        {
            return true;
        }

        /// <summary>
        /// Update remote action status in wmi
        /// </summary>
        /// <param name="statusMessage"></param>
        /// <param name="remoteActionMgmtObject"></param>
        private static void UpdateRemoteActiontatus(string statusMessage, ManagementObject remoteActionMgmtObject)
        {
            // This throws if the JSON is "null" or invalid. The caller's catch turns that into a
            // false result.
            RemoteCommandStateInfo? remoteActionObject = JsonSerializer.Deserialize<RemoteCommandStateInfo>(statusMessage);
            // DtVersion must be set, since the trimming in LogRemoteCommandState orders rows by
            // it.
            remoteActionMgmtObject["DtVersion"] = remoteActionObject.DtVersion;
            remoteActionMgmtObject["CommandName"] = remoteActionObject.CommandName;
            remoteActionMgmtObject["CommandSource"] = remoteActionObject.CommandSource;
            remoteActionMgmtObject["StatusCode"] = remoteActionObject.StatusCode;
            remoteActionMgmtObject["FileToken"] = remoteActionObject.FileToken;
            remoteActionMgmtObject["StartTime"] = remoteActionObject.StartTime;
            remoteActionMgmtObject["EndTime"] = remoteActionObject.EndTime;
            remoteActionMgmtObject.Put();
        }
    }
}
