using System;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Custom catalog settings: whether DCRM is on and which catalog ID and revision apply.
    /// </summary>
    [Serializable]
    public class CustomCatalogDetails
    {
        /// <summary>
        /// Gets or sets whether DCRM is enabled
        /// </summary>
        public bool DCRMEnabled { get; set; }

        /// <summary>
        /// Gets or sets catalog id
        /// </summary>
        public string CatalogID { get; set; }

        /// <summary>
        /// Gets or sets catalog revision
        /// </summary>
        public string CatalogRevision { get; set; }
    }
}
