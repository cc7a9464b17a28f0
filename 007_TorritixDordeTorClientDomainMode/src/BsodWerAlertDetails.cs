using System;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// This class contains Bsod alert details logged in the WER.
    /// </summary>
    [Serializable]
    public class BsodWerAlertDetails : ScanResultBase
    {
        /// <summary>
        /// Gets or sets the Bug check code
        /// </summary>
        public string BugCheckCode { get; set; }

        /// <summary>
        /// Gets or sets the Bug check description
        /// </summary>
        public string BugCheckDescription { get; set; }

        /// <summary>
        /// Gets or sets the Bug check parameter 1
        /// </summary>
        public string Parameter1 { get; set; }

        /// <summary>
        /// Gets or sets the Bug check parameter 2
        /// </summary>
        public string Parameter2 { get; set; }

        /// <summary>
        /// Gets or sets the Bug check parameter 3
        /// </summary>
        public string Parameter3 { get; set; }

        /// <summary>
        /// Gets or sets the Bug check parameter 4
        /// </summary>
        public string Parameter4 { get; set; }

        /// <summary>
        /// Gets or sets the BSoD Occured OS Service Pack
        /// </summary>
        public string ServicePack { get; set; }

        /// <summary>
        /// Gets or sets the BSoD Occurred OSVersion
        /// </summary>
        public string OSVersion { get; set; }

        /// <summary>
        /// Gets or sets the BSoD Occurred OS product
        /// </summary>
        public string Product { get; set; }

        /// <summary>
        /// Gets or sets the BSoD ReportId
        /// </summary>
        public string ReportId { get; set; }

        /// <summary>
        /// Gets or sets the Fault Bucket
        /// </summary>
        public string FaultBucket { get; set; }

        /// <summary>
        /// Gets or sets the BucketType
        /// </summary>
        public string BucketType { get; set; }

        /// <summary>
        /// Gets or sets the Bsod EventLogged Time
        /// </summary>
        public DateTime EventLoggedTime { get; set; }
    }
}
