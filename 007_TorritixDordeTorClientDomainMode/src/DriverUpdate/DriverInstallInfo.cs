using System;
using System.Collections.Generic;

namespace Torritix.DordeTor.Client.DomainModel.DriverUpdate
{
    /// <summary>
    /// A restore point tracked by the agent, with both an id and a system sequence number.
    /// </summary>
    public class RestorePoint
    {
        /// <summary>
        /// This property contains Restore point ID.
        /// </summary>
        public long ID { get; set; }

        /// <summary>
        /// This property contains Restore point name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// This property indicates whether the Restore point is used or not.
        /// </summary>
        public bool IsUsed { get; set; }

        /// <summary>
        /// This property contains SequenceNumber.
        /// </summary>
        public uint SequenceNumber { get; set; }

        /// <summary>
        /// This property indicates at what time the big data was modified.
        /// </summary>
        public DateTime ModifiedTime { get; set; }
    }

    /// <summary>
    /// A restore point together with the drivers installed after it.
    /// </summary>
    public class RestorePointDetails
    {
        /// <summary>
        /// This property carries the RestorePointInfo.
        /// </summary>
        public RestorePoint RestorePointInfo { get; set; }
        /// <summary>
        /// This property carries the Drivers information list.
        /// </summary>
        public List<DriverDetails> RestorePointDriverDetails { get; set; }
    }

    /// <summary>
    /// A driver recorded against a restore point.
    /// </summary>
    public class DriverDetails
    {
        /// <summary>
        /// This property contain driverId for BIOS Driver partial revert.
        /// </summary>
        public string DriverId { get; set; }

        /// <summary>
        /// This property contain Driver Type Name.
        /// </summary>
        public string DriverTypeName { get; set; }
    }

    /// <summary>
    /// Aggregate progress of a download and install job. AllDriversProgress starts as an empty
    /// list, so callers can add to it without a null check.
    /// </summary>
    public class DriverInstallInfo
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public DriverInstallInfo()
        {
            // Created in the constructor so a freshly built instance never has a null progress
            // list.
            AllDriversProgress = new List<FileProgress>();
        }

        /// <summary>
        /// Total Byte to be Downloaded.
        /// </summary>
        public long TotalBytesToDownload { get; set; }

        /// <summary>
        /// Bytes Downloaded 
        /// </summary>
        public long BytesDownloaded { get; set; }

        /// <summary>
        /// Total item number to be actioned.
        /// </summary>
        public int TotalItemNumber { get; set; }

        /// <summary>
        /// Foreground item currently being acted on.
        /// </summary>
        public int CurrentItemNumber { get; set; }

        /// <summary>
        /// Driver id.
        /// </summary>
        public string ProgressItemId { get; set; }

        /// <summary>
        /// Sequence number of the job being executed.
        /// </summary>
        public long ProgressSequence { get; set; }

        /// <summary>
        /// Driver Name.
        /// </summary>
        public string ProgressItemName { get; set; }

        /// <summary>
        /// Progress percentage of item currently in the foreground.
        /// </summary>
        public string PercentCompleted { get; set; }

        /// <summary>
        /// Size of current download driver package in MB.
        /// </summary>
        public string CurrentItemSize { get; set; }

        /// <summary>
        /// All driver's progress.
        /// </summary>
        public List<FileProgress> AllDriversProgress { get; set; }

        /// <summary>
        /// Indicates the stage at which the driver installation is.
        /// </summary>
        public EDriverInstallationStatus CurrentStage { get; set; }

        /// <summary>
        /// This property indicates overall driver installation job status.
        /// </summary>
        public bool OverallErrorStatus { get; set; }

        /// <summary>
        /// Size of the folder in MB containing all the drivers.
        /// </summary>
        public string TotalItemSize { get; set; }
    }

    /// <summary>
    /// Identifies the current driver operation, who owns it and how far it has got.
    /// </summary>
    public class DriverOpInfo
    {
       public string Owner { get; set; }
       public string OperationId { get; set; }
       public string OperationName { get; set; }
       public int CurrentProgress { get; set; }
       /// <summary>
       /// Name kept as it is because serialized payloads depend on it.
       /// </summary>
       public bool isBKCComplaint { get; set; }
    }
}
