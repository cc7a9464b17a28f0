namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Enum for scan type.
/// </summary>
public enum EScanType
{
    /// <summary>
    /// Scan is 0 and is the default.
    /// </summary>
    Scan,
    Fix
}
