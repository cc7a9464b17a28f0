namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Enum for Feature Modules For keys.
/// </summary>
public enum EFeatureSettingKeys
{
    /// <summary>
    /// Value of outplinconfiguration feature.
    /// </summary>
    ServiceTagRegularExpression,
    /// <summary>
    /// RangeMinimumValue and RangeMaximumValue are separate keys, and nothing here checks that
    /// minimum does not exceed maximum.
    /// </summary>
    RangeMinimumValue,
    RangeMaximumValue,

    /// <summary>
    /// Configuration information for archival of the DDV Data.
    /// </summary>
    DDVArchiveDataNumberOfDays,
    /// <summary>
    /// Numbered after DDVArchiveDataNumberOfDays.
    /// </summary>
    ClickFeedPeriodicUploadInterval,
    RetryCountForPeriodicUpload,

    /// <summary>
    /// Numbered after RetryCountForPeriodicUpload.
    /// </summary>
    DotNetDownloadURL,
    RequiredDotNetVersion,
    SystemTermYears,

    /// <summary>
    /// Configuration for Wifi troubleshooter
    /// </summary>
    HashDBDetails,

    //Defined for DRIVERUPDATE events.
    DriverUpdateBUid,
    /// <summary>
    /// Numbered after DriverUpdateBUid.
    /// </summary>
    FullSysInfoUploadDays,
    OutOfPlanConfigurationSystemAge,
    TdRemoteAction,

    /// <summary>
    /// Out of plan configuration for Debug upload alert.
    /// </summary>
    AlertDebugUpload,
    /// <summary>
    /// Numbered after AlertDebugUpload.
    /// </summary>
    SysInfoDebugUploadDays,
    AutoInstallationComponents,
    DataConsentNotifications,
    IotChannelsExpansion,
    CustomAddOnIOTPushTime,
    RemoteActionCommandExpiryPeriod,

    /// <summary>
    /// Timeout value for the non admin user to be activated and continue working before default mode resumes
    /// </summary>
    TemporaryAdminSessionTimeout,
    /// <summary>
    /// New keys go after MandatoryScheduleScanTimeInterval so existing numbers are kept.
    /// </summary>
    IotCommandTimeOut,
    MandatoryScheduleScanTimeInterval
}
