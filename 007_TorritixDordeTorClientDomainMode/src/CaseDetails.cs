using System;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// This class contains the fields related to what are the fields'll be stored in 'Cases' table. 
    /// </summary>
    [Serializable]
    public class CaseDetails : ScanResultBase
    {
        /// <summary>
        /// Gets or sets case ID
        /// </summary>
        public string CaseId { get; set; }

        /// <summary>
        /// Gets or sets secure case ID
        /// </summary>
        public string SecureCaseId { get; set; }

        /// <summary>
        /// Gets or sets access key
        /// </summary>
        public string AccessKey { get; set; }

        /// <summary>
        /// Gets or sets title of the case
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets service tag
        /// </summary>
        public string ServiceTag { get; set; }

        /// <summary>
        /// Gets or sets status of the case
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// Gets or sets sub status
        /// </summary>
        public string SubStatus { get; set; }

        /// <summary>
        /// Gets or sets severity of the case
        /// </summary>
        public string Severity { get; set; }

        /// <summary>
        /// Gets or sets case source
        /// </summary>
        public string CaseSource { get; set; }

        /// <summary>
        /// Gets or sets created on time in epoch format
        /// </summary>
        public string CreatedOn { get; set; }

        /// <summary>
        /// Gets or sets closed on time in epoch format
        /// </summary>
        public string ClosedOn { get; set; }

        /// <summary>
        /// Gets or sets last updated on time
        /// </summary>
        public string LastUpdatedOn { get; set; }

        /// <summary>
        /// Gets or sets service request type
        /// </summary>
        public EServiceRequestType ServiceRequestType { get; set; }

        /// <summary>
        /// Gets or sets dispatch number
        /// </summary>
        public string DispatchNumber { get; set; }

        /// <summary>
        /// Gets or sets dispatch status
        /// </summary>
        public string DispatchStatus { get; set; }

        /// <summary>
        /// Gets or sets whether if case is closed by user
        /// </summary>
        public bool IsClosedByUser { get; set; }

        /// <summary>
        /// Gets or sets is fru mail
        /// </summary>
        public bool IsFRUMail { get; set; }

        /// <summary>
        /// Gets or sets whether it is process retry
        /// </summary>
        public bool IsProcessRetryRequired { get; set; }

        /// <summary>
        /// Gets or sets error description
        /// </summary>
        public string ErrorDescription { get; set; }

        /// <summary>
        /// Gets or sets modified time in epoch
        /// </summary>
        public long ModifiedTime { get; set; }
    }
}
