namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Enum with different values driver status
/// </summary>
public enum EDriverStatus
{
    /// <summary>
    /// Pending is 0, the value an unset field reads as.
    /// </summary>
    Pending,
    Updating,
    Installed,
    Failed,
    Restart,
    Installing,
    Cancelled
}
