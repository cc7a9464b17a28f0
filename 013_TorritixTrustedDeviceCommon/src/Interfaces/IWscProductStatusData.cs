using System;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// The status of a monitored product
    /// </summary>
    public interface IWscProductStatusData
    {
        /// <summary>
        /// Product Name
        /// </summary>
        string ProductName { get; set; }

        /// <summary>
        /// Product ID
        /// </summary>
        string ProductGuid { get; set; }

        /// <summary>
        /// Reported product status
        /// </summary>
        string ReportedStatus { get; set; }

        /// <summary>
        /// The timestamp from this product status snapshot
        /// </summary>
        DateTime ReportedTimestamp { get; set; }

        /// <summary>
        /// The status and opinion of the product signatures
        /// </summary>
        string SignatureStatus { get; set; }
    }
}
