using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Torritix.TrustedDevice.Common.DataObjects
{
    /// <summary>
    /// Class represents a single BIOS information.
    /// </summary>
    [DataContract]
    public class BiosInformation
    {
        /// <summary>
        /// Gets or sets imageId
        /// </summary>
        [DataMember(Name = "imageId")]
        [JsonProperty("imageId", NullValueHandling = NullValueHandling.Ignore)]
        public string ImageId { get; set; }

        /// <summary>
        /// Gets or sets version
        /// </summary>
        [DataMember(Name = "version")]
        [JsonProperty("version", NullValueHandling = NullValueHandling.Ignore)]
        public string BiosVersion { get; set; }

        /// <summary>
        /// Gets or sets serviceTag
        /// </summary>
        [DataMember(Name = "serviceTag")]
        [JsonProperty("serviceTag", NullValueHandling = NullValueHandling.Ignore)]
        public string ServiceTag { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="BiosInformation" /> class.
        /// </summary>
        /// <param name="imageId">BIOS image id.</param>
        /// <param name="biosVersion">BIOS Version.</param>
        /// <param name="serviceTag">Service Tag.</param>
        public BiosInformation(string imageId, string biosVersion, string serviceTag)
        {
            // Values are stored as given with no checks, so any of the three may be null or empty;
            // a null one is later left out of the JSON because each property ignores nulls.
            ImageId = imageId;
            BiosVersion = biosVersion;
            ServiceTag = serviceTag;
        }
    }
}
