namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Enum for enumeration type.
/// </summary>
public enum EEnumerationType
{
    /// <summary>
    /// None is 0 and is the default.
    /// </summary>
    None,
    Default,
    Force
}
