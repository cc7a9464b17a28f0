namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Enum for notification status
/// </summary>
public enum ENotificationStatus
{
    /// <summary>
    /// Valid is 0, so an unset status reads as Valid.
    /// </summary>
    Valid,
    Expired,
    Completed,
    InValid,
    Failed,
    Disabled,
    Success,
    Deleted
}
