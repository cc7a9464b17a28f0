namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Enum for valid features related with UILaunch.
/// </summary>
public enum EFeatureName
{
    /// <summary>
    /// None is 0; every other value comes from its position, so new members go at the end to keep
    /// existing numbers.
    /// </summary>
    None,
    /// <summary>
    /// Default out of plan configuration
    /// </summary>
    OutOfPlanConfiguration,

    /// <summary>
    /// Default Torritix Privacy Protect configuration
    /// </summary>
    TorritixPrivacyProtect,

    /// <summary>
    /// Default DordeTor warranty banner
    /// </summary>
    WarrantyBanner,

    /// <summary>
    /// Default hardware scan configuration
    /// </summary>
    HardwareScan,

    /// <summary>
    /// Default hardware schedule scan configuration
    /// </summary>
    HardwareScheduleScan,

    /// <summary>
    /// Default driver scan configuration
    /// </summary>
    DriverScan,

    /// <summary>
    /// Default driver installation configuration
    /// </summary>
    DriverInstallation,

    /// <summary>
    /// Drivers and downloads system support configuration
    /// </summary>
    GetDriversAndDownloadsSystemSupport,

    /// <summary>
    /// Feature to check if UI can detect drivers
    /// </summary>
    CanRunDriverScan,

    /// <summary>
    /// Default Manage Driver configuration
    /// </summary>
    ManageDriver,

    /// <summary>
    /// Default clean files scan configuration
    /// </summary>
    CleanFilesScan,

    /// <summary>
    /// Default clean files fix configuration
    /// </summary>
    CleanFilesFix,

    /// <summary>
    /// Default network optimization configuration
    /// </summary>
    NetworkOptimizationScan,

    /// <summary>
    /// Takes the next number after NetworkOptimizationScan; no XML summary is given for it.
    /// </summary>
    NetworkOptimizationFix,

    /// <summary>
    /// Default antivirus scan configuration
    /// </summary>
    AntiVirusScan,

    /// <summary>
    /// Follows AntiVirusScan in the numbering.
    /// </summary>
    AntiVirusFix,

    /// <summary>
    /// Default TunePerformance scan configuration
    /// </summary>
    TunePerformanceScan,

    /// <summary>
    /// Follows TunePerformanceScan in the numbering.
    /// </summary>
    TunePerformanceFix,

    /// <summary>
    /// These antivirus toggles take consecutive values in this order.
    /// </summary>
    HideAntiVirus,
    DisableAntiVirus,
    EnableAntiVirus,
    VirusDetection,

    /// <summary>
    /// DataTransmission and SoftwareScan carry no summary; their numbers follow position.
    /// </summary>
    DataTransmission,
    SoftwareScan,
    /// <summary>
    /// Feature to check if UI can detect Boost Performance
    /// </summary>
    CanRunBoostPerformanceScan,
    /// <summary>
    /// Follows CanRunBoostPerformanceScan in the numbering.
    /// </summary>
    CanRunNetworkOptimizationScan,

    CanRunAntivirusScan,

    /// <summary>
    /// Configuration details for the settings page
    /// </summary>
    SettingsPage,

    /// <summary>
    /// Configuration details for the troubleshoot page
    /// </summary>
    TroubleShootPage,

    /// <summary>
    /// Configuration details for the Get Support page
    /// </summary>
    GetSupportPage,

    /// <summary>
    /// Configuration details for the History summary
    /// </summary>
    History90DaysSummary,

    /// <summary>
    /// Configuration details for the History Filter
    /// </summary>
    HistoryFilter,

    /// <summary>
    /// Configuration details for the Profile
    /// </summary>
    Profile,

    /// <summary>
    /// Number comes from position between Profile and CaseCreationManual.
    /// </summary>
    SendOutOfEntitlementOrWarrantyAlerts,

    /// <summary>
    /// Configuration details for Manual Case creation
    /// </summary>
    CaseCreationManual,

    /// <summary>
    /// Shares its name with the check that EPrerequisiteType describes.
    /// </summary>
    RenewablePeriodControlLogicCheck,

    // Default case response configuration
    CreateAutoCase,

    /// <summary>
    /// Number follows CreateAutoCase.
    /// </summary>
    AnalyticalUploadRequired,

    /// <summary>
    /// OsRecovery precedes its notification members in the numbering.
    /// </summary>
    OsRecovery,

    /// <summary>
    /// These OS recovery notification names also exist in ENotificationName with different numbers,
    /// so convert between the two by name, not by value.
    /// </summary>
    OsRecoveryInstallNotification,
    OsRecoveryPartitionInProgressNotification,
    OsRecoveryFirstBackUpNotification,
    OsRecoveryViewProgressNotification,
    OsRecoverySuccessfulInstallationNotification,
    OsRecoveryFreeSpaceNotification,
    OsRecoveryPresetupInterruptedNotification,

    /// <summary>
    /// Feature Name for DSS scan related notification.
    /// </summary>
    DSSNotification,

    /// <summary>
    /// Number follows DSSNotification.
    /// </summary>
    HardwareDiagnosticProactiveNotification,

    /// <summary>
    /// Number follows HardwareDiagnosticProactiveNotification.
    /// </summary>
    DdvHardwareMonitoringProactiveNotification,

    /// <summary>
    /// Feature name for Hardware failure events.
    /// </summary>
    HardwareFailureNotification,

    /// <summary>
    /// Feature name for driver update events
    /// </summary>
    DriversUpdateNotification,

    /// <summary>
    /// Feature name for MSP install events.
    /// </summary>
    MSPInstalledNotification,

    /// <summary>
    /// Feature name for event to notify optimization and dust detection.
    /// </summary>
    OptimizeSystemNotification,

    /// <summary>
    /// Feature Name for event to notify PUP detection.
    /// </summary>
    PUPNotification,

    /// <summary>
    /// Feature Name for event to notify case creation.
    /// </summary>
    CaseCreatedNotification,

    /// <summary>
    /// Feature Name for case status notification.
    /// </summary>
    CaseStatusNotification,

    //Default Manual Case scan supression
    ScanDuringManualCase,

    /// <summary>
    /// Also appears in ENotificationName with a different number.
    /// </summary>
    VirusNotification,

    /// <summary>
    /// Also appears in ENotificationName with a different number.
    /// </summary>
    LaunchReadyNotification,

    /// <summary>
    /// These warranty names also appear in ENotificationName at other positions.
    /// </summary>
    WarrantyStatusNotification,
    WarrantyExpiredNotification,

    /// <summary>
    /// Also appears in ENotificationName with a different number.
    /// </summary>
    MigrationAssistRemindMeLaterNotification,

    /// <summary>
    /// Also appears in ENotificationName with a different number.
    /// </summary>
    EraseRemindMeLaterNotification,

    /// <summary>
    /// The DSS members here are ordered differently from those in ENotificationName.
    /// </summary>
    DSSCampaignNotification,
    DSSCleanFileNotification,
    DSSOptimizeNetworkNotification,
    DSSGVirusOrMalwareNotification,
    DSSCampaignTakeOverNotification,

    /// <summary>
    /// ENotificationName lists these security names in a different order, and
    /// SecurityExpiryNotification is not one of them.
    /// </summary>
    SecurityActivateNotification,
    SecurityExpiryNotification,
    SecurityNonEntitledNotification,
    SecurityScheduleScanNotification,

    /// <summary>
    /// The TakeOver members have no counterpart in ENotificationName.
    /// </summary>
    WarrantyStatusTakeOverNotification,
    WarrantyExpiredTakeOverNotification,
    SetupMyPCNotification,

    /// <summary>
    /// Numbered after SetupMyPCNotification.
    /// </summary>
    IotRemoteActionNotification,

    /// <summary>
    /// Sprinklr names appear here and in ENotificationName with different numbers.
    /// </summary>
    SprinklrReminderNotification,
    SprinklrRemoteActionNotification,

    /// <summary>
    /// Also appears in ENotificationName with a different number.
    /// </summary>
    SlowPerformanceNotification,

    /// <summary>
    /// These entitlement names also appear in ENotificationName at other positions.
    /// </summary>
    DSSEntitlementNotification,
    CDMEntitlementNotification,
    WarrantyChangedAposEntitlementNotification,

    /// <summary>
    /// Feature name for running complete scan silently
    /// </summary>
    NotificationAddonJob,

    /// <summary>
    /// These schedule scan notification names also appear in ENotificationName.
    /// </summary>
    RunAllScheduleScanNotification,

    /// <summary>
    /// Numbered after RunAllScheduleScanNotification.
    /// </summary>
    MandatoryScheduleScanNotification,

    /// <summary>
    /// Numbered after MandatoryScheduleScanNotification.
    /// </summary>
    HardwareScheduleScanNotification,

    /// <summary>
    /// Also appears in ENotificationName with a different number.
    /// </summary>
    SilentInstallRestartNowNotification,

    /// <summary>
    /// OOBEPersistentduration keeps its lower-case d; any lookup by name must match it.
    /// </summary>
    OOBEActionCard,
    OOBEPersistentduration,

    /// <summary>
    /// Feature name for passive scan notification.
    /// </summary>
    PassiveScanNotification,

    /// <summary>
    /// These passive scan names also appear in ENotificationName.
    /// </summary>
    PassiveAcPowerRequiredNotification,
    PassiveSystemRestartRequiredNotification,

    /// <summary>
    /// Feature name for informing user that the individual scanning in stopped due to some application that need full screen access is already running.
    /// </summary>
    PassiveUnableToCompleteInstallationNotification,

    /// <summary>
    /// Feature name for General notification template.
    /// </summary>
    PassiveScanInformativeNotification,

    /// <summary>
    /// Also appears in ENotificationName with a different number.
    /// </summary>
    RegistrationNotification,

    /// <summary>
    /// Numbered after RegistrationNotification.
    /// </summary>
    IsSetupMyPCAvailable,

    /// <summary>
    /// Spelled with a lower-case t in "to"; name lookups must match it.
    /// </summary>
    SendFilestoTechSupport,

    /// <summary>
    /// Numbers from here on depend on every earlier member keeping its place.
    /// </summary>
    DataMigration,

    /// <summary>
    /// Numbered after DataMigration.
    /// </summary>
    SreOptimization,

    /// <summary>
    /// Numbered after SreOptimization.
    /// </summary>
    TorritixConnect,

    /// <summary>
    /// Numbered after TorritixConnect.
    /// </summary>
    NotificationSetting,

    /// <summary>
    /// Numbered after NotificationSetting.
    /// </summary>
    BitLockerEncryptionEnabled,

    /// <summary>
    /// Numbered after BitLockerEncryptionEnabled.
    /// </summary>
    Privacy,

    /// <summary>
    /// Numbered after Privacy.
    /// </summary>
    ScheduleScan,

    /// <summary>
    /// Numbered after ScheduleScan.
    /// </summary>
    IsMandatoryScheduleScanEnabled,

    /// <summary>
    /// Holds a different number from ManualUpgradeState.
    /// </summary>
    ManualUpgrade,

    /// <summary>
    /// Numbered after ManualUpgrade.
    /// </summary>
    EnableUserConsent,

    /// <summary>
    /// Holds a different number from RegistrationNotification.
    /// </summary>
    Registration,

    /// <summary>
    /// Preferred time to contact the user for driver/firmware
    /// </summary>
    PrefferedTimeToContact,

    /// <summary>
    /// Preferred contact option, B-user's email, C-users's phone, BC - both
    /// </summary>
    ContactOption,

    /// <summary>
    /// Enable TechRequest app click, if disabled UI auto select case response & won't display TroubleShoot Page.
    /// </summary>
    TTK,

    /// <summary>
    /// Enable TechRequest app Chat State, if disabled UI auto skip trouble shoot page even for 2 & 3 scan with error.
    /// </summary>
    Chatbot,

    /// <summary>
    /// If set to false, cannot explore Torritix trade-in offer options & store benefit will not be shown.
    /// </summary>
    TorritixTradeIn,

    /// <summary>
    /// Enable open support request page
    /// </summary>
    OpenSupportRequest,

    /// <summary>
    /// Enable upload Log Files to cloud
    /// </summary>
    UploadLogFiles,
    /// <summary>
    /// These members carry no summary; their numbers follow position.
    /// </summary>
    SetScheduleScanSystemOptimizationWeekly,
    MicroSurvey,

    /// <summary>
    /// Numbered after MicroSurvey.
    /// </summary>
    UILaunchVersionCheck,
    BSOD,
    AvScanEMEARegion,
    AvScanSuppressedRegion,
    AdvancedExchange,

    /// <summary>
    /// Numbered after AdvancedExchange.
    /// </summary>
    IsChatBotForManualSR,
    EMEARegion,
    EMEASupported,
    ScheduleScanDefaultSettings,
    BiosPasswordSupport,
    InventoryDataRequired,

    /// <summary>
    /// Numbered after InventoryDataRequired.
    /// </summary>
    HideRestorePoint,
    HideFixNowButton,
    DriverScanOnCatalogChange,

    /// <summary>
    /// Numbered after DriverScanOnCatalogChange.
    /// </summary>
    UploadAddOnInfoData,
    DownloadAddOnInfoData,
    EnableWeeklyAutoUpgrade,

    /// <summary>
    /// Numbered after EnableWeeklyAutoUpgrade.
    /// </summary>
    EnableSiteConfiguration,
    EnableUwpShortcuts,

    /// <summary>
    /// Numbered after EnableUwpShortcuts.
    /// </summary>
    LogErrorsToWmi,

    /// <summary>
    /// Numbered after LogErrorsToWmi.
    /// </summary>
    EnableSysInfoUpload,
    EnableAnonymousRegistration,

    /// <summary>
    /// Numbered after EnableAnonymousRegistration.
    /// </summary>
    EnableHalfYearlyRegistrationKeyExchange,
    EnableRegistrationRetryOnFailure,

    /// <summary>
    /// Numbered after EnableRegistrationRetryOnFailure.
    /// </summary>
    IsPreferenceCheckNeededForSDU,

    /// <summary>
    /// Numbered after IsPreferenceCheckNeededForSDU.
    /// </summary>
    EnableNotificationOnReboot,
    DriverImportanceReclassification,
    PatchFailureDebugUpload,
    SysInfoDebugUpload,
    NotificationIdleTimeForCommercial,
    DriverAutoInstallation,
    OfferStorePartsAccessories,

    /// <summary>
    /// Numbered after OfferStorePartsAccessories.
    /// </summary>
    CheckBKCFlag,
    SafelistedPupEnabled,

    /// <summary>
    /// Numbered after SafelistedPupEnabled.
    /// </summary>
    ProxySettings,
    InternetConnectionSettings,

    /// <summary>
    /// Option to enable/disable snooze settings.
    /// </summary>
    SnoozeDailyNotifications,

    /// <summary>
    /// Start time for notifications, 24 Hr format
    /// Relevant to notifications which are limited to certain times.
    /// </summary>
    NotificationsStartTime,

    /// <summary>
    /// End time for snooze, 24 Hr format
    /// Relevant to notifications which is limited to certain times.
    /// </summary>
    NotificationsEndTime,

    /// <summary>
    /// These members name notification categories; numbers follow position.
    /// </summary>
    DIYInformational,
    VirusAndMalware,
    WarrantyAndOffers,
    SupportRequestUpdates,
    AutomaticSystemOptimization,
    AutomaticInstallUpdates,

    /// <summary>
    /// RunScanId is numbered after AutomaticInstallUpdates.
    /// </summary>
    RunScanId,
    /// <summary>
    /// Also the only member of ENotification, where its value is 0 rather than this position.
    /// </summary>
    NotificationQueueId,

    /// <summary>
    /// Numbered after NotificationQueueId.
    /// </summary>
    IsTorritixCertificateInstalled,

    /// <summary>
    /// Numbered after IsTorritixCertificateInstalled.
    /// </summary>
    IsBKCEnabled,

    /// <summary>
    /// Numbered after IsBKCEnabled.
    /// </summary>
    IsAutoInstallEnabled,

    /// <summary>
    /// Matches the name of the EManualUpgradeState enum.
    /// </summary>
    ManualUpgradeState,
    EnableNonAdminAutoUpgradeIn14DaysJob,

    /// <summary>
    /// Persists if AD (non admin user) has any DordeTor feature is enabled in the current temporary admin session
    /// </summary>
    EnableTemporaryAdminSession,
    /// <summary>
    /// Ddac names also appear in ENotificationName with different numbers.
    /// </summary>
    DdacSanitizeNowNotification,
    DdacConfirmDataEraseNotification,
    DdacSixtyEightHourNotification,
    DdacSeventyTwoHourNotification,
    IsDataSanitizationEnabled,
    SystemRestoreDeferAcceptNotification,

    /// <summary>
    /// SystemRestore names also appear in ENotificationName.
    /// </summary>
    SystemRestoreRejectRunLaterNotification,
    SystemRestoreRejectAcceptNotification,
    SystemRestoreRestartNotification,

    /// <summary>
    /// Numbered after SystemRestoreRestartNotification.
    /// </summary>
    MyTorritix,
    EnableDeploymentGroupPolicy,
    SacbDtcRemoteActionNotification,
    EnableTpmFeature,

    /// <summary>
    /// The last member holds the highest value; add new members after it.
    /// </summary>
    CanUploadEsupportLogs,
    IsPendoEnabled,
    BoostPerformanceScan
}
