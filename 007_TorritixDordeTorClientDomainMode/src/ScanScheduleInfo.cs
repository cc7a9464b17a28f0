/*
 * Data contract for scan schedule settings that DataContractSerializer and System.Text.Json map to
 * the same camel-case keys through matching DataMember and JsonPropertyName names. Frequencies,
 * flags and times are plain strings, so no parsing or validation happens in this class. The canRun
 * members are nullable booleans, so a missing key stays null instead of becoming false.
 */
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Information about configured schedule
    /// </summary>
    [DataContract]
    public class ScanScheduleInfo
    {
        /// <summary>
        /// Indicate whether the application has automatic scan
        /// </summary>
        [DataMember(Name = "performScheduleScan", Order = 1)]
        [JsonPropertyName("performScheduleScan")]
        public string PerformScheduleScan
        {
            get;
            set;
        }

        /// <summary>
        /// Indicate whether the application has automatic optimization scan
        /// </summary>
        [DataMember(Name = "automaticOptimizationsFrequency", Order = 2)]
        [JsonPropertyName("automaticOptimizationsFrequency")]
        public string AutomaticOptimizationFrequency
        {
            get;
            set;
        }

        /// <summary>
        /// This bare frequency key is separate from the driver, hardware and software scan
        /// frequencies below.
        /// </summary>
        [DataMember(Name = "frequency", Order = 3)]
        [JsonPropertyName("frequency")]
        public string Frequency
        {
            get;
            set;
        }

        /// <summary>
        /// This is a string, not a bool, so any true/false conversion happens in the code that
        /// reads it.
        /// </summary>
        [DataMember(Name = "enableBackgroundScan", Order = 4)]
        [JsonPropertyName("enableBackgroundScan")]
        public string EnableBackgroundScan
        {
            get;
            set;
        }

        /// <summary>
        /// Start and end times are strings; any format check falls to the code that reads them.
        /// </summary>
        [DataMember(Name = "startTime", Order = 5)]
        [JsonPropertyName("startTime")]
        public string StartTime
        {
            get;
            set;
        }

        [DataMember(Name = "endTime", Order = 6)]
        [JsonPropertyName("endTime")]
        public string EndTime
        {
            get;
            set;
        }

        /// <summary>
        /// Frequency for driver scan
        /// </summary>
        [DataMember(Name = "driverScanFrequency", Order = 7)]
        [JsonPropertyName("driverScanFrequency")]
        public string DriverScanFrequency
        {
            get;
            set;
        }

        /// <summary>
        /// Frequency for hardware scan
        /// </summary>
        [DataMember(Name = "hwScanFrequency", Order = 8)]
        [JsonPropertyName("hwScanFrequency")]
        public string HwScanFrequency
        {
            get;
            set;
        }

        /// <summary>
        /// Frequency for software scan
        /// </summary>
        [DataMember(Name = "swScanFrequency", Order = 9)]
        [JsonPropertyName("swScanFrequency")]
        public string SwScanFrequency
        {
            get;
            set;
        }

        /// <summary>
        /// Order values run from 1 to 15 without gaps, and DataContractSerializer writes members in
        /// that order.
        /// </summary>
        [DataMember(Name = "canRunOnlyNonStressTests", Order = 10)]
        [JsonPropertyName("canRunOnlyNonStressTests")]
        public bool? CanRunOnlyNonStressTests
        {
            get;
            set;
        }

        /// <summary>
        /// Each nullable flag stays null when its key is missing from the input.
        /// </summary>
        [DataMember(Name = "canRunCleanFiles", Order = 11)]
        [JsonPropertyName("canRunCleanFiles")]
        public bool? CanRunCleanFiles
        {
            get;
            set;
        }

        [DataMember(Name = "canRunTunePerformance", Order = 12)]
        [JsonPropertyName("canRunTunePerformance")]
        public bool? CanRunTunePerformance
        {
            get;
            set;
        }

        [DataMember(Name = "canRunNetworkOptimization", Order = 13)]
        [JsonPropertyName("canRunNetworkOptimization")]
        public bool? CanRunNetworkOptimization
        {
            get;
            set;
        }

        [DataMember(Name = "canRunVirusAndMalware", Order = 14)]
        [JsonPropertyName("canRunVirusAndMalware")]
        public bool? CanRunVirusAndMalware
        {
            get;
            set;
        }

        /// <summary>
        /// The wire key comes from the attributes, so renaming this property in C# leaves
        /// serialized data unchanged.
        /// </summary>
        [DataMember(Name = "canRunBoostPerformance", Order = 15)]
        [JsonPropertyName("canRunBoostPerformance")]
        public bool? canRunBoostPerformance
        {
            get;
            set;
        }

    }
}
