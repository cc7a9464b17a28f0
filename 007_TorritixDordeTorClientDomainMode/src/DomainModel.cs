/*
 * Declares the client's shared enums: agent and data-store events, alert sources and status codes,
 * API commands and message ids, application setting keys, case states, CDM request and error
 * values, debug log kinds, and driver install types and error codes, with no logic. Unless a value
 * is written, each member is its predecessor plus one, starting at 0, so inserting or reordering
 * members renumbers those after them wherever values travel as integers. Several names recur
 * across enums with different numbers, so conversions between them must go by name.
 */
using System;

namespace Torritix.DordeTor.Client.DomainModel
{
    public enum EAgentEvents
    {
        ServiceStartCompleted,
        DriverCatalogChangedEvent
    }

    /// <summary>
    /// OnDemandScan is 0 and so the default source; ManualCase ends the list at 4.
    /// </summary>
    public enum EAlertFlowSource
    {
        OnDemandScan,
        DDV,
        ScheduledScan,
        Enqueue,
        ManualCase
    };

    /// <summary>
    /// None is pinned to 0, so FA, TDP and PDP take 1, 2 and 3.
    /// </summary>
    public enum EAlertResolutionType
    {
        None = 0,
        FA,
        TDP,
        PDP
    }

    /// <summary>
    /// None is 0 and the rest count up from it, ending at Depot = 9.
    /// </summary>
    public enum EAlertServiceType
    {
        None = 0,
        PartsOnly,
        PartsandLabor,
        MailIn,
        CarryIn,
        CollectandReturn,
        LaborOnly,
        Other,
        ReturnToBase,
        Depot
    }

    /// <summary>
    /// None takes 0 implicitly and every other member has an explicit code, grouped by tens and
    /// hundreds rather than by declaration order, so RecommendationAvailable (10) and
    /// CaseCreationCompleted (20) sort before NoValidAlerts (30). C# accepts duplicate values
    /// silently: a member added without a value takes its predecessor's value plus one, so placed
    /// after CaseCreationFailed (130) it would become 131 and collide with UserNotRegistered.
    /// </summary>
    public enum EAlertStatus
    {
        None,
        NoValidAlerts = 30,
        ShowPurchaseOption = 40,
        RecommendationAvailable = 10,
        RecommendationFailed = 110,
        RecommendationNotAvailable = 111,
        FileUploadFailed = 120,
        RegistrationFailed = 140,
        InvalidToken = 150,
        InMaintenanceMode = 160,


        // Entitlement lookup result
        UnknownEntitlement = 210,
        InvalidEntitlement = 220,

        // Privacy not enabled
        PrivacyNotEnabled = 230,

        // No alerts were found on the system
        NoAlertsFound = 240,

        // Set when policy file cannot be deserialized
        PolicyFileError = 310,

        // Existing alerts for local denied in Alert Local DB
        ExistingDeniedAlerts = 311,

        //Recommendation or case creation failed as beyond P2 or P80 ICs
        NotInRenewablePeriod = 312,

        // Recommendation or case creation error.
        Error = 313,

        /// <summary>
        /// 314 to 316 continue the 310 run after Error (313).
        /// </summary>
        NoNetworkAvailable = 314,

        DisabledOrOoeRecommendationCompleted = 315,

        DisabledOrOoeRecommendationFailed = 316,

        CaseCreationCompleted = 20,
        CaseCreationFailed = 130,

        /// <summary>
        /// 131 to 137 extend CaseCreationFailed's 130 numerically, though each is written out;
        /// InvalidSubClientType closes the run at 137.
        /// </summary>
        UserNotRegistered = 131,

        ContactDetailsNotFound = 132,

        InvalidProfileId = 133,
        NeverRemindMe = 134,
        PurchaseOptionClicked = 135,
        InvalidServiceTag = 136,
        InvalidSubClientType=137
    }

    /// <summary>
    /// FixPup and UIInstance also exist in EApiMessageId with different values (2 and 6 here, 40
    /// and 55 there), so converting between the two enums must go by name, not by integer cast.
    /// </summary>
    public enum EApiCommand
    {
        Start,
        RunDefault,
        FixPup,
        ScanUIStatus,
        FixUIStatus,
        RunFullScan,
        UIInstance
    }

    /// <summary>
    /// Values count from None = 0 with no gaps, ending at BoostPerformance = 57; the digits in
    /// names such as DIY3 are not the values (DIY3 is 46).
    /// </summary>
    public enum EApiMessageId
    {
        None,
        HardwareDevice,
        HardwareDiags,
        OsRecoveryInitialization,
        OsRecoveryInstall,
        OsRecoveryTroubleshoot,
        OsRecoveryRestorePoints,
        OsRecoverySpaceCheck,
        OsRecoverySaveSettings,
        OsRecoveryApplySnapShot,
        OsRecoveryBackUpExists,
        OsRecoveryDriverScan,
        OsRecoveryDriverInstall,
        OsRecoveryServiceVersion,
        CompatibilityMigrationResponse,
        PreCheckMigrationResponse,
        MigrationInfoDetails,
        MigrationInfoRecalculateSpaceInformationResponse,
        MigrationInfoUISetUpdatedDriveMapping,
        MigrationInfoUIFolderTreeDetailsResponse,
        PairingCodeRequestDetails,
        PairingConfirmation,
        InstallApplicationResponse,
        CloseApplicationResponse,
        MigrationDetailedReportResponse,
        MigrationExpandDetailReportTree,
        MigrationUIDetailedReportResponse,
        MigrationStatus,
        MigrationUICancel,
        MigrationUIStop,
        MigrationError,
        MigrationReportResponse,
        DriverScan,
        DriverInstall,

        DriversDownload,
        RunAll,
        CleanFiles,
        OptimizeNetwork,
        TunePerformance,
        Security,
 
        FixPup,
        GetPup,
        DIY1,
        DIY1Wireless,
        DIY1Wired,
        DIY1Recheck,
        DIY3,
        DIY4,
        DIY5,
        DIY6,
        DIY13,
        DIY15,
        DIY20,
        DIY20Recheck,
        SoftwareScan,
        UIInstance,
        IotRemoteAction,
        BoostPerformance,
    }

    /// <summary>
    /// Privacy is 0 and values rise by one in declaration order, blank lines notwithstanding, up to
    /// SACurrentUserLocalAppSA at 132; inserting a key mid-list renumbers every later key wherever
    /// a setting is handled by number rather than by name.
    /// </summary>
    public enum EAppSetting
    {
        Privacy,
        IsLegacyUpgrade,
        BitLockerEncryptionEnabled,
        EncryptDecryptKey,
        IsNotificationsEnabled,
        SaLanguage,
        ApplicationDataPath,
        IsFirstServiceStartMspCompleted,
        IsUpgradeServiceStartMspCompleted,
        DSSBannerClicked,
        IsMigrationBannerClicked,
        MigrationIncompleteBannerClicked,
        UserConsent,
        AVScan,
        WarrantyBanner,
        IsMigrationRemindLaterClicked,
        MigrationRemindLaterTime,
        IsDataMigrationHomePageShown,

        LastHBTimeStamp,
        IsNewMachineFrequentHBUpdate,
        IsUpdateVersionRegistrationSuccess,
        NotificationIdleTime,
        IsDownloadRetryRequiredForAddOn,
        DownloadRetryCountForAddOn,
        NotificationTypeIds,
        IsUpgrade,
        IsServiceTagChangeDetected,
        EraseRemindLaterClicked,
        EraseRemindLaterTime,
        IsUIConnected,
        AutoUpgradeChecksum,
        IsSetupMyPCNotificationShown,
        IsMicroSurveyRatingCompleted,
        AntiVirusApiSuccess,
        DPPScheduleScanNotificationTriggered,
        DPPScheduleScanNotificationToBePushed,
        LastBSODScanTime,
        DDVLastTimeStamp,
        IotTNCLastAcceptedTime,
        NotificationApprovedTimeStamp,
        ProductScanEnabled,
        IsFullPackageInstalled,
        Source,
        LastMicroSurveyTimeStamp,
        MaintenanceModeTimeStamp,
        AutoCaseCreation,
        IsManualCaseTriggered,
        LatestDiagsInfoFilePath,
        DPPScheduleScanPrivacyProtectionNotificationPushDate,
        SysInfoSentTimeStamp,
        SysInfoValidationFailTimeStamp,
        IsSAAutoLaunch,
        IsAutoUpgrade,
        /// <summary>
        /// The same name exists in EDeploymentType with value 2; here it is 53, so the two are not
        /// interchangeable as integers.
        /// </summary>
        IsHalfHourOnlyJobExecuted,
        MissingNotificationRetryCountForAddOn,
        IsMissingNotificationRetryRequiredForAddOn,
        MissingNotificationTypeIdsInCAB,
        CanSkipRevocationCheck,
        OPMSeedValue,
        OPMHostAddress,

        IsShortcutRequired,
        ShortcutType,
        ShortcutPath,

        IsDesktopShortcutCreated,
        OldShortcutPath,
        OldShortcutType,

        CommercialOrgin,
        DeploymentType,
        DeviceGroupName,
        IsServerUpdated,
        IsSecurityScanDone,
        LastWarrantyCallDateTime,

        IsTorritixCertificateInstalled,
        Locale,
        FormatedFullSysInfoTimeStamp,
        IotRequestId,
        OOBERegistrationtimeStamp,
        AssetDetailsRetryCount,
        RetryUpdateVersionCount,
        LastMyAccountOpenIdCall,
        IsFreshInstall,

        SymmetricKey,
        RsaKeyXmlString,
        Jwt,

        PublicCertificate,
        LastHostNameSent,
        IsChinaCountry,
        LegacyRegistrationId,
        IsTdSystemRestartRequired,
        PowerAdapterNotificationCount,
        IsBKCEnabled,
        IsAutoInstallEnabled,
        AlertPolicyVersion,
        LastSentIsChinaCountrySetting,
        IotSiteConfigTime,
        RunScanId,
        MissingRemediationIdsInCAB,
        MissingIdRetryCountForRemediation,
        IsMissingIdRetryRequiredForRemediation,
        IsDownloadRetryRequiredForRemediation,
        RemediationIds,
        DownloadRetryCountForRemediation,
        PowerAdapterNotificationId,

        UploadCommercialDebugLogOnFailure,
        LastGroupPolicyId,

        OldSymmetricKey,
        DeploymentMode,

        IsSystemRestoreProcessInitiated,
        MstPolicyId,
        RemoteActionCommandExpiryPeriod,
        IsOOBEUploadFiles,
        IsUpgradeWithMst,
        IsTpmRegistrationDone,
        TpmRetryCount,

        SnoozeDailyNotifications,
        DIYInformational,
        VirusAndMalware,
        WarrantyAndOffers,
        SupportRequestUpdates,
        NotificationQueueId,
        NotificationsStartTime,
        NotificationsEndTime,

        ManualUpgradeState,
        ScheduledRemediationIds,
        IsRemediationExecutionRequiredForScheduledMode,
        SubClientType,
        IsAddonExecutionRequiredForScheduledMode,
        ScheduledNotificationIds,
        AddOnMigrationFailed,
        TpmGetJwtRetryCount,
        TpmDebugUploadTimeStamp,
        TpmReRegisterCount,
        SACurrentUserLocalAppSA
    }

    public enum EBiosCodeStatus
    {
        Unknown,
        PasswordSet,
        PasswordNotSet,
        NotApplicable
    }

    /// <summary>
    /// Same seven names in the same order as BradburyDriverTypeNames, so both give Bundle 0 through
    /// IsvDriver 6 and an integer cast between them keeps the name.
    /// </summary>
    public enum EBradburyDriverTypeNames
    {
        Bundle,
        Firmware,
        Bios,
        Application,
        Application2,
        Driver,
        IsvDriver,
    }

    public enum EBsodScan
    {
        DateTime,
        BSODs
    }

    /// <summary>
    /// Starting at High = 1 leaves 0 without a name, so default(ECardRank) matches no member.
    /// </summary>
    public enum ECardRank
    {
        High = 1,
        Medium,
        Low //  The smaller the better.
    }

    public enum ECaseRecommendationStatus
    {
        ShowCaseCreation,
        CreateAutoCase,
        NoCaseRequired
    }

    /// <summary>
    /// HIGH is 0, so an unset ECaseSeverity reads as HIGH.
    /// </summary>
    public enum ECaseSeverity
    {
        HIGH,
        LOW
    }

    /// <summary>
    /// Values run without gaps from CaseServiceUnavailable (0) to ReOpen (25). Pascal-case and
    /// upper-case forms of a status are separate members: CaseServiceUnavailable is 0 but
    /// CASE_SERVICE_UNAVAILABLE is 17, and name lookups do not treat them as the same.
    /// </summary>
    public enum ECaseStatus
    {
        CaseServiceUnavailable,
        CaseAccessException,
        NoCaseUpdated,
        NoCaseDiagnosticsOnly,
        CaseCreated,
        CaseAppended,
        CaseExists,
        NoCaseExists,
        CaseInvalidData,
        InProgress,
        CaseAppendedDispatchAddressUpdateFailed,

        /* based on SupportCase Status */
        Submitted,
        Open,
        CustomerDeferred,
        Resolved,
        Unavailable,
        Closed,

        CASE_SERVICE_UNAVAILABLE,
        CASE_ACCESS_EXCEPTION,
        NO_CASE_UPDATED,
        FORWARDED_SERVICENOW,
        POLICY_UNDEFINED,
        POLICY_THRESHHOLD_NOTREACHED,
        POLICY_DISABLED,
        POLICY_ANALYTICS,
        /// <summary>
        /// ReOpen follows the upper-case group at 25 rather than sitting near Open (12).
        /// </summary>
        ReOpen,
    }

    public enum ECdmCompatibilityStatus
    {
        None,
        Started,
        Progress,
        Completed
    }

    public enum ECdmComponent
    {
        Migration,
        Backup,
        Wipe
    }

    public enum ECdmDisplayStatus
    {
        Processed,
        NotProcessed
    }

    /// <summary>
    /// None is 0 and the default; ErrorCategoryNotFound (13) and Undefined (21) are separate
    /// values. ApplicationsRetry (29) and CloseApplicationsRetry (28) share names with
    /// ECdmErrorStatus members valued 2 and 4, so map between these enums by name.
    /// </summary>
    public enum ECdmErrorCategory
    {
        None,
        OS,
        Battery,
        Network,
        NetworkPublic,
        Locale,
        Admin,
        Applications,
        Profile,
        Firewall,
        RestartMigration,
        MandatoryStop,
        RestartPC,
        ErrorCategoryNotFound,
        BatterySource,
        BatteryTarget,
        Error,
        NetworkSource,
        NetworkTarget,
        ContinueMigration,
        Discard,
        Undefined,
        UnauthenticatedNetwork,
        EraseStartedSourcePC,
        CriticalErrorAfterMigration,
        RetryNetworkTarget,
        RetryNetworkSource,
        VersionMismatchOldDDA,
        CloseApplicationsRetry,
        ApplicationsRetry,
        VersionMismatchOldSA
    }

    /// <summary>
    /// Success is 0, so an unset status reads as Success rather than Failure.
    /// </summary>
    public enum ECdmErrorStatus
    {
        Success,
        Failure,
        ApplicationsRetry,
        CloseApplications,
        CloseApplicationsRetry,
        ApplicationsList
    }

    /// <summary>
    /// ReportFolderTreeDetails (8) and ReScanDrives (9) also appear in ECdmRequestMessage as 31 and
    /// 71.
    /// </summary>
    public enum ECdmMigrationDetails
    {
        UserAccounts,
        UserSettings,
        DriveSpaceInfo,
        CdmMigrationCommonFolder,
        DriveMapping,
        SelectedCommonFiles,
        DeselectedCommonFiles,
        Retry,
        ReportFolderTreeDetails,
        ReScanDrives
    }

    /// <summary>
    /// Success (1), Applications (5) and DisplayErrorCode (17) also exist in ECdmRequestMessage as
    /// 63, 4 and 69, so the two enums cannot be cast into each other.
    /// </summary>
    public enum ECdmReqMsg
    {
        Precheck,
        Success,
        Cancel,
        Close,
        PreCheckSuccess,
        Applications,
        ErrorType,
        OldPCProfile,
        NewPCProfile,
        NetworkName,
        ExtendedPrecheckStatus,
        MigrationStatus,
        Migration,
        Completed,
        InProgress,
        Cancelled,
        Failed,
        DisplayErrorCode
    }

    /// <summary>
    /// Values run gap-free from NewPC = 0 to Reason = 75.
    /// </summary>
    public enum ECdmRequestMessage
    {
        NewPC,
        VerificationCode,
        VerificationCodeLength,
        ValidationRegEx,
        Applications,
        JobID,
        Status,
        Details,
        FailureCode,
        Action,
        MigrationOption,
        Component,
        RetryDelayInSeconds,
        HostnameOfPairedPC,
        ModelOfPairedPC,
        PairingStatus,
        NumberOfAttempts,
        MigrationId,
        SettingMigrationProgress,
        CommonFileProgress,
        RebootRequired,
        ReasonForRebootKey,
        ReasonForRebootValue,
        MigrationOccured,
        MigratedFrom,
        TimeElapsedInSeconds,
        CommonFiles,
        CommonFolder,
        MigrationOccuredDate,
        MigrationOccuredTime,
        TimeElapsed,
        ReportFolderTreeDetails,
        FolderTreeInfo,
        RootDirectory,
        CompatibilityStatus,
        SummaryData,
        MigrationCategory,
        BatteryStatus,
        NetworkStatus,
        Network,
        WifiName,
        WifiType,
        LanName,
        LanType,
        Wifi,
        Lan,
        AverageTransferSpeed,
        DataMigrationUIStage,
        Description,
        SourcePCModel,
        LoggedInUserInfo,
        ErrorNumber,
        Result,
        NoOtherPCFound,
        Recoverable,
        FolderDetails,
        CurrentTransferSpeed,
        RemainingTimeInSeconds,
        CurrentDataTransferredSize,
        TotalDataTransferSize,
        BannerType,
        NewMigration,
        MigrationIncomplete,
        Success,
        ApplicationsList,
        TorritixSoftwareSupport,
        ExcaliburNotification,
        IsNewPCForDataMigration,
        SourcePC,
        DisplayErrorCode,
        JobStatus,
        ReScanDrives,
        InstallApplications,
        Category,
        MigrationReport,
        Reason
    }

    public enum ECdmStage
    {
        PreCheck,
        Compatibility
    }

    /// <summary>
    /// ServiceTagChanged is 0; the eleven events count up to ProxyChanged at 10.
    /// </summary>
    public enum ECentralDataStoreEvents
    {
        ServiceTagChanged,
        OSVersionChanged,
        WarrantyChanged,
        AlertChanged,
        ConnectionStringChanged,
        RegistrationStatusChanged,
        DeviceDeactivated,
        CaseCreated,
        AlertCreated,
        SALanguageChanged,
        ProxyChanged
    }

    /// <summary>
    /// Unlike most enums here, the first member is not a None or Unknown, so the default value is
    /// CUSTOMADDON.
    /// </summary>
    public enum EClientInfoUploadReason
    {
        CUSTOMADDON,
        SATDREMEDIATION,
        VAREMEDIATION,
        DPPAntiVirus,
        AgentPeriodicSync
    }
    
    /// <summary>
    /// Unknown is 0, so an unset source reads as Unknown.
    /// </summary>
    public enum EClientSource
    {
        Unknown,
        UI,
        SRE,
        WPF,
        Notification,
        CDM,
        Core,
        SA,
        IotClient,
        Internal,
        InternalResponse,
        ScheduleScan
    }

    /// <summary>
    /// None is 0; Success is 2, after InvalidSteps.
    /// </summary>
    public enum ECompletedReason
    {
        None,
        InvalidSteps,
        Success,
        StepTimeOut,
        Error,
        Cancel,
        InvalidMessageRouter,
        InvalidStepSkip,
        ClientDisconnected
    }

    /// <summary>
    /// These names carry no paths themselves; ApplicationlogsPath is 0 and CsvLogFilePath 13.
    /// </summary>
    public enum EConstants
    {
        ApplicationlogsPath,
        SoftwareActivity,
        HardwareActivity,
        ManualDriverLocalFolder,
        DriverScanBlackListManifestPath,
        DriverScanHotListManifestPath,
        DriverScanSilentListManifestPath,
        ToolKitFolderPath,
        SREFolderPath,
        ClickFeedLogFilePath,
        DriverLogFilePath,
        ConfigFilesPath,
        BDBDownloadFolderPath,
        CsvLogFilePath
    }

    public enum EContactType
    {
        Primary,
        Secondary
    }

    /// <summary>
    /// eSupport is 0 and the default; header kinds count up to SiteConfig at 8.
    /// </summary>
    public enum EDebugLogHeaderType
    {
        eSupport,
        Hardware,
        Software,
        Driver,
        OsRecovery,
        FullSysInfo,
        CustomLogs,
        Registration,
        SiteConfig
    }

    /// <summary>
    /// DUP is 0 and the default; CustomAddOns ends the list at 11.
    /// </summary>
    public enum EDebugLogType
    {
        DUP,
        BDB,
        DTH,
        DordeTor,
        OsRecovery,
        SRE,
        Installer,
        FullSysInfoFiles,
        CustomLogFiles,
        DTP,
        CoreServicesClient,
        CustomAddOns
    }

    public enum ETorritixConnect
    {
        GoToAssist,
        RemoteAssist
    }

    /// <summary>
    /// None is 0, so an unset deployment event reads as None rather than MstSaved.
    /// </summary>
    public enum EDeploymentEvents
    {
        None,
        MstSaved,
        DbUpgradeComplete
    }

    public enum EDeploymentType
    {
        None,
        WindowsInstaller,
        IsHalfHourOnlyJobExecuted
    }

    public enum EDeviceList
    {
        JobID,
        Duration,
        FullResultsLocation,
        FilteredResultsLocation,
        Devices
    }

    public enum EDiagList
    {
        JobId,
        Duration,
        Scripts,
        DiagCategories
    }

    /// <summary>
    /// DefaultScan is 0 and so the default flow type.
    /// </summary>
    public enum EDiagnosticFlowType
    {
        DefaultScan,
        IndividualScan,
        FullScan
    }

    public enum EDirSuffix
    {
        Regular = 0,
        Periodic,
        Autofix,
    }

    /// <summary>
    /// Recommended is 0 and so the default; the numbers follow declaration order, Urgent 1,
    /// Optional 2, Security 3.
    /// </summary>
    public enum EDriverImportanceLevel
    {
        Recommended,
        Urgent,
        Optional,
        Security,
    }

    /// <summary>
    /// UI is 0 and so the default install type; IotRemoteScan is 6.
    /// </summary>
    public enum EDriverInstallType
    {
        UI,
        WAC,
        Silent,
        ESupport,
        TechDirect,
        Chat,
        IotRemoteScan
    }

    /// <summary>
    /// Shares names with DriverExitCode in a different order: here ExitedWithErrors is 2 and Failed
    /// 3, while DriverExitCode has Failed 2 and ExitedWithErrors 5. From MissingDependency on, each
    /// value is one less than its DriverExitCode twin (MissingDependency 7 against 8), so
    /// converting must go by name; an integer cast of DriverExitCode.Failed yields
    /// ExitedWithErrors.
    /// </summary>
    public enum EDriverInstallationErrorCode
    {
        Pending,
        Succeeded,
        ExitedWithErrors,

        Failed,
        RebootingSystem,
        RequiresReboot,
        NotApplicable,
        MissingDependency,
        FileNotFound,
        InvalidDigitalSignature,
        InvalidChecksum,
        PowerAdapterRequired,
        BitLockerAndTpmInUse,
        Cancelled,
        PendingSelfUpdate,
        IncorrectBIOSPassword,
        BIOSPasswordRequired,
        ConferenceCallInProgress,
        WindowsUpdateInProgress,
        InvalidFileSize,
        DownloadFailed,
        /// <summary>
        /// None is 21 and last, not 0; the default value of this enum is Pending.
        /// </summary>
        None
    }
}
