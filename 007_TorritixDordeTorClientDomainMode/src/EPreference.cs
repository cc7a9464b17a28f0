namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Preference type values.
/// </summary>
public enum EPreference
{
    /// <summary>
    /// None is 0; the others take their numbers from position.
    /// </summary>
    None,
    AcceptInstallUpdate,
    SwInfoCollection,
    IdentificationInformation,
    ShowNotification,
    ShowUserInterface,
    ManageDriver,

    /// <summary>
    /// Used to enable or disable the scheduled scan.
    /// </summary>
    ScheduleScan,

    /// <summary>
    /// Used to enable or disable the clean files.
    /// </summary>
    CleanFiles,

    /// <summary>
    /// These members carry no summary; their numbers follow position.
    /// </summary>
    TunePerformance,
    NetworkOptimization,
    VirusDetection,
    ScanHardware,
    Role,

    /// <summary>
    /// Used to open the UI for setting schedule scans.
    /// </summary>
    ShowScheduleScanUserInterface,

    /// <summary>
    /// File Upload.
    /// </summary>
    FileUpload,

    /// <summary>
    /// To control notification popup shown during Service scan remote action.
    /// </summary>
    SuppressRemoteScanNotification,

    /// <summary>
    /// To control notification popup shown during Reboot remote action.
    /// </summary>
    SuppressRebootNotification,

    /// <summary>
    /// Preference to enable custom catalog driver fix for F402.
    /// </summary>
    CustomCatalogDriverFix,

    /// <summary>
    /// Preference to Enable Non Stress Mode non admin
    /// </summary>
    CanRunOnlyNonStressTests,

    /// <summary>
    /// Option to enable/disable Clean files schedule scan.
    /// </summary>
    CanRunCleanFilesScheduleScan,

    /// <summary>
    /// Option to enable/disable Tune Performance schedule scan.
    /// </summary>
    CanRunTunePerformanceScheduleScan,

    /// <summary>
    /// Option to enable/disable Network Optimization schedule scan.
    /// </summary>
    CanRunNetworkOptimizationScheduleScan,

    /// <summary>
    /// Option to enable/disable Virus and Malware schedule scan.
    /// </summary>
    CanRunVirusAndMalwareScheduleScan,

    /// <summary>
    /// Numbered after CanRunVirusAndMalwareScheduleScan.
    /// </summary>
    EnableBackgroundScan,
    CanApplySmartDriverModel,
    CanRegisterMandatoryScanJob,

    /// <summary>
    /// Whether the user who executed the operation is having admin privilege or not.
    /// </summary>
    IsElevated,

    /// <summary>
    /// Contains preferred start time for the remote workflow.
    /// </summary>
    RemoteActionStartTime,

    /// <summary>
    /// Contains preferred end time for the remote workflow.
    /// </summary>
    RemoteActionEndTime,

    /// <summary>
    /// Keeps track of updates to Device Configuration Reference Model localized catalog preference changes.
    /// </summary>
    DcrmPreferenceUpdatedOn,

    /// <summary>
    /// Used to enable or disable the boost performance scan.
    /// </summary>
    BoostPerformance,

    /// <summary>
    /// Option to enable/disable boost performance schedule scan.
    /// </summary>
    CanRunBoostPerformanceScheduleScan,
    /// <summary>
    /// Option to enable/disable hardware and system analysis scan for non admin user
    /// </summary>
    CanRunHardwareScaByNonAdminUser,
    /// <summary>
    /// Option to enable/disable driver install option for non admin user
    /// </summary>
    CanRunDriverInstallByNonAdminUser
}
