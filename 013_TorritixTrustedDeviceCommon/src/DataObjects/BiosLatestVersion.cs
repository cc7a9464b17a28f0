using Torritix.TrustedDevice.Common.Interfaces;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Torritix.TrustedDevice.Common.DataObjects
{
    /// <summary>
    /// BIOS latest version class
    /// </summary>
    [JsonObjectAttribute("biosLatestVersion")]
    public class BiosLatestVersion : IBiosLatestVersion
    {
        #region Properties
        /// <summary>
        /// Gets string recommendedVersion
        /// </summary>
        [JsonProperty("recommendedVersion")]
        public string RecommendedVersion { get; set; }

        /// <summary>
        /// Gets list of BiosLatestVersion
        /// </summary>
        [JsonProperty("versionList")]
        public List<string> VersionList { get; set; } = new List<string>();

        #endregion
    }
}
