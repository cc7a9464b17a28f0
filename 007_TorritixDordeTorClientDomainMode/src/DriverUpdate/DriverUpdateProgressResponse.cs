using System;
using System.Collections.Generic;

namespace Torritix.DordeTor.Client.DomainModel.DriverUpdate
{
    /// <summary>
    /// Progress snapshot sent to callers. The install info, driver list and scan error list are
    /// created in the constructor, so they are never null on a new instance, but RequestDetails is
    /// null.
    /// </summary>
    public class DriverUpdateProgressResponse : IResponseData
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public DriverUpdateProgressResponse()
        {
            // Created up front so progress code can write into it directly.
            DriverInstallInfo = new DriverInstallInfo();
            DriverDetails = new List<DriverScanDetails>();
            BDBScanErrorCode = new List<string>();
        }

        /// <summary>
        /// This property contains  details of the requests processed in current session being processed - list of latest request followed by remaining requests .
        /// </summary>
        public List<RequestDetails> RequestDetails { get; set; }

        /// <summary>
        /// This property contains Percentage of ongoing process.
        /// </summary>
        public int PercentageCompleted { get; set; }

        /// <summary>
        /// This property contains the driver update stage.
        /// </summary>
        public EDriverProgressStage Stage { get; set; }

        /// <summary>
        /// This property indicates the progress completion percentage of the current stage as value between 0 to 1.
        /// </summary>
        public float StageCompletion { get; set; }

        /// <summary>
        /// This property contains the operation category.
        /// </summary>
        public EDriverOperationCategory OperationCategory { get; set; }

        /// <summary>
        /// Indicates whether the response is final and has no progress update.
        /// </summary>
        public bool IsFinalResponse { get; set; }

        /// <summary>
        /// This property contains error data set along with the final response.
        /// </summary>
        public ErrorDetails ErrorInfo { get; set; }

        /// <summary>
        /// This property contains cancellation status.
        /// </summary>
        public bool IsCancelled { get; set; }

        /// <summary>
        /// This property contains cancellation requested status.
        /// </summary>
        public bool IsCancellationRequested { get; set; }

        /// <summary>
        /// This property contains Driver install information.
        /// </summary>
        public DriverInstallInfo DriverInstallInfo{ get; set; }

        /// <summary>
        /// This property contains Driver details.
        /// </summary>
        public List<DriverScanDetails> DriverDetails { get; set; }

        /// <summary>
        /// Gets or sets error code of the catalog.
        /// </summary>
        public List<string> BDBScanErrorCode { get; set; }

        /// <summary>
        /// This property contain the operation info for session Id.
        /// </summary>
        public DriverOpInfo DriverOperationInfo { get; set; }

        /// <summary>
        /// This property contains the BDB service Version.
        /// </summary>
        public string BDBServiceVersion { get; set; }

        /// <summary>
        /// This property contains error code of the crm.
        /// </summary>
        public EOnPremManagerReturnCode CrmErrorCode { get; set; }
    }

    /// <summary>
    /// Per-file download and install progress. SavedFolder defaults to an empty string rather than
    /// null.
    /// </summary>
    public class FileProgress
    {
        /// <summary>
        /// Used to contain table counter id reference for the file being downloaded.
        /// </summary>
        public long RecordID { get; set; }

        /// <summary>
        /// Downloading, Paused, Completed,installing,Installed ...
        /// </summary>
        public EDriverInstallationStatus Status { get; set; }

        /// <summary>
        /// Progress percentage of item currently in the foreground.
        /// </summary>
        public int PercentCompleted { get; set; }

        /// <summary>
        /// Name of the package
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// This property contain error message.
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// This property will contain driver unique id.
        /// </summary>
        public string FileUniqueId { get; set; }

        /// <summary>
        /// This parameter contains the bytes downloaded in MB.
        /// </summary>
        public string DownloadedMB { get; set; }

        /// <summary>
        /// This parameter contains the total file size in MB.
        /// </summary>
        public float TotalFileSize { get; set; }

        /// <summary>
        /// Gets or sets DriverId.
        /// </summary>
        public string DriverId { get; set; }

        /// <summary>
        /// Gets or sets DriverTitle.
        /// </summary>
        public string DriverTitle { get; set; }

        /// <summary>
        /// Gets or sets ResultCode.
        /// </summary>
        public string ResultCode { get; set; }

        /// <summary>
        /// Gets or sets DriverTypeName.
        /// </summary>
        public string DriverTypeName { get; set; }

        /// <summary>
        /// Gets or sets SavedFolder.
        /// </summary>
        public string SavedFolder { get; set; } = string.Empty;
    }
}
