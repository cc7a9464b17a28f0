using Torritix.DordeTor.Client.DomainModel;
using Torritix.DordeTor.Client.Logger;
using Torritix.DordeTor.Client.XmlSchemaDefinition.Generated;
using System;
using System.IO;
using System.Runtime.Versioning;
using System.Text.Json;

namespace Torritix.DordeTor.Client.Utilities
{
    [SupportedOSPlatform("windows")]
    public static class ValidationUtility
    {
        /// <summary>
        /// Logger instance
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetLogger(typeof(ValidationUtility));

        /// <summary>
        /// Checks whether the event received by the event scanner is a matched case to the alert event.
        /// </summary>
        /// <param name="alertEventSource">
        /// Event source of the alert event.
        /// </param>
        /// <param name="alertEventId">
        /// Event ID of the alert event.
        /// </param>
        /// <param name="alertTrapId">
        /// Trap ID of the alert event.
        /// </param>
        /// <param name="eventSource">
        /// Event source of the event received by event scanner.
        /// </param>
        /// <param name="eventId">
        /// Event ID of the event received by event scanner.
        /// </param>
        /// <param name="trapId">
        /// Trap ID of the event received by event scanner.
        /// </param>
        /// <returns>True if the event is a matched case, false otherwise.</returns>
        public static bool IsValidAlert(string alertEventSource, string alertEventId, string alertTrapId,
            string eventSource, string eventId, string trapId)
        {
            // Source and trap id are compared ignoring case, and null equals null. Event ids match
            // when both are empty (null or "") or when both are non-empty and equal. Null and ""
            // match each other, while "41" and null do not.
            return (string.Equals(alertEventSource, eventSource, StringComparison.InvariantCultureIgnoreCase))
                && (string.Equals(alertTrapId, trapId, StringComparison.InvariantCultureIgnoreCase))
                && ((string.IsNullOrEmpty(alertEventId) && string.IsNullOrEmpty(eventId))
                        || (!string.IsNullOrEmpty(alertEventId) && !string.IsNullOrEmpty(eventId)
                                        && string.Equals(alertEventId, eventId, StringComparison.InvariantCultureIgnoreCase)));
        }

        /// <summary>
        /// Checks whether the event received by the event scanner is a matched case to the alert event for which auto case is enabled.
        /// </summary>
        /// <param name="alertEventSource">
        /// Event source of the alert event.
        /// </param>
        /// <param name="alertEventId">
        /// Event ID of the alert event.
        /// </param>
        /// <param name="alertTrapId">
        /// Trap ID of the alert event.
        /// </param>
        /// <param name="eventSource">
        /// Event source of the event received by event scanner.
        /// </param>
        /// <param name="eventId">
        /// Event ID of the event received by event scanner.
        /// </param>
        /// <param name="trapId">
        /// Trap ID of the event received by event scanner.
        /// </param>
        /// <param name="policyAutoCase">
        /// Auto case setting of the Policy.
        /// </param> 
        /// <returns>True if the event is a matched case and auto case is enabled, false otherwise.</returns>
        public static bool IsValidAutoCaseAlert(string alertEventSource, string alertEventId, string alertTrapId,
            string eventSource, string eventId, string trapId, EAutoCaseType policyAutoCase)
        {
            // Only the NONE and ANALYTIC policies count. Any other EAutoCaseType value returns
            // false even when the alert matches.
            return IsValidAlert(alertEventSource, alertEventId, alertTrapId, eventSource, eventId, trapId)
                && ((policyAutoCase == EAutoCaseType.NONE) || (policyAutoCase == EAutoCaseType.ANALYTIC));
        }

        /// <summary>
        /// Validates the if application is running in warranty/Non-Warranty Elevated Mode
        /// </summary>
        /// <param name="warrantyDetails">Warranty Details</param>
        /// <returns>True - Warranty Elevated Mode, false otherwise</returns>
        public static bool IsElevatedAccountWithValidWarranty(WarrantyDetails warrantyDetails)
        {
            if (warrantyDetails == null)
            {
                Logger.Warning("IsElevatedAccountWithValidWarranty : No Warranty Available.");
                return false;
            }

            // An elevated account is required. Any status other than the four listed counts as
            // valid, including statuses added to the enum later.
            bool ret = warrantyDetails.IsElevated &&
                       !((warrantyDetails.Status == EWarrantyStatus.EXPIRED) ||
                       (warrantyDetails.Status == EWarrantyStatus.UNKNOWN) ||
                       (warrantyDetails.Status == EWarrantyStatus.GLOBAL_NO_AUTH) ||
                       (warrantyDetails.Status == EWarrantyStatus.INVALID));

            Logger.Info($"IsElevatedAccountWithValidWarranty : {ret}");
            return ret;
        }

        /// <summary>
        /// Checks whether system is in Maintenance mode or not based on timestamp
        /// </summary>
        /// <param name="maintenanceModeTimeStamp"></param>
        /// <returns>True - System in Maintenance Mode, False otherwise</returns>
        public static bool IsSystemInMaintenanceMode(string maintenanceModeTimeStamp)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(maintenanceModeTimeStamp))
                {
                    // Parsed in the current culture and compared with local time, so maintenance
                    // lasts 24 hours from the stamp. A stamp taken at 09:00 holds until 09:00 the
                    // next day. An unparseable stamp is logged and gives false.
                    if (DateTime.Parse(maintenanceModeTimeStamp).AddHours(24) > DateTime.Now)
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Exception has been thrown while checking whether System is In Maintenance Mode or not: " + ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Validates whether valid or not
        /// </summary>
        /// <param name="fileName">File Name</param>
        /// <returns></returns>
        public static bool IsJsonValid(string fileName)
        {
            try
            {
                // Only whether parsing succeeds matters. The StreamReader is never read, because
                // the parse runs on its underlying stream.
                using (FileStream s = File.OpenRead(fileName))
                using (var sr = new StreamReader(s))
                using (JsonDocument document = JsonDocument.Parse(sr.BaseStream))
                {
                    // A successful Parse never yields null, so reaching this line means the JSON
                    // is valid.
                    return document != null;
                }
            }
            catch (OutOfMemoryException ex)
            {
                Logger.Error("Exception has been thrown while validating the json file: " + ex.Message);
                return true;
            }
            catch(Exception ex)
            {
                // A missing file, an access error or malformed JSON all end in false.
                Logger.Error("Exception has been thrown while validating the json file: " + ex.Message);
            }

            return false;
        }
    }
}
