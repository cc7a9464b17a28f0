using Torritix.TrustedDevice.Common.Interfaces;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Torritix.TrustedDevice.Common.DataObjects
{
    /// <summary>
    /// Holds Bios Information response list V2.3.2+
    /// </summary>
    [DataContract]
    public class BiosInformationResponseListV2 : IBiosInformationResponseListV2
    {
        /// <summary>
        /// Gets or sets result.
        /// </summary>
        [DataMember(Name = "result")]
        [JsonProperty("result", NullValueHandling = NullValueHandling.Ignore)]
        public BiosInformationResponseResultV2 Result { get; set; }

        /// <summary>
        /// Gets or sets latest Bios information.
        /// </summary>
        [DataMember(Name = "biosInfo")]
        [JsonProperty("biosInfo", NullValueHandling = NullValueHandling.Ignore)]
        public BiosInformationResponseList ResponseList { get; set; }
    }
}
