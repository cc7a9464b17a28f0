/*
 * Nested result tree for hardware scans. A SystemScanInfo holds Scans, each Scan holds one
 * HardwareScan per device, and each of those holds its individual tests. Every value, dates and
 * results included, is kept as a string.
 */
using System.Collections.Generic;
namespace Torritix.DordeTor.Client.DomainModel
{
    public class HarwareScanTest
    {
        public string TestName { get; set; }
        public string TestResult { get; set; }
        public string ErrorCode { get; set; }
    }

    public class HardwareScan
    {
        public string Device { get; set; }
        public string DeviceTestResult { get; set; }
        /// <summary>
        /// Null until assigned, because no constructor here creates the list.
        /// </summary>
        public List<HarwareScanTest> Tests { get; set; }
    }

    public class Scan
    {
        public string ScriptName { get; set; }
        public string ScanType { get; set; }
        public string OveralResult { get; set; }
        public string ScanDateTimeFinished { get; set; }
        public string ScriptId { get; set; }
        public List<HardwareScan> HardwareScans { get; set; }
    }

    public class SystemScanInfo
    {
        public string DateTime { get; set; }
        public string Status { get; set; }
        public List<Scan> Scans { get; set; }
    }
}
