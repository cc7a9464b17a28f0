using Torritix.DordeTor.Client.DomainModel;
using System.Collections.Generic;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// isAdmin and isDss start lower-case and serialize that way under default options. Unset
    /// DateTime and reference members hold DateTime.MinValue and null, so check both before use.
    /// </summary>
    public class FeatureStateDataSet
    {
        /// <summary>
        /// Represents the type of project
        /// </summary>
        public EProjectType ProjectType { get; set; }

        /// <summary>
        /// Represents if the user is admin
        /// </summary>
        public bool isAdmin { get; set; }

        /// <summary>
        /// Represents the user selected country code
        /// </summary>
        public string CountryCode { get; set; }

        /// <summary>
        /// Represents the user selected Os Locale
        /// </summary>
        public string OsLocale { get; set; }

        /// <summary>
        /// Gets or sets the warranty details
        /// </summary>
        public WarrantyDetails WarrantyDetails { get; set; }

        /// <summary>
        /// Gets or sets the device details
        /// </summary>
        public DeviceDetails DeviceDetails { get; set; }

        /// <summary>
        /// Gets or sets the language
        /// </summary>
        public string SaLanguage { get; set; }

        /// <summary>
        /// Gets or sets the warranty list
        /// </summary>
        public List<WarrantyDetails> WarrantyList { get; set; }

        /// <summary>
        /// Gets or sets the BU ID
        /// </summary>
        public string BUId { get; set; }

        /// <summary>
        /// Gets or sets the asset details
        /// </summary>
        public AssetDetails AssetDetails { get; set; }
        
        /// <summary>
        /// Gets or sets the DSS subscription flow required
        /// </summary>
        public bool isDss { get; set; }

        /// <summary>
        /// Gets or sets the hash DB details
        /// </summary>
        public HashDBDetails HashDBStore { get; set; }

        /// <summary>
        /// Gets or Sets the OOBE job triggered time
        /// </summary>
        public DateTime OOBEJobTriggeredTime { get; set; }

    }

    /// <summary>
    /// Represents flow manager return data
    /// </summary>
    public class FlowManagerReturnData
    {
        /// <summary>
        /// Lower-case names are written as completedReason and flowStepName under default options,
        /// unlike the PascalCase keys elsewhere.
        /// </summary>
        public ECompletedReason completedReason { get; set; }
        public string flowStepName { get; set; }
    }
}
