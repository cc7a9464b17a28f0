namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Notification Identifiers
/// </summary>
public enum ENotification
{
    /// <summary>
    /// The only member, with value 0; EFeatureName has a member with the same name but a different
    /// value.
    /// </summary>
    NotificationQueueId
}
