/*
 * Upload flow filters, valued 0 to 4 from AnonymousRegistration through ClickFeedUpload.
 */
namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// RenewablePeriodFlow filter
/// </summary>
public enum ERenewablePeriodFlow
{
    AnonymousRegistration,
    PeriodicUpload,
    AlertUpload,
    HeartBeatUpload,
    ClickFeedUpload
}
