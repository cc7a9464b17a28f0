/*
 * Names scheduled jobs and scans, valued from 0 in declared order, from
 * DriversDownloadsScheduleScan at 0 to HalfHourSilentDriverScanOnCatalogChangeJob last at 28.
 */
namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Enum for Schedule Event Name
/// </summary>
public enum EScheduleEventName
{
    DriversDownloadsScheduleScan,
    HardwareScheduleScan,
    SoftwareScheduleScan,
    OptimizeSystemNotificationJob,
    /// <summary>
    /// HalfHourOnlyJob and Halfhourjob are separate members, valued 4 and 5.
    /// </summary>
    HalfHourOnlyJob,
    Halfhourjob,
    Onedayjob,
    FouteenDaysJob,
    Weeklyjob,
    WeeklyDiagsJob,
    MandatoryScanJob,
    /// <summary>
    /// The one-time variants come after the recurring jobs, at 11 to 13, rather than beside them.
    /// </summary>
    DriversDownloadsOneTimeScheduleScan,
    HardwareOneTimeScheduleScan,
    SoftwareOneTimeScheduleScan,
    ScheduleScanRunAllJob,
    ScheduleScanRunAllOneTimeJob,
    HalfHourlyRegistrationRetry,
    HalfYearlyIdentityChangeKeyExchangeJob,
    HalfHourlyIdentityChangeKeyExchangeRetry,
    HalfHourlySiteConfigurationJob,
    HalfHourlyIotSiteConfigurationJob,
    HalfHourlyGroupPolicyWorkflowJob,
    HalfHourTpmRegistrationRetryJob,
    UploadVersionRetry,
    DdacDownloadRetryFourHourlyJob,
    DdacSanitizationFourHourlyJob,
    DdacSixtyEightHoursJob,
    DdacSeventyTwoHoursFinalJob,
    HalfHourSilentDriverScanOnCatalogChangeJob
}
