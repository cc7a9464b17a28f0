namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Enum for event tracker source.
/// </summary>
public enum EEventSource
{
    /// <summary>
    /// None is 0; the other names are used exactly as written.
    /// </summary>
    None,
    DDV,
    PANACEA,
    MANUAL,
    EPSA,
    PCDR
}
