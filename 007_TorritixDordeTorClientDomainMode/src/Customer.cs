using System;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// This class contains customer related fields
    /// </summary>
    [Serializable]
    public class Customer
    {
        /// <summary>
        /// Gets or sets customer company
        /// </summary>
        public string Company { get; set; }

        /// <summary>
        /// Gets or sets customer country.
        /// </summary>
        public string CountryISO { get; set; }

        /// <summary>
        /// Gets or sets customer primary contact info
        /// </summary>
        public CustomerContact PrimaryContact { get; set; }

        /// <summary>
        /// Gets or sets customer secondary contact info
        /// </summary>
        public CustomerContact SecondaryContact { get; set; }
    }
}
