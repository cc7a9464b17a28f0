/*
 * Keys of init messages, valued from 0 in declared order, with ProxyURL at 0 and SupportLevel last
 * at 21.
 */
namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Enum of Init messages.
/// </summary>
public enum EInitMessage
{
    ProxyURL,
    ProxyPort,
    ProxyUser,
    ProxyPassword,
    ProxyIP,
    Upload,
    Entitlement,
    Platform,
    ServiceTag,
    HashLookupURL,
    /// <summary>
    /// ProxyType sits apart from the other proxy keys, at value 10.
    /// </summary>
    ProxyType,
    Download,
    Context,
    NotificationLow,
    NotificationMedium,
    NotificationHigh,
    ServiceLevelCode,
    BeginDate,
    EndDate,
    Locale,
    WarrantyList,
    SupportLevel
}
