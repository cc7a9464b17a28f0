namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Hardware status of a tested unit.
/// </summary>
public enum EHardwareStatus
{
    /// <summary>
    /// Normal is 0 and is the default for an unset status.
    /// </summary>
    Normal,
    Warning,
    Error
}
