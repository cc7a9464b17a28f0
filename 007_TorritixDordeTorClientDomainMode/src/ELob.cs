namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Indicates the lines of business type.
/// </summary>
public enum ELob
{
    /// <summary>
    /// Consumer is 0 and is the default line of business.
    /// </summary>
    Consumer,
    Commercial
}
