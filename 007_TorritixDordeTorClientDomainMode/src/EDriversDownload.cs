/*
 * The keys for driver download payloads take implicit values from 0 in declared order, so Drivers
 * is 0, FileProgress is 16 and HeaderDetails is 30.
 */
namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Enum representation of keys in driver download message payloads.
/// </summary>
public enum EDriversDownload
{
    Drivers,
    DriverId,
    ProductScanEnabled,
    ProductCode,
    ServiceTag,
    OSLocale,
    OSCode,
    Status,
    Error,
    Message,
    UpdatesFound,
    Updates,
    DriverRecommended,
    DriverSecurity,
    DriverCritical,
    DriverOptional,
    FileProgress,
    IsFinalResponse,
    ErrorDetails,
    ScanProgress,
    MaxValue,
    CurrValue,
    InternetStatus,
    DriverDetails,
    RecoredID,
    RestorePointCreated,
    InternetFailure,
    DNDSystemSupport,
    OverallProgress,
    DriverScanType,
    /// <summary>
    /// C# allows this trailing comma, so a new key can be appended without editing this line.
    /// </summary>
    HeaderDetails,
}
