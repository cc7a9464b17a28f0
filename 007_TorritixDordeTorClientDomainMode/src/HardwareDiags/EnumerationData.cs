using System.Collections.Generic;

namespace Torritix.DordeTor.Client.DomainModel.HardwareDiags
{
    /// <summary>
    /// Class represents diagnostic enumeration data at the system level
    /// </summary>
    public class EnumerationData
    {
        /// <summary>
        /// Diagnostic categories 
        /// </summary>
        public List<EnumerationDiagCategory> DiagCategories { get; set; }

        /// <summary>
        /// System information.
        /// </summary>
        public SystemInformation systemInformation { get; set; }

        /// <summary>
        /// Locale of the enumeration, as a raw string with no format checked here.
        /// </summary>
        public string Locale { get; set; }
    }
}
