/*
 * Names each notification the client can raise, with NA as 0 and the rest numbered in declared
 * order up to SacbDtcRemoteActionNotification at 62. Related notifications sit in runs, such as
 * the OsRecovery, Passive, Ddac and SystemRestore groups, so adding a member inside a run
 * renumbers every member after it.
 */
namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Enum to hold notification names
/// </summary>
public enum ENotificationName
{
    /// <summary>
    /// NA is 0, the value an unset field of this type holds.
    /// </summary>
    NA,
    /// <summary>
    /// HardwareFailureNotification is 1 here but not in EFeatureName, which names many of the same
    /// notifications in its own order, so a cast by number between the two enums does not keep the
    /// name.
    /// </summary>
    HardwareFailureNotification,
    SoftwareRemediationNotification,
    DriversUpdateNotification,
    MSPInstalledNotification,
    FullPackageInstalledRestartNotification,
    UpgradeErrorNotification,

    /// <summary>
    /// SA Notifications
    /// </summary>
    OptimizeSystemNotification,
    PUPNotification,
    CaseCreatedNotification,
    CaseStatusNotification,
    VirusNotification,
    LaunchReadyNotification,
    BDBNotification,
    BDBRebootNotification,
    WarrantyStatusNotification,
    WarrantyExpiredNotification,
    SetupMyPCNotification,
    RegistrationNotification,
    MigrationAssistRemindMeLaterNotification,
    Win7SystemNotSupportedNotification,

    /// <summary>
    /// DSS Notifications
    /// </summary>
    DSSCleanFileNotification,
    DSSOptimizeNetworkNotification,
    DSSGVirusOrMalwareNotification,
    DSSCampaignNotification,

    /// <summary>
    /// The OsRecovery run spans 25 to 31, in an order that differs from the matching members of
    /// EFeatureName.
    /// </summary>
    OsRecoveryFreeSpaceNotification,
    OsRecoveryFirstBackUpNotification,
    OsRecoveryViewProgressNotification,
    OsRecoverySuccessfulInstallationNotification,
    OsRecoveryInstallNotification,
    OsRecoveryPresetupInterruptedNotification,
    OsRecoveryPartitionInProgressNotification,

    EraseRemindMeLaterNotification,

    SecurityNonEntitledNotification,
    SecurityScheduleScanNotification,
    SecurityActivateNotification,
    SystemRepairAvailableNotification,

    SlowPerformanceNotification,

    DSSEntitlementNotification,
    CDMEntitlementNotification,

    RunAllScheduleScanNotification,
    MandatoryScheduleScanNotification,
    HardwareScheduleScanNotification,

    PassiveScanNotification,
    PassiveAcPowerRequiredNotification,
    PassiveSystemRestartRequiredNotification,
    PassiveUnableToCompleteInstallationNotification,

    /// <summary>
    /// Notification name for General notification template.
    /// </summary>
    PassiveScanInformativeNotification,

    WarrantyChangedAposEntitlementNotification,

    SilentInstallRestartNowNotification,

    SprinklrReminderNotification,
    SprinklrRemoteActionNotification,

    DdacSanitizeNowNotification,
    DdacConfirmDataEraseNotification,
    DdacSixtyEightHourNotification,
    DdacSeventyTwoHourNotification,

    SystemRestoreDeferAcceptNotification,
    SystemRestoreRejectRunLaterNotification,
    SystemRestoreRejectAcceptNotification,
    SystemRestoreRestartNotification,

    IotRemoteActionNotification,

    OOBEActionCard,
    /// <summary>
    /// SacbDtcRemoteActionNotification is last at 62, so appending after it keeps every existing
    /// value.
    /// </summary>
    SacbDtcRemoteActionNotification
}
