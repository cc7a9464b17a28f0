namespace Torritix.DordeTor.Client.DomainModel
{
    using System;

    /// <summary>
    /// OfferStoreStatusDetails class defines the offer status
    /// </summary>
    public class OfferStoreStatusDetails
    {
        /// <summary>
        /// Gets or sets OfferStore details
        /// </summary>
        public OfferDetails OfferStoreDetailsList { get; set; }
    }

    /// <summary>
    /// OfferDetails class defines the Sales offer status
    /// </summary>
    public class OfferDetails
    {
        /// <summary>
        /// Gets or sets value for DDM offer store  
        /// </summary>
        public OfferStoreDetails TorritixDataMigration { get; set; }

        /// <summary>
        /// Gets or sets value for DPS offer store
        /// </summary>
        public OfferStoreDetails TorritixPremiumService { get; set; }

        /// <summary>
        /// Gets or sets value for DSS offer status
        /// </summary>
        public OfferStoreDetails TorritixSoftwareSupport { get; set; }

        /// <summary>
        /// Gets or sets value for PPM offer status
        /// </summary>
        public OfferStoreDetails TorritixPrivacyProtection { get; set; }

        /// <summary>
        /// Gets or sets value for Trade-In offer status
        /// </summary>
        public OfferStoreDetails TorritixTradeIn { get; set; }

        /// <summary>
        /// Gets or sets value for PA offer status
        /// </summary>
        public OfferStoreDetails TorritixPartsAndAccessories { get; set; }
    }

    /// <summary>
    /// OfferStoreDetails class defines the values for each offer 
    /// </summary>
    public class OfferStoreDetails
    {
        /// <summary>
        /// Gets or sets if the Service Ofer is alloweded to be opened in the box
        /// </summary>
        public bool ShowServiceOfferTile { get; set; }

        /// <summary>
        /// Gets or sets value for the PurchaseDate of DataMigrate DDM offer store.
        /// </summary>
        public DateTime PurchaseDate { get; set; }

        /// <summary>
        /// Gets or sets value to check if the Service is already purchased.
        /// </summary>
        public bool IsServiceAlreadyPurchased { get; set; }

        /// <summary>
        /// Gets or sets value to show if the Warrantly is expired
        /// </summary>
        public string ExpiredWarrantyEntitlement { get; set; }

        /// <summary>
        /// Gets or sets value to check if the device is within window to show Advanced Exchange card
        /// </summary>
        public bool AdvancedExchange { get; set; }

        /// <summary>
        /// Gets or sets value to get the service expiation DateTime
        /// </summary>
        public DateTime ExpiresOn { get; set; }
    }
}
