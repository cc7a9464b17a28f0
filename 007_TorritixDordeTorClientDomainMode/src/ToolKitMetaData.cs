namespace Torritix.DordeTor.Client.DomainModel {
    /// <summary>
    /// Tool kit meta data
    /// </summary>
    public class ToolKitMetaData {
        /// <summary>
        /// Type of Log (CPU, SoftwareScan, DriverScan, SPYWARE, etc)
        /// </summary>
        public string LogType {
            // Same fields as SoftwareScan, but no constructor, so nothing here is initialised and
            // Details starts null.
            get; set;
        }
        /// <summary>
        /// Tookit version from where the data were collected
        /// </summary>
        public string Version {
            get; set;
        }
        /// <summary>
        /// Log collecting mode (Automatic/Manual)
        /// </summary>
        public string Mode {
            get; set;
        }
        /// <summary>
        /// Time in UTC when the Scan started
        /// </summary>
        public string StartTime {
            get; set;
        }
        /// <summary>
        /// Time in UTC when the Scan ended
        /// </summary>
        public string EndTime {
            get; set;
        }
        /// <summary>
        /// Service tag of the machine
        /// </summary>
        public string ServiceTag {
            get; set;
        }
        /// <summary>
        /// Customer accepted the terms of use
        /// </summary>
        public bool UserConsent {
            // Plain bools default to false when a value is never set or is missing from the input.
            get; set;
        }
        /// <summary>
        /// Dordetor CC Registered or not
        /// </summary>
        public bool EULA {
            get; set;
        }
        /// <summary>
        /// Evaluate the difference between what was purchased to what the customer has (entitled)
        /// </summary>
        public string Entitlement {
            get; set;
        }
        /// <summary>
        /// Reports whether the given package with the exclusive portal that was determined for submission. It is a check to see if the package submitted was registered with the appropriate customer portal.  Does not validate that entitlements do or do not match.
        /// </summary>
        public bool Registered {
            get; set;
        }
        /// <summary>
        /// Typed object, unlike the List&lt;object&gt; in SoftwareScan; the shape depends on what
        /// is assigned at runtime.
        /// </summary>
        public object Details {
            get; set;
        }
        /// <summary>
        /// Sesssion ID value to be updated back to backend
        /// </summary>
        public string SessionID
        {
            get; set;
        }
    }
}
