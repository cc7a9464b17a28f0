/*
 * Groups the data shapes of a migration from an old PC to a new one as nested classes: file
 * transfer progress, per-folder and per-setting counts, user accounts, drive mapping and space
 * checks, per-file result trees and a summary report. The outer class has no members of its own
 * and serves as a scope, so code names these types as MigrationReportSummary.DriveMapping and the
 * like. Several shapes come in pairs that differ only in field types, so a maintainer must pick
 * the matching one for each data source.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public class MigrationReportSummary
    {
        /// <summary>
        /// Speeds and sizes are long here; CommonFileProgressForMigrationStatus has the same
        /// figures with int speeds and an added Progress.
        /// </summary>
        public class CommonFileProgress
        {
            public long CurrentTransferSpeed { get; set; }
            public long AverageTransferSpeed { get; set; }
            public int RemainingTimeInSeconds { get; set; }
            public long CurrentDataTransferredSize { get; set; }
            public long TotalDataTransferSize { get; set; }
        }

        /// <summary>
        /// Counts files by outcome and keeps their byte totals separate, all as long so that large
        /// migrations do not overflow an int.
        /// </summary>
        public class CommonFolder
        {
            public long SuccessFileCount { get; set; }
            public long SkippedFileCount { get; set; }
            public long DataTransferredInBytes { get; set; }
            public long AlreadyExistingDataInBytes { get; set; }
            public long FileBackedUpOrReplacedCount { get; set; }
            public long AlreadyExistingFileCount { get; set; }
        }

        /// <summary>
        /// Mirrors UserSettings, except that its groups are UserGroupSettingsDetails, where
        /// Completed is a string rather than a nullable bool.
        /// </summary>
        public class UserSettingsForDetails
        {
            public long SuccessSettingsCount { get; set; }
            public long SkippedSettingsCount { get; set; }
            public long DataTransferredInBytes { get; set; }
            public string ProfileId { get; set; }
            public UserGroupSettingsDetails[] Settings { get; set; }
        }

        public class UserGroupSettingsDetails
        {
            public string GroupId { get; set; }
            public string GroupNameValue { get; set; }
            public string GroupNameKey { get; set; }
            public string GroupDescriptionValue { get; set; }
            public string GroupDescriptionKey { get; set; }
            /// <summary>
            /// Held as text here, while UserGroupSettings.Completed is a bool? that can be true,
            /// false or unset.
            /// </summary>
            public string Completed { get; set; }
            public string ReasonForFailure { get; set; }
            public string ResolutionKey { get; set; }
            public string ResolutionValue { get; set; }
            public bool Selected { get; set; }
            /// <summary>
            /// Sub-settings in this shape carry no failure or completion fields;
            /// UserGroupSubSettings adds ReasonForFailure, resolution text and Completed.
            /// </summary>
            public UserGroupSubSettingsDetails[] SubSettings { get; set; }
        }

        public class UserGroupSubSettingsDetails
        {
            public string SettingId { get; set; }
            public string SettingNameKey { get; set; }
            public string SettingNameValue { get; set; }
            public string SettingDescriptionKey { get; set; }
            public string SettingDescriptionValue { get; set; }
            public bool Selected { get; set; }
        }

        public class UserSettings
        {
            public long SuccessSettingsCount { get; set; }
            public long SkippedSettingsCount { get; set; }
            public long DataTransferredInBytes { get; set; }
            public string ProfileId { get; set; }
            public UserGroupSettings[] Settings { get; set; }
        }

        public class UserGroupSettings
        {
            public string GroupId { get; set; }
            public string GroupNameValue { get; set; }
            public string GroupNameKey { get; set; }
            public string GroupDescriptionValue { get; set; }
            public string GroupDescriptionKey { get; set; }
            /// <summary>
            /// Nullable, so null means no value and stays distinct from false.
            /// </summary>
            public bool? Completed { get; set; }
            public string ReasonForFailure { get; set; }
            public string ResolutionKey { get; set; }
            public string ResolutionValue { get; set; }
            public bool Selected { get; set; }
            public UserGroupSubSettings[] SubSettings { get; set; }
        }

        public class UserGroupSubSettings
        {
            public string SettingId { get; set; }
            public string SettingNameKey { get; set; }
            public string SettingNameValue { get; set; }
            public string SettingDescriptionKey { get; set; }
            public string SettingDescriptionValue { get; set; }
            public bool Selected { get; set; }
            public string ReasonForFailure { get; set; }
            public string ResolutionKey { get; set; }
            public string ResolutionValue { get; set; }
            public bool? Completed { get; set; }
        }     

        /// <summary>
        /// Report figures already converted to display units: speed in Kbps, sizes in MB as double,
        /// and elapsed time and date as strings.
        /// </summary>
        public class ViewSummaryInfoDetails
        {
            public string Version { get; set; }
            public string ServiceTag { get; set; }
            public string OsLocale { get; set; }
            public string Date_UTC { get; set; }
            public double AverageTransferSpeedInKbps { get; set; }
            public int TotalFilesCopied { get; set; }
            public double TotalDataTransferredInMB { get; set; }
            public int FilesSettingsNotMigrated { get; set; }
            public int SettingsCopied { get; set; }
            public string ElapsedTime { get; set; }
            public double DataAlreadyOnThisPCInMB { get; set; }
            public string SessionId { get; set; }
            public string Rating { get; set; }
            public string Feedback { get; set; }
            public string SurveyType { get; set; }
            public string SurveySource { get; set; }
        }

        /// <summary>
        /// Takes lists of root directories and categories, unlike ReportFolderTreeDetails, which
        /// has one root directory with its file lists.
        /// </summary>
        public class ReportFolderTreeDetailsToCdm
        {
            public List<string> RootDirectory { get; set; }
            public List<string> Category { get; set; }
        }

        public class ReportFolderTreeDetails
        {
            public string RootDirectory { get; set; }
            /// <summary>
            /// These resolve to the nested SkippedFiles, SuccessFiles and BackedUpFiles below,
            /// which have File, Folder and SizeInBytes, not to the namespace-level classes of the
            /// same names.
            /// </summary>
            public List<SkippedFiles> SkippedFiles { get; set; }
            public List<SuccessFiles> SuccessFiles { get; set; }
            public List<BackedUpFiles> BackedUpFiles { get; set; }
        }

        public class SkippedFiles
        {
            public string File { get; set; }
            public string Folder { get; set; }
            public bool Hidden { get; set; }
            public string Details { get; set; }
            public int FailureCode { get; set; }
            public long SizeInBytes { get; set; }
        }

        /// <summary>
        /// Adds no members; the subclass only gives the success list a separate type, and the same
        /// holds for BackedUpFiles.
        /// </summary>
        public class SuccessFiles : SkippedFiles
        {

        }

        public class BackedUpFiles : SkippedFiles
        {

        }

        /// <summary>
        /// Holds chosen and excluded paths as two lists of strings.
        /// </summary>
        public class CdmMigrationCommonFolder
        {
            public List<string> UnselectedPath { get; set; }
            public List<string> SelectedPath { get; set; }
        }

        /// <summary>
        /// SelectedCommonFiles and DeselectedCommonFiles have identical fields, so only the type
        /// tells a selected folder from a deselected one.
        /// </summary>
        public class SelectedCommonFiles
        {
            public string Folder { get; set; }
            public long SizeInBytes { get; set; }
        }

        public class DeselectedCommonFiles
        {
            public string Folder { get; set; }
            public long SizeInBytes { get; set; }
        }

        /// <summary>
        /// Pairs an old PC drive letter and type with a path and type on the new PC, plus a
        /// Selected flag.
        /// </summary>
        public class DriveMapping
        {
            public string OldPCDriveLetter { get; set; }
            public string OldPCDriveType { get; set; }
            public bool Selected { get; set; }
            public string NewPCDrivePath { get; set; }
            public string NewPCDriveType { get; set; }
        }

        public class DriveSpaceInfo
        {
            public List<IndividualDriveInfoOldPC> IndividualDriveInfoOldPC { get; set; }
            public List<IndividualDriveInfoNewPC> IndividualDriveInfoNewPC { get; set; }
        }

        /// <summary>
        /// For each old drive, gives the space needed and the duplicate size in bytes.
        /// </summary>
        public class IndividualDriveInfoOldPC
        {
            public string DriveLetterOnOldPC { get; set; }
            public long SpaceNeededForMigrationInBytes { get; set; }
            public long DuplicateSizeInBytes { get; set; }
            public string DriveType { get; set; }
        }

        /// <summary>
        /// Keeps raw byte figures and percentages side by side, plus two flags for exceeded space;
        /// nothing here computes one from the other, so the producer must keep them consistent.
        /// </summary>
        public class IndividualDriveInfoNewPC
        {
            public string DriveLetterOnNewPC { get; set; }
            public long TotalSpaceAvailableInBytesNewPC { get; set; }
            public long SpaceUsedInBytesNewPC { get; set; }
            public long SpaceUsedNewPCInPercentage { get; set; }
            public long SpaceRequiredNewPCInPercentage { get; set; }
            public bool IsSpaceExeeded { get; set; }
            public bool IsExceededMessageRequired { get; set; }
            public string DriveType { get; set; }
        }

        public class UserAccounts
        {
            public string ProfileId { get; set; }
            public string DisplayName { get; set; }
            public string AccountPicture { get; set; }
            public string UserHomeLocation { get; set; }
            public bool Selected { get; set; }
            public bool LoggedInUser { get; set; }
        }

        /// <summary>
        /// Adds a Progress block to the file progress figures and uses int speeds, so a speed above
        /// int.MaxValue, 2147483647, does not fit.
        /// </summary>
        public class CommonFileProgressForMigrationStatus
        {
            public Progress Progress { get; set; }
            public int CurrentTransferSpeed { get; set; }
            public int AverageTransferSpeed { get; set; }
            public int RemainingTimeInSeconds { get; set; }
            public long CurrentDataTransferredSize { get; set; }
            public long TotalDataTransferSize { get; set; }
        }

        public class SettingMigrationProgress
        {
            public string ProfileId { get; set; }
            public Progress Progress { get; set; }
        }

        /// <summary>
        /// MaxValue is an int but CurrValue is a double, so a fraction such as 12.5 of 100 can be
        /// held.
        /// </summary>
        public class Progress
        {
            public int MaxValue { get; set; }
            public double CurrValue { get; set; }
        }

        /// <summary>
        /// FailureCode is a string here, while SkippedFiles.FailureCode is an int.
        /// </summary>
        public class MigrationReport
        {
            public string Path { get; set; }
            public string FailureCode { get; set; }
            public string FailureReason { get; set; }
        }
    }
}
