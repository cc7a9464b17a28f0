using System;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// This class contains the properties related to CleanFile
    /// </summary>
    [Serializable]
    public class CleanFile
    {
        /// <summary>
        /// Gets or sets the record id
        /// </summary>
        public virtual long Id { get; set; }

        /// <summary>
        /// Gets or sets the elapsed time taken for the scanning process
        /// </summary>
        public virtual int ElapsedTime { get; set; }

        /// <summary>
        /// Gets or sets the status of the scan result
        /// </summary>
        public virtual string Status { get; set; }

        /// <summary>
        /// Gets or sets value to indicate whether it is DIY scan or not
        /// </summary>
        public virtual string DIY { get; set; }

        /// <summary>
        /// Gets or sets the scan type
        /// </summary>
        public virtual string ScanType { get; set; }

        /// <summary>
        /// Gets or sets the scan source
        /// </summary>
        public virtual string ScanSource { get; set; }

        /// <summary>
        /// Gets or sets the launch context of the scan
        /// </summary>
        public virtual string LaunchContext { get; set; }

        /// <summary>
        /// Gets or sets the number of scanned files
        /// </summary>
        public virtual long ScannedFiles { get; set; }

        /// <summary>
        /// Gets or sets the number of deleted files
        /// </summary>
        public virtual long DeletedFiles { get; set; }

        /// <summary>
        /// Gets or sets Potential recovery in MB
        /// </summary>
        public virtual long PotentialRecoveryInMB { get; set; }

        /// <summary>
        /// Gets or sets the recovered storage in MB
        /// </summary>
        public virtual long RecoveredStorageInMB { get; set; }

        /// <summary>
        /// Gets or sets the scan start time in epoch
        /// </summary>
        public virtual long StartTime { get; set; }

        /// <summary>
        /// Gets or sets the scan end time in epoch
        /// </summary>
        public virtual long EndTime { get; set; }

        /// <summary>
        /// Gets or sets the modified time in epoch
        /// </summary>
        public virtual long ModifiedTime { get; set; }

        /// <summary>
        /// Gets or sets batch ID for grouping the events that occurred in a session
        /// </summary>
        public virtual long BatchId { get; set; }
    }
}
