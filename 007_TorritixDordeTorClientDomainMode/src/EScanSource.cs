namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Indicates the interface through which the operation is started.
/// </summary>
public enum EScanSource
{
    /// <summary>
    /// None is 0; the remaining sources follow declaration order, so new ones go at the end.
    /// </summary>
    None,
    UI,
    eSupport,
    Scheduler,
    TechDirect,
    Chat,
    TTK,
    SilentScheduleScan,
    OsRecovery,
    IotRemoteScan,
    BSOD,
    ManualCase,
    /// <summary>
    /// UIFullHardwareScan is separate from UI.
    /// </summary>
    UIFullHardwareScan,
    Remediation
}
