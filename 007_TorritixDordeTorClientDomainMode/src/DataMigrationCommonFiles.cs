/*
 * Counts for one migration's file transfer, keyed by DataMigrationId: succeeded, skipped, and
 * backed-up or replaced files, plus byte totals.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public class DataMigrationCommonFiles
    {
        public string DataMigrationId { get; set; }
        public int SuccessFileCount { get; set; }
        public int SkippedFileCount { get; set; }
        public long DataTransferredInBytes { get; set; }
        public int FileBackedUpOrReplacedCount { get; set; }
        public long AlreadyExistingDataInBytes { get; set; }
    }
}
