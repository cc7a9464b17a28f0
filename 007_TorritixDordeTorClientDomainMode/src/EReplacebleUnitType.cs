namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Enum for Replaceble unit type
/// </summary>
public enum EReplacebleUnitType
{
    /// <summary>
    /// None is 0, meaning no replaceable unit.
    /// </summary>
    None,
    CRU,
    FRU
}
