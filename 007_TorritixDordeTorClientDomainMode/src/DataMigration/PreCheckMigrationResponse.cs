using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Versioning;

namespace Torritix.DordeTor.Client.DomainModel.DataMigration
{
    /// <summary>
    /// Pre-check result for one side of a migration job; NewPC tells which machine sent it.
    /// </summary>
    public class PreCheckMigrationResponse
    {
        public bool NewPC { get; set; }

        /// <summary>
        /// JobID
        /// </summary>
        public string JobID { get; set; }

        /// <summary>
        /// PrecheckStatus
        /// </summary>
        public bool PreCheckSuccess { get; set; }

        /// <summary>
        /// Component Name
        /// </summary>
        public string Component { get; set; }

        /// <summary>
        /// PrecheckResult
        /// </summary>
        public PreCheckResult PreCheckResultCDM { get; set; }

    }

    /// <summary>
    /// Nullable lists and category let a response report success without applications or error
    /// details.
    /// </summary>
    public class ExtendedMigrationPrecheckResponse : IResponseData
    {
        /// <summary>
        /// List of applications
        /// </summary>
        public List<string>? ApplicationsList { get; set; }
        
        /// <summary>
        /// Status of operation - true or false
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// Error category
        /// </summary>
        public string? ErrorCategory { get; set; } 
    }

    /// <summary>
    /// PreCheck result
    /// </summary>
    public class PreCheckResult
    {
        /// <summary>
        /// Battery Result
        /// </summary>
        public BasePreCheckResult Battery { get; set; }

        /// <summary>
        /// Network Result
        /// </summary>
        public NetworkResult Network { get; set; }

        /// <summary>
        /// Locale Result
        /// </summary>
        public BasePreCheckResult Locale { get; set; }

        /// <summary>
        /// Logged in User Info Result
        /// </summary>
        public LoggedUserInfoResult LoggedInUserInfo { get; set; }

        /// <summary>
        /// OS Result
        /// </summary>
        public BasePreCheckResult OS { get; set; }

        /// <summary>
        /// Firewall
        /// </summary>
        public BasePreCheckResult Firewall { get; set; }

        /// <summary>
        /// Critical Applications Result
        /// </summary>
        public CriticalAppsResult Applications { get; set; }
    }

    /// <summary>
    /// Base pre check result
    /// </summary>
    public class BasePreCheckResult
    {
        /// <summary>
        /// Success
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// Failure details if any
        /// </summary>
        public string Details { get; set; }

        /// <summary>
        /// Failure code if any
        /// </summary>
        public int FailureCode { get; set; } // Using int instead of string for failurecode
    }

    /// <summary>
    /// Critical Apps Result
    /// </summary>
    public class CriticalAppsResult : BasePreCheckResult
    {
        /// <summary>
        /// List of critical Application names
        /// </summary>
        public List<string> ApplicationsList { get; set; }
    }

    /// <summary>
    /// Network Result
    /// </summary>
    public class NetworkResult : BasePreCheckResult
    {
        /// <summary>
        /// Wifi
        /// </summary>
        public WifiResult Wifi { get; set; }

        /// <summary>
        /// LAN
        /// </summary>
        public LanResult Lan { get; set; }
    }

    /// <summary>
    /// Wifi Result
    /// </summary>
    public class WifiResult
    {
        /// <summary>
        /// wifi or lan
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Error Details
        /// </summary>
        public string WifiName { get; set; }

        // Is wifi authenticated
        public bool Authenticated { get; set; }
    }

    /// <summary>
    /// LAN Result
    /// </summary>
    public class LanResult
    {
        /// <summary>
        /// Error Details
        /// </summary>
        public string LanName { get; set; }

        /// <summary>
        /// wifi or lan
        /// </summary>
        public string Type { get; set; }
    }

    /// <summary>
    /// Logged in UserInfo result
    /// </summary>
    public class LoggedUserInfoResult
    {
        // Is logged In user admin
        public bool Admin { get; set; }

        /// <summary>
        ///Where did the error occur
        /// </summary>
        public string Details { get; set; }

        /// <summary>
        /// Failure code
        /// </summary>
        public int FailureCode { get; set; }

        /// <summary>
        /// Profile name
        /// </summary>
        public string ProfileName { get; set; }

        /// <summary>
        /// Account picture
        /// </summary>
        public string AccountPicture { get; set; }

        /// <summary>
        /// User home location
        /// </summary>
        public string UserHomeLocation { get; set; }
    }

    /// <summary>
    /// Warning List
    /// </summary>
    public class WarningList
    {
        /// <summary>
        /// List of applications
        /// </summary>
        public List<string> ApplicationsList { get; set; }
    }

    /// <summary>
    /// Install Application
    /// </summary>
    public class InstallApplicationResponseData : IResponseData
    {
        /// <summary>
        /// May be null when no applications were reported, so callers must check before iterating.
        /// </summary>
        public List<ApplicationDetails>? ApplicationsList { get; set; }

        /// <summary>
        /// Success or Failure
        /// </summary>
        public bool Success { get; set; }
    }

    /// <summary>
    /// Generic class for application Details and Install Details
    /// </summary>
    public class ApplicationDetails
    {
        // Setting application id
        public string SettingId { get; set; }
        // Application name
        public string ApplicationName { get; set; }
    }

    /// <summary>
    /// Migration Complete
    /// </summary>
    public class MigrationCompleteOnTargetData : IResponseData
    {
        /// <summary>
        /// Both values are plain strings; any structure inside them is decided by the sender.
        /// </summary>
        public string Result { get; set; }
        public string ResponseDataForMigrationComplete { get; set; }
    }

    /// <summary>
    /// Migration Getting Detailed Report
    /// </summary>
    public class MigrationDetailedReportResponseData : IResponseData
    {
        /// <summary>
        /// Migration id
        /// </summary>
        public string MigrationId { get; set; }

        /// <summary>
        /// Summary values are untyped objects, so consumers must cast each entry to the type they
        /// expect.
        /// </summary>
        public Dictionary<string, object>? SumamryData { get; set; }

        /// <summary>
        /// Each report part is nullable and may be absent independently of the others.
        /// </summary>
        public List<UserAccounts>? UserAccounts { get; set; }

        public List<MigrationReportSummary.UserSettings>? UserSettings { get; set; }

        public ReportFolderTreeDetailsCoreToUI? FolderTreeDetailsCoreToUI { get; set; }

        /// <summary>
        /// UI Report data structure
        /// </summary>
        public MigrationReportSummary.MigrationReport MigrationReport { get; set; }
    }

    /// <summary>
    /// Migration Entitlement Details
    /// </summary>
    public class MigrationEntitlementDetails
    {
        /// <summary>
        /// IsMigrationEnabled
        /// </summary>
        public bool IsMigrationEnabled { get; set; }

        /// <summary>
        /// ExpiryDate
        /// </summary>
        public DateTime ExpiryDate { get; set; }

        /// <summary>
        /// IsExpired
        /// </summary>
        public bool IsExpired { get; set; }

        /// <summary>
        /// IsMigrationCompleted
        /// </summary>
        public bool IsMigrationCompleted { get; set; }

        /// <summary>
        /// ShowMigrationBanner
        /// </summary>
        public bool ShowMigrationBanner { get; set; }

        /// <summary>
        /// ShowDataMigrationFeature
        /// </summary>
        public bool ShowDataMigrationFeature { get; set; }

        /// <summary>
        /// Check for multiple Migration
        /// </summary>
        public bool IsMultipleMigrationCompleted { get; set; }

        /// <summary>
        /// Id of last migration
        /// </summary>
        public string MigrationId { get; set; }

        /// <summary>
        /// Is Last migration incomplete.
        /// </summary>
        public bool IsLastMigrationIncomplete { get; set; }
        /// <summary>
        /// Purchase Date of migration in UI 
        /// </summary>
        public DateTime PurchaseDate { get; set; }

        /// <summary>
        /// Eligibility and banner visibility are separate flags, so being eligible does not by
        /// itself show the banner.
        /// </summary>
        public bool IsDSSUpgradeEligible { get; set; }

        public bool DSSBanner { get; set; }
    }

    /// <summary>
    /// OS Recovery Banner Details
    /// </summary>
    public class OsRecoveryBannerDetails
    {
        /// <summary>
        /// When true, the UI shows progress of an OS recovery in place of the plain banner.
        /// </summary>
        public bool OSRecoveryViewProgress { get; set; }

    }

    /// <summary>
    /// Manual Upgrade Banner Details
    /// </summary>
    public class ManualUpgradeBannerDetails
    {
        /// <summary>
        /// A completed update and banner visibility are tracked separately, so the banner can stay
        /// hidden either way.
        /// </summary>
        public bool IsUpdateComplete { get; set; }

        public bool ShowBanner { get; set; }
    }

    /// <summary>
    /// Migration Estimated Time response
    /// </summary>
    public class MigrationEstimatedTimeResponseData : IResponseData
    {
        /// <summary>
        /// Speed arrives as text, so estimates derived from it must parse it first.
        /// </summary>
        public string AverageTransferSpeed { get; set; }
    }

    /// <summary>
    /// UserAccount Class
    /// </summary>
    public class UserAccounts
    {
        /// <summary>
        /// Profile id
        /// </summary>
        public string ProfileId { get; set; }

        /// <summary>
        /// User Display Name
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Account Picture
        /// </summary>
        public string AccountPicture { get; set; }

        /// <summary>
        /// User Home Location
        /// </summary>
        public string UserHomeLocation { get; set; }

        /// <summary>
        /// Logged InUser
        /// </summary>
        public bool LoggedInUser { get; set; }

        /// <summary>
        /// User Name
        /// </summary>
        public string UserName { get; set; }

    }

    /// <summary>
    /// Migration Try Application Install Class
    /// </summary>
    public class MigrationInstallApplicationsResponseData : IResponseData
    {
        /// <summary>
        /// Failed List of Applications
        /// </summary>
        public string ApplicationsList { get; set; }

        /// <summary>
        /// Success or Failed
        /// </summary>
        public string Success { get; set; }
    }

    /// <summary>
    /// Migration Report Response Data
    /// </summary>
    /// <remarks>
    /// Migration Report Summary - For  each migration this label along with other details is shown to the user. 
    /// Such as migrated from, time elapsed.
    /// </remarks>
    [SupportedOSPlatform("windows")]
    public class MigrationReportResponseData : IResponseData
    {
        /// <summary>
        /// Reboot Required
        /// </summary>
        public bool RebootRequired { get; set; }

        /// <summary>
        /// Reason for reboot(msg key)
        /// </summary>
        public string ReasonForRebootKey { get; set; }

        /// <summary>
        /// Reason for reboot(msg value)
        /// </summary>
        public string ReasonForRebootValue { get; set; }

        /// <summary>
        /// Migration occured Date
        /// </summary>
        public string MigrationOccuredDate { get; set; }

        /// <summary>
        /// Migration occured Time
        /// </summary>
        public string MigrationOccuredTime { get; set; }

        /// <summary>
        /// Migrated From
        /// </summary>
        public string MigratedFrom { get; set; }

        /// <summary>
        /// Time Elapsed
        /// </summary>
        public string TimeElapsed { get; set; }

        /// <summary>
        /// Report sections come from the migration report summary types and may be null when not
        /// produced.
        /// </summary>
        public MigrationReportSummary.UserSettings UserSettings { get; set; }

        public MigrationReportSummary.CommonFolder CommonFolder { get; set; }

        public MigrationReportSummary.DriveSpaceInfo DriveSpaceInfo { get; set; }

        public MigrationReportSummary.MigrationReport MigrationReport { get; set; }
    }

    /// <summary>
    /// Migration Start Data
    /// </summary>
    public class MigrationStartData : IResponseData
    {
        /// <summary>
        /// Migration Start Error List -ErrorCode,category
        /// </summary>
        public object? MigrationStartErrorList { get; set; }

        /// <summary>
        /// Migration Category Type - for detailed report backwards compatibility
        /// </summary>
        public int MigrationCategory { get; set; }
    }

    /// <summary>
    /// Migration Staus Data
    /// </summary>
    public class MigrationStatusData : IResponseData
    {
        /// <summary>
        /// Links progress entries to the migration they belong to.
        /// </summary>
        public string MigrationId { get; set; }

        /// <summary>
        /// Per-setting progress; null when no settings are being migrated.
        /// </summary>
        public List<MigrationReportSummary.SettingMigrationProgress>? SettingMigrationProgress { get; set; }

        /// <summary>
        /// File copy progress for common folders, separate from settings progress.
        /// </summary>
        public MigrationReportSummary.CommonFileProgressForMigrationStatus CommonFileProgress { get; set; }
    }

    /// <summary>
    /// NetworkBattery Status Details
    /// </summary>
    public class NetworkBatteryStatusDetails
    {
        /// <summary>
        /// Both checks start as passed, so only an explicit failure marks them false.
        /// </summary>
        public bool IsBatteryStatusSuccess { get; set; } = true; // By default it will be true
        public bool IsNetworkStatusSuccess { get; set; } = true; // By default it will be true

        /// <summary>
        /// Is New Network Battery msg to old or new pc
        /// </summary>
        public bool NewPC { get; set; }

        /// <summary>
        /// Failurce Code
        /// </summary>
        public int FailureCode { get; set; } // Using int instead of string for failurecode

        /// <summary>
        /// Failed at which module.
        /// </summary>
        public string Details { get; set; }

        /// <summary>
        /// Wifi / LAN
        /// </summary>
        public string WifiName { get; set; } = String.Empty;

        /// <summary>
        /// Lan Name
        /// </summary>
        public string LanName { get; set; } = String.Empty;

        /// <summary>
        /// Wifi Type - WPA/WPA2-Enterprise/WPA2-Personal/Open/Open but requires authentication
        /// </summary>
        public string WifiType { get; set; }

        /// <summary>
        /// LAN Type - EAP/Non-EAP
        /// </summary>
        public string LanType { get; set; }

    }

    /// <summary>
    /// Pairing Confirmation response
    /// </summary>
    public class PairingConfirmationData : IResponseData
    {
        /// <summary>
        /// Failure code
        /// </summary>
        public int FailureCode { get; set; } // Using int instead of string for failurecode

        /// <summary>
        /// Failed at which component/module
        /// </summary>
        public string Component { get; set; }

        /// <summary>
        /// Where did the error occur
        /// </summary>
        public string Details { get; set; }

        /// <summary>
        /// Hostname of paired PC
        /// </summary>
        public string HostnameOfPairedPC { get; set; }

        /// <summary>
        /// Model of paired PC
        /// </summary>
        public string ModelOfPairedPC { get; set; }

        /// <summary>
        /// Retry delay in seconds, after which progress should auto start
        /// </summary>
        public string RetryDelayInSeconds { get; set; }

        /// <summary>
        /// Success / Failure
        /// </summary>
        public bool PairingStatus { get; set; }

        /// <summary>
        /// For OS data update type
        /// </summary>
        public bool NewPC { get; set; }

        /// <summary>
        /// Error Category
        /// </summary>
        public string ErrorCategory { get; set; }
    }

    /// <summary>
    /// Pairing Verification code request
    /// </summary>
    public class PairingVerificationCodeRequestData : IResponseData
    {
        /// <summary>
        /// Verification Code Length
        /// </summary>
        public string VerificationCodeLength { get; set; }

        /// <summary>
        /// Validation RegEx
        /// </summary>
        public string ValidationRegEx { get; set; }
    }

    /// <summary>
    /// PreCheck Details
    /// </summary>
    public class PreCheckDetails
    {
        /// <summary>
        /// JobID
        /// </summary>
        public string JobID { get; set; }

        /// <summary>
        /// Component Name
        /// </summary>
        public string Component { get; set; }

        /// <summary>
        /// PrecheckStatus
        /// </summary>
        public bool IsPreCheckSuccess { get; set; } = true;

        /// <summary>
        /// List of error Info
        /// </summary>
        public List<PreCheckErrorList> PreCheckErrorList {  get; set; }

        /// <summary>
        /// List Of applications is there.
        /// This is of only OS critical application missing.
        /// </summary>
        public List<string> ApplicationsList { get; set; }
    }

    /// <summary>
    /// One pre-check failure for display; ErrorType defaults to Error unless a check downgrades it.
    /// </summary>
    public class PreCheckErrorList
    {
        public ECdmErrorCategory ErrorCategory { get; set; }
        public ECdmDisplayStatus DisplayStatus { get; set; }
        /// <summary>
        /// Priority is a string here but an int in CompatibilityErrorList, so sorting must parse
        /// it.
        /// </summary>
        public string PriorityNo { get; set; }
        public EErrorType ErrorType { get; set; } = EErrorType.Error;
        /// <summary>
        /// Int code, matching the int FailureCode of the pre-check results.
        /// </summary>
        public int FailureCode { get; set; }
    }

}
