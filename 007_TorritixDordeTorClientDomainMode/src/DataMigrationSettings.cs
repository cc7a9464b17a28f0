/*
 * Serializable counts for one migration's settings transfer, keyed by DataMigrationId: succeeded,
 * skipped, and bytes transferred.
 */
using System;

namespace Torritix.DordeTor.Client.DomainModel
{
    [Serializable]
    public class DataMigrationSettings
    {
        public string DataMigrationId { get; set; }
        public int SuccessSettingsCount { get; set; }
        public int SkippedSettingsCount { get; set; }
        public long DataTransferredInBytes { get; set; }
    }
}
