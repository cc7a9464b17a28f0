namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Types of hardware scans for the purpose of saving in scan history.
/// Note: only used for saving history, so only defined in UI
/// </summary>
public enum EHardwareHistoryScanType
{
    /// <summary>
    /// Upper-case names; any text produced from these names comes out upper-case.
    /// </summary>
    DEFAULTSCAN,
    FULLSCAN,
    OPENCASE
}
