/*
 * Shapes per-file migration results for the UI as three lists of groups, for skipped, succeeded
 * and backed-up files, with each group holding a root directory, a size total and its files.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public class ReportFolderTreeDetailsCoreToUI
    {
        public List<SkippedFilesDetails> SkippedFilesDetails { get; set; }
        public List<SuccessFilesDetails> SuccessFilesDetails { get; set; }
        public List<BackedUpFilesDetails> BackedUpFilesDetails { get; set; }
    }

    public class SkippedFilesDetails
    {
        public string RootDirectory { get; set; }
        public long ActualSizeInBytes { get; set; }
        public List<SkippedFiles> SkippedFiles { get; set; }
    }

    public class SuccessFilesDetails
    {
        public string RootDirectory { get; set; }
        public long ActualSizeInBytes { get; set; }
        public List<SuccessFiles> SuccessFiles { get; set; }
    }

    public class BackedUpFilesDetails
    {
        public string RootDirectory { get; set; }
        public long ActualSizeInBytes { get; set; }
        public List<BackedUpFiles> BackedUpFiles { get; set; }
    }

    /// <summary>
    /// Distinct from the nested MigrationReportSummary.SkippedFiles class: this one has FullPath,
    /// DisplayName, IsFile and ActualSizeInBytes, so an entry can also be a folder.
    /// </summary>
    public class SkippedFiles
    {
        public string FullPath { get; set; }
        public string DisplayName { get; set; }
        public bool IsFile { get; set; }
        public bool Hidden { get; set; }
        public string Details { get; set; }
        public int FailureCode { get; set; }
        public long ActualSizeInBytes { get; set; }
    }

    /// <summary>
    /// SuccessFiles and BackedUpFiles add nothing; they only give each list its own element type.
    /// </summary>
    public class SuccessFiles : SkippedFiles
    {

    }

    public class BackedUpFiles : SkippedFiles
    {

    }
}
