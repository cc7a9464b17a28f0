using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Torritix.DordeTor.Client.DomainModel
{

    /// <summary>
    /// Provides warranty details.
    /// </summary>
    [System.Serializable]
    public class WarrantyDetails
    {    
        ///<summary>
        /// Get or sets the warranty status.
        ///</summary>
        public EWarrantyStatus Status { get; set; }

        ///<summary>
        /// Get or sets the warranty start date.
        ///</summary>
        public DateTime StartDate { get; set; }

        ///<summary>
        /// Get or sets the warranty expiry date
        ///</summary>
        public DateTime ExpiryDate { get; set; }

        ///<summary>
        /// Get or sets the last modified date.
        ///</summary>
        public DateTime ModifiedDate { get; set; }

        ///<summary>
        /// Get or sets the warranty display name.
        ///</summary>
        public string DisplayName { get; set; }

        ///<summary>
        /// Get or sets the value that indicates whether the warranty is a subscription.
        ///</summary>
        public bool SubscriptionEnabled { get; set; }

        ///<summary>
        /// Get or sets the list of exclusive entitlements.
        ///</summary>
        public List<ExclusiveEntitlementDetails> ExclusiveEntitlements { get; set; }

        ///<summary>
        /// Gets elevated required or not
        ///</summary>
        public bool IsElevated { get; set; } 

        /// <summary>
        /// Gets the region code
        /// </summary>
        public string RegionId { get; set; }

        /// <summary>
        /// Gets the Business Unit Id
        /// </summary>
        public string BUId { get; set; }

        /// <summary>
        /// Gets the SLA
        /// </summary>
        public string ServiceLevelCode { get; set; }

        /// <summary>
        /// Gets the status description
        /// </summary>
        public string StatusDescription { get; set; }

        /// <summary>
        /// Gets the warranty status code
        /// </summary>
        public string StatusCode { get; set; }

        /// <summary>
        /// Gets the last updated date
        /// </summary>
        public DateTime LastUpdatedDate { get; set; }

        /// <summary>
        /// Gets the service description
        /// </summary>
        public string ServiceDescription { get; set; }

    }
}
