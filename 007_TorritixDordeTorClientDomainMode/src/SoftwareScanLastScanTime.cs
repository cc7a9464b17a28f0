/*
 * Last scan times for several areas, held as strings, together with driver counts by category and
 * antivirus counts.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public class SoftwareScanLastScanTime
    {
        public string CleanFilesLastScanTime { get; set; }

        public string TunePerformanceLastScanTime { get; set; }

        public string OptimizeNetworkLastScanTime { get; set; }

        public string AntiVirusLastScanTime { get; set; }

        public string DriversLastScanTime { get; set; }

        /// <summary>
        /// Driver counts are split into four categories, so any total must be summed by the caller.
        /// </summary>
        public int DriverRecommended { get; set; }

        public int DriverCritical { get; set; }

        public int DriverOptional { get; set; }

        public int DriverSecurity { get; set; }

        public int AVFixCount { get; set; }

        public int VirusCount { get; set; }
        
        public bool IsPUPFixValid { get; set; }
    }
}
