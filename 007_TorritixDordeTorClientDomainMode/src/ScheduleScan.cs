/*
 * Serializable scan schedule settings, with times held both as strings and as long values.
 */
using System;

namespace Torritix.DordeTor.Client.DomainModel
{
    [Serializable]
    public class ScheduleScan
    {
        public bool IsAutoScanEnabled { get; set; }

        public string FrequencyType { get; set; }

        public int FrequencyPeriod { get; set; }

        public int FrequencyTime { get; set; }

        public long ModifiedTime { get; set; }

        public string ScanName { get; set; }

        public string StartTime { get; set; }

        public string EndTime { get; set; }

        public long LastScanRunTimeUnixFormat { get; set; }


        /// <summary>
        /// Joins fields with hyphens, leaving out both long times; false, "Daily", 1, 2, "Quick"
        /// and null times give "False-Daily-1-2-Quick--".
        /// </summary>
        public override string ToString()
        {
            return $"{IsAutoScanEnabled}-{FrequencyType}-{FrequencyPeriod}-{FrequencyTime}-{ScanName}-{StartTime}-{EndTime}";
        }
    }
}
