using System;

namespace Torritix.DordeTor.Client.DomainModel.DriverUpdate
{
    /// <summary>
    /// Install record linking a scanned driver to its source, context, status, restore point and
    /// session.
    /// </summary>
    public class DriverInstallDetails
    {
        /// <summary>
        /// Gets or sets DriverScanDetails.
        /// </summary>
        public DriverScanDetails DriverScanDetails { get; set; }

        /// <summary>
        /// Gets or sets InstallType.
        /// </summary>
        public EScanSource InstallType { get; set; }

        /// <summary>
        /// Gets or sets LaunchContext.
        /// </summary>
        public ELaunchContext LaunchContext { get; set; }

        /// <summary>
        /// Gets or sets InstallationStatus.
        /// </summary>
        public EDriverInstallationStatus InstallationStatus { get; set; }

        /// <summary>
        /// Gets or sets RestorePoint.
        /// </summary>
        public RestorePoint RestorePoint { get; set; }

        /// <summary>
        /// Gets or sets InstallationErrorCode.
        /// </summary>
        public EDriverInstallationErrorCode InstallationErrorCode { get; set; }

        /// <summary>
        /// This property indicates at what time the big data was modified.
        /// </summary>
        public DateTime ModifiedTime { get; set; }

        /// <summary>
        /// Gets or sets SessionId.
        /// </summary>
        public string SessionId { get; set; }
    }
}
