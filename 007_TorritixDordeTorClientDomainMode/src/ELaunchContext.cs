namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Enum for launch context.
/// </summary>
public enum ELaunchContext
{
    /// <summary>
    /// None is 0 and is the default.
    /// </summary>
    None,
    User,
    System
}
