namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Manual Upgrade state.
/// </summary>
public enum EManualUpgradeState
{
    /// <summary>
    /// None is 0, meaning no manual upgrade is in progress.
    /// </summary>
    None,
    ManualUpgradeStarted,
    ManualUpgradeInformUser
}
