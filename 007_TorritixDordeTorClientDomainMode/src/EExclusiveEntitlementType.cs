namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Enum for exclusive entitlement type.
/// </summary>
public enum EExclusiveEntitlementType
{
    /// <summary>
    /// N5 is 0 and is the default, since no None member exists.
    /// </summary>
    N5,
    DSS,
    AVS,
    AVN,
    VPN
}
