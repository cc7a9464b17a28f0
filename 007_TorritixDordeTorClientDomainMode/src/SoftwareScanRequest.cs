using System.Collections.Generic;

namespace Torritix.DordeTor.Client.DomainModel
{
    ///<summary>
    /// SoftwareScanRequest class that contains the request parameters corresponding to software scan, repair and restore actions
    ///</summary>
    [System.Serializable]
    public class SoftwareScanRequest
    {
        ///<summary>
        /// Object containing request parameters corresponding to software scan, repair and restore actions
        ///</summary>
        public RequestDetails RequestDetails
        {
            // May be null when not set; nothing here creates it.
            get; set;
        }
        ///<summary>
        /// Id associated with the software scan request
        ///</summary>
        public string ScanID
        {
            get; set;
        }
        /// <summary>
        /// Indicate whether the scan is triggered for DIY
        /// </summary>
        public bool IsDIY
        {
            get; set;
        }
        /// <summary>
        /// Indicate whether the optimization is triggered from virtual assistant(chatbot)
        /// </summary>
        public bool Chatbot
        {
            get; set;
        }
        ///<summary>
        /// Type of the software scan request
        ///</summary>
        public string Type { get; set; }
        /// <summary>
        /// Session Id that triggers software scan request
        /// </summary>
        public string TriggerSourceSessionId { get; set; }

        /// <summary>
        /// Parameter list to identify the type of optimization
        /// </summary>
        public List<string> FixParam { get;set; }

        /// <summary>
        /// List of rules to ignore
        /// </summary>
        public List<string> Ignore { get; set; }

        /// <summary>
        /// Indicates if report needs to be generated on scan complete
        /// </summary>
        public bool GenerateReportOnScanComplete { get; set; }

        /// <summary>
        /// Indicates whether the software scan request must be prevented
        /// </summary>
        public bool IsSkipFeatureCheck { get; set; }
    }
}
