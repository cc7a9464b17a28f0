using System;

namespace Torritix.DordeTor.Client.DomainModel
{
    ///<summary>
    /// Provides support level details.
    ///</summary>    
    [System.Serializable]
    public class SupportLevelDetails
    {
        /// <summary>
        /// Gets the support level display name.
        /// </summary>
        public string DisplayName
        {
            get; set;
        }

        /// <summary>
        /// Indicates whether the support level is active or not.
        /// </summary>
        public bool ISActive
        {
            // Capitalisation of ISActive is part of the member name; renaming breaks anything
            // bound to it.
            get; set;
        }

        /// <summary>
        /// Upsell text
        /// </summary>
        public string UpsellWarranty
        {
            // Free text shown as upsell; may be null.
            get;
            set;
        }        
    }
}
