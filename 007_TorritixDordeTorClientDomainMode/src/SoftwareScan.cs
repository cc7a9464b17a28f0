using System.Collections.Generic;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Tool kit meta data
    /// </summary>
    [System.Serializable]
    public class SoftwareScan
    {
        /// <summary>
        /// Collections are created up front so a fresh instance can be filled without null checks;
        /// a setter can still replace them with null.
        /// </summary>
        public SoftwareScan()
        {
            Result = new Dictionary<string, object>();
            Details = new List<object>();
            ActivityLogs = new List<SoftwareScanActivityLogs>();
        }
        /// <summary>
        /// Type of Log (CPU, SoftwareScan, DriverScan, SPYWARE, etc)
        /// </summary>
        public string LogType
        {
            get; set;
        }
        /// <summary>
        /// Tookit version from where the data were collected
        /// </summary>
        public string Version
        {
            get; set;
        }
        /// <summary>
        /// Log collecting mode (Automatic/Manual)
        /// </summary>
        public string Mode
        {
            get; set;
        }
        /// <summary>
        /// Time in UTC when the Scan started
        /// </summary>
        public string StartTime
        {
            // Held as strings, so no time zone or format is enforced despite the UTC wording.
            get; set;
        }
        /// <summary>
        /// Time in UTC when the Scan ended
        /// </summary>
        public string EndTime
        {
            get; set;
        }
        /// <summary>
        /// Service tag of the machine
        /// </summary>
        public string ServiceTag
        {
            get; set;
        }
        /// <summary>
        /// Customer accepted the terms of use
        /// </summary>
        public bool UserConsent
        {
            get; set;
        }
        /// <summary>
        /// Dordetor CC Registered or not
        /// </summary>
        public bool EULA
        {
            get; set;
        }
        /// <summary>
        /// Evaluate the difference between what was purchased to what the customer has (entitled)
        /// </summary>
        public string Entitlement
        {
            get; set;
        }
        /// <summary>
        /// Reports whether the given package with the exclusive portal that was determined for submission. It is a check to see if the package submitted was registered with the appropriate customer portal.  Does not validate that entitlements do or do not match.
        /// </summary>
        public bool Registered
        {
            get; set;
        }

        /// <summary>
        /// Key-value pair that contains any other information not listed above
        /// </summary>
        public Dictionary<string, object> Result
        {
            // Values are typed object, so what a serializer writes depends on the runtime type of
            // each entry.
            get; set; 
        }
        /// <summary>
        /// List of result details obtained in PC Doctor XML
        /// </summary>
        public List<object> Details
        {
            get; set;
        }
        /// <summary>
        /// One entry per collected log line; all fields are strings, including the line number.
        /// </summary>
        public List<SoftwareScanActivityLogs> ActivityLogs
        {
            get; set;
        }

        /// <summary>
        /// Session ID value to be sent to backend
        /// </summary>
        public string SessionID
        {
            get; set;
        }
    }

    /// <summary>
    /// Every field is text, so ordering by LineNo or DateTime sorts lexically unless parsed first
    /// ("10" sorts before "9").
    /// </summary>
    public class SoftwareScanActivityLogs
    {
        public string LineNo { get; set; }
        public string DateTime { get; set; }
        public string LogEntry { get; set; }
        public string Level { get; set; }
    }
}
