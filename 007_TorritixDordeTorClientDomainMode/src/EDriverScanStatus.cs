namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Enum values for DriverScan status.
/// </summary>
public enum EDriverScanStatus
{
    /// <summary>
    /// Started is 0, so an unset field reads as Started.
    /// </summary>
    Started,
    Complete,
    Error,
    Cancelled
}
