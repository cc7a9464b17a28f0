using System;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Term length in whole years for a brand and OS locale.
    /// </summary>
    [Serializable]
    public class TermDetails
    {
        /// <summary>
        /// Gets or sets brand
        /// </summary>
        public string Brand { get; set; }

        /// <summary>
        /// Gets or sets term in years
        /// </summary>
        public int TermYears { get; set; }

        /// <summary>
        /// Gets or sets OS locale
        /// </summary>
        public string OSLocale { get; set; }
    }
}
