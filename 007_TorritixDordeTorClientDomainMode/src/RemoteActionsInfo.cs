/*
 * Data contract with a start and end time stored as strings, serialized under the same camel-case
 * keys by the DataContract and System.Text.Json attributes.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Information about remote actions
    /// </summary>
    [DataContract]
    public class RemoteActionsInfo
    {
        [DataMember(Name = "startTime", Order = 1)]
        [JsonPropertyName("startTime")]
        public string StartTime
        {
            get;
            set;
        }

        [DataMember(Name = "endTime", Order = 2)]
        [JsonPropertyName("endTime")]
        public string EndTime
        {
            get;
            set;
        }

    }
}
