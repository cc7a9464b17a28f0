/*
 * Reads, validates, restores and deletes Windows restore points through the WMI SystemRestore
 * class on the local machine, with a native Srclient.dll call for deletion. Each WMI method builds
 * a fresh scope and path with Initialize, opens the class, and turns exceptions into a log line
 * and a fallback value (0, -1, false or an empty list) rather than throwing. The description
 * lookup in GetSystemRestoreCollection is shared by the sequence-number query and the validity
 * check, so both match restore points by exact description.
 */
using Torritix.DordeTor.Client.Logger;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;

namespace Torritix.DordeTor.Client.Utilities
{
    /// <summary>
    /// Utility class to handle system restore points
    /// </summary>
    [SupportedOSPlatform("windows")]
    [ExcludeFromCodeCoverage(Justification = "We need restore points on the box to test this class")]
    public class SystemRestore : ISystemRestore
    {
        /// <summary>
        /// Logger
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetLogger(typeof(SystemRestore));

        /// <summary>
        /// Restore system wmi constant
        /// </summary>
        private const string Restore = nameof(Restore);

        /// <summary>
        /// Restore system wmi constant
        /// </summary>
        private const string SequenceNumber = nameof(SequenceNumber);

        /// <summary>
        /// Return value wmi constant
        /// </summary>
        private const string ReturnValue = nameof(ReturnValue);

        /// <summary>
        /// System restore collection wmi constant
        /// </summary>
        private const string Description = nameof(Description);

        /// <summary>
        /// Get sequence number for existing system restore description
        /// </summary>
        /// <param name="description">restore point description</param>
        /// <returns>Restore point sequence number</returns>
        public uint GetRestorePointSequenceNumber(string description)
        {
            // Stays 0 when no restore point has the description or when any step throws, so
            // callers receive 0 in both cases.
            uint sequenceNumber = 0;

            try
            {
                IEnumerable<ManagementObject> systemRestorePoints = GetSystemRestoreCollection(description);
                if (systemRestorePoints == null || !systemRestorePoints.Any()) return sequenceNumber;

                // Takes the last matching instance in the order WMI returned them. The property
                // value is unboxed straight to uint, so a value of any other boxed type throws
                // InvalidCastException, which the general catch logs.
                sequenceNumber = (uint)systemRestorePoints.LastOrDefault()?.Properties[SequenceNumber].Value;
                Logger.Debug($"Restore point sequence number is {sequenceNumber}");
            }
            catch (ManagementException ex)
            {
                Logger.Error("An error occurred while trying to execute GetRestorePointSequenceNumber: " + ex.Message);
            }
            catch (Exception ex)
            {
                Logger.Error("An exception occurred while trying to execute GetRestorePointSequenceNumber: " + ex.Message);
            }

            return sequenceNumber;
        }

        /// <summary>
        /// Restore the system based on the restore point.
        /// </summary>
        /// <param name="restoreId">Restore point ID</param>
        /// <returns>0 for success and other for failure.</returns>
        [ExcludeFromCodeCoverage]
        public int RestoreSystem(int restoreId)
        {
            // Scope and path are built outside the try, so the catches cover only the class access
            // and the method call.
            Initialize(out var managementScope, out var managementPath);
            try
            {
                using (var mgmtClass = new ManagementClass(managementScope, managementPath, new ObjectGetOptions()))
                {
                    // Restore is invoked only when at least one restore point instance exists;
                    // otherwise execution falls through to -1.
                    if (mgmtClass.GetInstances().Count > 0)
                    {
                        // ManagementClass derives from ManagementObject, so the cast is an upcast
                        // and Restore is called on the class object itself, with the requested
                        // sequence number as its set input.
                        ManagementBaseObject methodInParam = ((ManagementObject)mgmtClass).GetMethodParameters(Restore);
                        methodInParam[SequenceNumber] = restoreId;
                        ManagementBaseObject methodOuputParam = ((ManagementObject)mgmtClass).InvokeMethod(Restore, methodInParam, null);

                        if (methodOuputParam != null)
                        {
                            // The ReturnValue output parameter is converted to int and returned
                            // unchanged.
                            return Convert.ToInt32(methodOuputParam[ReturnValue]);
                        }
                    }
                }
            }
            catch (ManagementException ex)
            {
                Logger.Error("An error occurred while trying to execute RestoreSystem : " + ex.Message);
            }
            catch (Exception ex)
            {

                Logger.Error("An exception occurred while trying to execute RestoreSystem: " + ex.Message);
            }
            // Reached when there are no instances, the output object is null, or an exception was
            // logged.
            return -1;
        }

        /// <summary>
        /// Invokes the delete
        /// </summary>
        /// <returns>success/failure</returns>
        [DllImport("Srclient.dll")]
        private static extern int SRRemoveRestorePoint(int index);

        public int DeleteRestorePoint(int sequenceNumber)
        {
            // The native result is returned unchanged and nothing here catches exceptions, so a
            // failure to load Srclient.dll or find the entry point reaches the caller.
            return SRRemoveRestorePoint(sequenceNumber);
        }

        /// <summary>
        /// Gets the last system restore status
        /// </summary>
        /// <returns>Last restore result status</returns>
        public uint GetLastRestoreStatus()
        {
            // Stays 0 if the WMI call throws.
            uint restoreresult = 0;
            Initialize(out var managementScope, out var managementPath);
            try
            {
                using (var mgmtClass = new ManagementClass(managementScope, managementPath, new ObjectGetOptions()))
                {
                    // GetLastRestoreStatus takes no input parameters, so null is passed, and the
                    // ReturnValue property of the result object is converted to uint.
                    restoreresult = Convert.ToUInt32(mgmtClass.InvokeMethod("GetLastRestoreStatus", null, null).Properties[ReturnValue].Value);
                }
                Logger.Info($"Last restore status is {restoreresult}");
            }
            catch (ManagementException ex)
            {
                Logger.Error("An error occurred while trying to fetch LastRestoreStatus: " + ex.Message);
            }
            catch (Exception ex)
            {
                Logger.Error("An exception occurred while trying to execute GetLastRestoreStatus: " + ex.Message);
            }

            return restoreresult;
        }

        /// <summary>
        /// Validates the restore point by validating the description of the restore point and the sequence number.
        /// </summary>
        /// <param name="description">Restore point description</param>
        /// <param name="restoreId">Restore Id</param>
        public bool IsValidRestorePoint(string description, int restoreId)
        {
            try
            {
                IEnumerable<ManagementObject> systemRestorePoints = GetSystemRestoreCollection(description);
                if (systemRestorePoints == null || !systemRestorePoints.Any()) return false;
                // Sequence numbers are compared as strings, so restoreId 42 matches a stored 42
                // whatever numeric type WMI boxes it as; a null property or value counts as no
                // match through ?? false.
                var restorePoints = systemRestorePoints.Where(x => x.Properties[SequenceNumber]?.Value?.ToString()?.Equals(restoreId.ToString()) ?? false);
                return restorePoints != null && restorePoints.Any();
            }
            catch (ManagementException ex)
            {
                Logger.Error("An error occurred while trying to execute IsValidRestorePoint: " + ex.Message);
            }
            catch (Exception ex)
            {
                Logger.Error("An exception occurred while trying to execute IsValidRestorePoint: " + ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Initialize management scope and management path
        /// </summary>
        /// <param name="scope">management scope</param>
        /// <param name="path">management path</param>
        private static void Initialize(out ManagementScope scope, out ManagementPath path)
        {
            // The WMI SystemRestore class lives in the root\default namespace; the scope reaches
            // it through the loopback address rather than a machine name.
            scope = new ManagementScope(string.Format(@"\\{0}{1}", "127.0.0.1", @"\root\default"));
            path = new ManagementPath(@"SystemRestore");
        }

        /// <summary>
        /// Method to get system restore collection with the given description.
        /// </summary>
        /// <param name="description">restore point description</param>
        /// <returns>restore point details if available else null</returns>
        private static IEnumerable<ManagementObject> GetSystemRestoreCollection(string description)
        {
            Initialize(out var managementScope, out var managementPath);
            try
            {
                using (var mgmtClass = new ManagementClass(managementScope, managementPath, new ObjectGetOptions()))
                {
                    ManagementObjectCollection mgmtCollection = mgmtClass.GetInstances();
                    if (mgmtCollection.Count > 0)
                    {
                        // Description matching uses string ==, which is ordinal and
                        // case-sensitive, so "Backup" and "backup" differ. ToList runs the lazy
                        // filter while the ManagementClass is still open inside the using block.
                        return mgmtCollection.Cast<ManagementObject>().Where(mgmtob => mgmtob.Properties != null
                                && mgmtob.Properties[Description].Value != null && mgmtob.Properties[Description].Value.ToString() == description).ToList();
                    }
                }
            }
            catch (ManagementException ex)
            {
                Logger.Error("An error occurred while trying to execute GetSystemRestoreCollection: " + ex.Message);
            }
            catch (Exception ex)
            {
                Logger.Error("An exception occurred while trying to execute GetSystemRestoreCollection: " + ex.Message);
            }

            // An empty collection, never null, comes back when there are no instances or the query
            // throws, so callers see the same result for both.
            return [];
        }
    }
}
