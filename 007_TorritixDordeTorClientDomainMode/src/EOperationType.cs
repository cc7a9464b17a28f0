namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Indicates the type of operation that is in progress.
/// </summary>
public enum EOperationType
{
    /// <summary>
    /// None is 0, meaning no operation is in progress; the rest follow declaration order.
    /// </summary>
    None,
    HardwareScan,
    Enumeration,
    Migration,
    OsRecovery,
    SoftwareScan,
    DriverScan,
    DriverDownload,
    DriverInstall,
    MandatoryScan,
    RunAllScheduleScan,
    FixPup,
    Security,
    OptimizeNetwork,
    TunePerformance,
    CleanFiles,
    WeeklyDiagsJob,
    Remediation,
    BoostPerformance
}
