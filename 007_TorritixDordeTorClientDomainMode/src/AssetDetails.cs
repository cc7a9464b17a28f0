using System;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// This class has all the asset information related fields
    /// </summary>
    [Serializable]
    public class AssetDetails
    {
        /// <summary>
        /// Gets or sets local channel
        /// </summary>
        public string LocalChannel { get; set; }

        /// <summary>
        /// Gets or sets company number
        /// </summary>
        public string CompanyNumber { get; set; }

        /// <summary>
        /// Gets or sets product LOB
        /// </summary>
        public string ProductLOB { get; set; }

        /// <summary>
        /// Gets or sets shipped date
        /// </summary>
        public DateTime ShippedDate { get; set; }

        /// <summary>
        /// Gets or sets product line description
        /// </summary>
        public string ProductLineDescription { get; set; }

        /// <summary>
        /// Gets or sets retail information
        /// </summary>
        public RetailInfo RetailInfo { get; set; }
    }
}
