using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Information about PC monitoring
    /// </summary>
    [DataContract]
    public class PCMonitoringInfo
    {
        /// <summary>
        /// String flag, not bool; an absent key gives null.
        /// </summary>
        [DataMember(Name = "pcMonitoringFlg", Order = 1)]
        [JsonPropertyName("pcMonitoringFlg")]
        public string PCMonitoringFlg
        {
            get;
            set;
        }

        /// <summary>
        /// Time interval (in hours) until when the registry need to be kept in elevated state
        /// </summary>
        [DataMember(Name = "duration", Order = 2)]
        [JsonPropertyName("duration")]
        public long? Duration
        {
            get;
            set;
        }

        /// <summary>
        /// The time on which the registry values has been elevated
        /// </summary>
        [DataMember(Name = "applyTime", Order = 3)]
        [JsonPropertyName("applyTime")]
        public string ApplyTime
        {
            get;
            set;
        }

        /// <summary>
        /// Indicates whether the registry values has been elevated or not
        /// </summary>
        [DataMember(Name = "privileged", Order = 4)]
        [JsonPropertyName("privileged")]
        public bool IsElevated
        {
            get;
            set;
        } 
    }
}
