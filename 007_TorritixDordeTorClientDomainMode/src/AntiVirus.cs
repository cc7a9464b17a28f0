using System;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Represent the Anti Virus Scan Result Info
    /// </summary>
    [Serializable]
    public class AntiVirus
    {
        /// <summary>
        /// Gets or sets Id which is foreign key
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// Gets or sets file scanned count
        /// </summary>
        public long FilesScanned { get; set; }

        /// <summary>
        /// Gets or sets detected virus count
        /// </summary>
        public long VirusDetected { get; set; }

        /// <summary>
        /// Gets or sets deleted virus count
        /// </summary>
        public long VirusDeleted { get; set; }

        /// <summary>
        /// Gets or sets detected spyware count
        /// </summary>
        public long SpywareDetected { get; set; }

        /// <summary>
        /// Gets or sets deleted spyware count
        /// </summary>
        public long SpywareDeleted { get; set; }

        /// <summary>
        /// Gets or sets Marked for spyware deletion count
        /// </summary>
        public long SpywareMarkedToDelete { get; set; }

        /// <summary>
        /// Gets or sets virus or spyware marked for deletion on next boot count
        /// </summary>
        public long MarkedForDeletion { get; set; }

        /// <summary>
        /// Gets or sets unknown count
        /// </summary>
        public long TotalUnknowns { get; set; }

        /// <summary>
        /// Gets or sets uploaded to SGS count
        /// </summary>
        public long UploadedtoSGS { get; set; }

        /// <summary>
        /// Gets or sets whether if any infected items reqiured reboot
        /// </summary>
        public bool RebootRequired { get; set; }

        /// <summary>
        /// Gets or sets scan status {completed/aborted}
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// Gets or sets scan elapsed time value
        /// </summary>
        public int ElapsedTime { get; set; }

        /// <summary>
        /// Gets or sets DIY value(False : when user manually initiates scan from UI , True : DIY from Email)
        /// </summary>
        public string DIY { get; set; }

        /// <summary>
        /// Gets or sets scan type (Quick/Full/Targeted/Offline)
        /// </summary>
        public string ScanType { get; set; }

        /// <summary>
        /// Gets or sets the scansource (Manual/Sched_Scan_Background/Invisible)
        /// </summary>
        public string ScanSource { get; set; }

        /// <summary>
        /// Gets or sets action (“Scan”,”Clean”, ”QuickClean”,”InvisibleScan”)
        /// </summary>
        public string LaunchContext { get; set; }

        /// <summary>
        /// Gets or sets the current job id(scanning)
        /// </summary>
        public string CurrentJobId { get; set; }

        /// <summary> 
        /// Gets or sets scan session expired value
        /// </summary>
        public bool IsSessionExpired { get; set; }

        /// <summary>
        /// Gets or sets scan start time in epoch
        /// </summary>
        public long StartTime { get; set; }

        /// <summary>
        /// Gets or sets scan end time in epoch
        /// </summary>
        public long EndTime { get; set; }

        /// <summary>
        /// Gets or sets modified time in epoch
        /// </summary>
        public long ModifiedTime { get; set; }

        /// <summary>
        /// Gets or sets batch ID for grouping the events that occurred in a session
        /// </summary>
        public long BatchId { get; set; }
    }
}
