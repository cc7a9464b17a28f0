using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Torritix.TrustedDevice.Common.DataObjects
{
    /// <summary>
    /// This is a data object that holds the necessary data required (along with imageId) to uniquely identify a 
    /// Bios image. The BIOS expect all of these members to be present in the request to determine the BIOS image being
    /// requested by the client. DO NOT Modify the fields marked as "For Response only".
    /// </summary>
    [DataContract]
    public class BiosImageInfo
    {
        /// <summary>
        /// Gets or sets the ImageId of the BIOS image. For Response Only.
        /// </summary>
        [DataMember(Name = "imageId")]
        [JsonProperty("imageId", NullValueHandling = NullValueHandling.Ignore)]
        public string ImageId { get; set; }

        /// <summary>
        /// Gets or sets the ImageVersion of the BIOS image. For Response Only.
        /// </summary>
        [DataMember(Name = "imageVersion")]
        [JsonProperty("imageVersion", NullValueHandling = NullValueHandling.Ignore)]
        public string ImageVersion { get; set; }

        /// <summary>
        /// Gets or sets the ServiceTag of the system that to retrieve the unique BIOS image being offered.
        /// </summary>
        [DataMember(Name = "serviceTag")]
        [JsonProperty("serviceTag", NullValueHandling = NullValueHandling.Ignore)]
        public string ServiceTag { get; set; }

        /// <summary>
        /// Gets or sets the machine model name to retrieve the unique BIOS image being offered.
        /// </summary>
        [DataMember(Name = "model")]
        [JsonProperty("model", NullValueHandling = NullValueHandling.Ignore)]
        public string ModelName { get; set; }

        /// <summary>
        /// Gets or sets the Client's connection version number. The connectionVersion
        /// denotes the version of the entire Torritix Client Management Connection Service being employed, 
        /// rather than just the version number just specific components of the service.
        /// </summary>
        [DataMember(Name = "clientVersion")]
        [JsonProperty("clientVersion", NullValueHandling = NullValueHandling.Ignore)]
        public string ClientVersion { get; set; }

        /// <summary>
        /// Gets or sets Client's dateTime of the request build. dateTime format is "yyyy-MM-ddTHH:mm:ss.SSSZ".
        /// </summary>
        [DataMember(Name = "clientTimeStamp")]
        [JsonProperty("clientTimeStamp", NullValueHandling = NullValueHandling.Ignore)]
        public string ClientTimeStamp { get; set; }

        /// <summary>
        /// Gets or sets a random value. The nonce is signed along with the AAP blob data, and will be verified by 
        /// Torritix to prevent man-in-the-middle replay attacks.
        /// </summary>
        [DataMember(Name = "nonce")]
        [JsonProperty("nonce", NullValueHandling = NullValueHandling.Ignore)]
        public string Nonce { get; set; }

        /// <summary>
        /// Gets or sets the list of components and its versions installed in the system. (Optional).
        /// </summary>
        [DataMember(Name = "sysInventory")]
        [JsonProperty("sysInventory", NullValueHandling = NullValueHandling.Ignore)]
        public ComponentInfo[] SysInventory { get; set; }

        /// <summary>
        /// Gets or sets the client's OSInfo that would be included in the BIOS request. (optional).
        /// </summary>
        [DataMember(Name = "osInfo")]
        [JsonProperty("osInfo", NullValueHandling = NullValueHandling.Ignore)]
        public OsInfo OSInfo { get; set; }
    }
}
