/*
 * Job names used for tracking status, valued from 0 in declared order, from RunHWDiags at 0 to
 * BoostPerformanceScan at 29.
 */
namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Registry key for job status
/// </summary>
public enum EMessageTrackerkey
{
    RunHWDiags,
    DoEnumeration,
    CDMInit,
    Migration,
    CleanFilesScan,
    OptimizeNetworkScan,
    TunePerformanceScan,
    SecurityScan,
    OsRecovery,
    OsRecoveryPreSetup,
    OsRecoveryScan,
    UIDrivers,
    ScheduleScanDrivers,
    DIYSoftwareScan,
    CancelSoftwareScan,
    ScheduleScanSystemOptimization,
    JobStatusForCDM,
    EsupportDriver,
    Remediation,
    Pcdr,
    IDiags,
    /// <summary>
    /// The numbers in the DIY names are not their values: DIY1Scan is 21 and DIY20Scan is 28.
    /// </summary>
    DIY1Scan,
    DIY3Scan,
    DIY4Scan,
    DIY5Scan,
    DIY6Scan,
    DIY13Scan,
    DIY15Scan,
    DIY20Scan,
    BoostPerformanceScan
}
