using System;

namespace Torritix.DordeTor.Client.DomainModel.DriverUpdate
{
    /// <summary>
    /// One scan run: its source, launch context, result count and status.
    /// </summary>
    [Serializable]
    public class DriverScan
    {
        /// <summary>
        /// Gets or sets Id.
        /// </summary>
        public long ID { get; set; }

        /// <summary>
        /// Gets or sets ScanType.
        /// </summary>
        public EScanSource ScanType { get; set; }

        /// <summary>
        /// Gets or sets LaunchContext.
        /// </summary>
        public ELaunchContext LaunchContext { get; set; }

        /// <summary>
        /// Gets or sets AvailableDriversForUpdate.
        /// </summary>
        public int AvailableDriversForUpdate { get; set; }
      
        /// <summary>
        /// This property indicates how the driver was updated.
        /// </summary>
        public EDriverScanStatus Status { get; set; }

        /// <summary>
        /// Gets or sets SessionId.
        /// </summary>
        public string SessionId { get; set; }

        /// <summary>
        /// Gets or sets ModifiedTime.
        /// </summary>
        public long ModifiedTime { get; set; }

        /// <summary>
        /// Gets or sets BatchId.
        /// </summary>
        public long BatchId { get; set; }

        /// <summary>
        /// Gets or sets StartTime.
        /// </summary>
        public long StartTime { get; set; }
    }
}
