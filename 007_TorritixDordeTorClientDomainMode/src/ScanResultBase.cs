/*
 * Result records for several kinds of runs, all sharing a name, final result, type and DateTime
 * timestamp from ScanResultBase. ScanResult, MigrationResult, DnDHistory, HardwareTestHistory and
 * TakeOverNotifications each add their own counters or details. Nested lists hold per-item records
 * such as ScanIdAndCount, AvailableDrivers and DeviceTestDetails, which itself nests
 * TestErrorDetails. The classes hold no logic, and list properties are not initialized here, so
 * readers must allow for null. Triggered is declared separately in four subclasses rather than on
 * the base, so code holding only a ScanResultBase cannot read it.
 */
using System;
using System.Collections.Generic;

namespace Torritix.DordeTor.Client.DomainModel
{
    public class ScanResultBase
    {
        public string ScanName { get; set; }

        public string FinalResult { get; set; }

        public string Type { get; set; }

        public DateTime Time { get; set; }
    }

    public class ScanResult : ScanResultBase
    {
        /// <summary>
        /// StartTime and EndTime are strings, unlike the base Time, so they carry whatever text
        /// format the producer chose.
        /// </summary>
        public string StartTime { get; set; }

        public string EndTime { get; set; }

        public long VirusDeleted { get; set; }

        public long VirusDetected { get; set; }

        public long SpywareDetected { get; set; }

        public long SpywareDeleted { get; set; }

        public bool FixStatus { get; set; }

        public long FilesScanned { get; set; }

        public int RestoreId { get; set; }

        public int UpdatesAvailable { get; set; }

        public string LaunchContext { get; set; }

        public string Triggered { get; set; }

        public long DeletedFiles { get; set; }

        public long RecoveredStorageInMB { get; set; }

        public long PotentialRecoveryInMB { get; set; }

        /// <summary>
        /// Each entry pairs an Id with a long Count; nothing here ties these lists' sums to the
        /// totals above.
        /// </summary>
        public List<ScanIdAndCount> DeletedFilesList { get; set; }

        public List<ScanIdAndCount> RecoveredStorageInMBList { get; set; }

        public long OptimizationsAvailable { get; set; }

        public long OptimizationsDone { get; set; }

        public string FixDescription {get; set;}

        public string ScanDescription { get; set; }

        public List<ScanIdAndCount> ScanIdAndCountList { get; set; }
    }

    public class ScanIdAndCount
    {
        public string Id { get; set; }

        public long Count { get; set; }
    }

    public class MigrationResult : ScanResultBase
    {
        public string MigrationId { get; set; }

        public string Triggered { get; set; }

        public long FilesCopied { get; set; }

        public long SettingsCopied { get; set; }

        public string DataTransferred { get; set; }

        public string TimeElapsed { get; set; }

        public long FilesBackedup { get; set; }

        public long FilesNotCopied { get; set; }

        /// <summary>
        /// A byte amount held as a string, so it must be parsed before any arithmetic.
        /// </summary>
        public string AlreadyExistingDataInBytes { get; set; }
    }

    public class DnDHistory : ScanResultBase
    {
        public string Triggered { get; set; }

        public long UpdatesAvailable { get; set; }

        /// <summary>
        /// RestoreId and UpdatesAvailable are long here but int in ScanResult, so moving values
        /// between them needs a narrowing cast.
        /// </summary>
        public long RestoreId { get; set; }

        public bool IsRestorePointUsed { get; set; }

        public bool IsCatalogMissing { get; set; }

        public List<AvailableDrivers> DriversDetails { get; set; }
    }

    public class AvailableDrivers
    {
        public long DriverId { get; set; }

        public string DriverName { get; set; }

        public string Version { get; set; }

        public double Size { get; set; }

        public string ImportanceLevel { get; set; }

        public string Status { get; set; }

        public string DriverTypeName { get; set; }
    }

    public class HardwareTestHistory : ScanResultBase
    {
        public string FinalResultKey { get; set; }

        public string Triggered { get; set; }

        public List<DeviceTestDetails> DeviceTestStatus { get; set; }
    }

    public class DeviceTestDetails
    {
        public string Component { get; set; }

        public string Result { get; set; }

        public string ResultKey { get; set; }

        public List<TestErrorDetails> SummarizedTestErrorDetails { get; set; }

        public string ComponentKey { get; set; }

        public string TestName { get; set; }
    }

    public class TestErrorDetails
    {
        public string Test { get; set; }

        public string ErrorCode { get; set; }
    }

    /// <summary>
    /// Adds only a title to the shared base fields.
    /// </summary>
    public class TakeOverNotifications : ScanResultBase
    {
        public string Title { get; set; }
    }
}
