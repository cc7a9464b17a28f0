using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Provides warranty change details.
    /// </summary>    
    public class WarrantyChangeDetails
    {
        ///<summary>
        /// Gets whether the exclusive entitlement change.
        ///</summary>
        public bool IsExclusiveEntitlementChanged { get; set; }

        ///<summary>
        /// Gets the new warranty details.
        ///</summary>
        public WarrantyDetails NewWarranty { get; set; }

        /// <summary>
        /// Gets the list of warranty detail.
        /// </summary>
        public List<WarrantyDetails> NewWarrantyList { get; set; }

        ///<summary>
        /// Gets the existing warranty state.
        ///</summary>
        public string ExistingWarrantyStatus { get; set; }
    }
}
