using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Information about software optimizations
    /// </summary>
    [DataContract]
    public class SoftwareOptimizationInfo
    {
        /// <summary>
        /// Indicate whether clean files is available 
        /// </summary>
        [DataMember(Name = "cleanFiles", Order = 1)]
        [JsonPropertyName("cleanFiles")]
        public string CleanFiles
        {
            // Availability flags here are strings, not bools, so null, empty and any text value
            // are all possible and must be handled by readers.
            get;
            set;
        }

        /// <summary>
        /// Indicate whether tune performance is available 
        /// </summary>
        [DataMember(Name = "tunePerformance", Order = 2)]
        [JsonPropertyName("tunePerformance")]
        public string TunePerformance
        {
            get;
            set;
        }

        /// <summary>
        /// Indicate whether network optimization is available 
        /// </summary>
        [DataMember(Name = "networkOptimization", Order = 3)]
        [JsonPropertyName("networkOptimization")]
        public string NetworkOptimization
        {
            get;
            set;
        }

        /// <summary>
        /// Indicate whether remove virus and malware is available 
        /// </summary>
        [DataMember(Name = "removeVirusAndMalware", Order = 4)]
        [JsonPropertyName("removeVirusAndMalware")]
        public string RemoveVirusAndMalware
        {
            get;
            set;
        }

        /// <summary>
        /// Lower-case property name, like the matching flag in ScanScheduleInfo; keep both in step
        /// if either is renamed.
        /// </summary>
        [DataMember(Name = "boostPerformance", Order = 5)]
        [JsonPropertyName("boostPerformance")]
        public string boostPerformance
        {
            get;
            set;
        }

    }
}
