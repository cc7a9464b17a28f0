using System;
using System.ComponentModel;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Indicates the plugin types supported by Diagnostics Sub agent.
    /// </summary>
    public enum ESubAgentsPath
    {
        /// <summary>
        /// Implicit values from zero follow declaration order, so appending keeps existing values
        /// stable.
        /// </summary>
        DordeTorSubAgent,
        HardwareDiagSubAgent,
        SoftwareSubAgent,
        DTPDataManager,
        DTPDiagnostics,
        DTPInstrumentation,
        DTPUserSessionAgent,
        OsRecoverySubAgentLog,
        BradburyAPISubAgent,
        CoreServicesClient,
    }

    public enum ErrorCategorySource
    {
        None,
        BatteryStatus,
        NetworkStatus,
        Error,
    }

    /// <summary>
    /// Enum for Registry path keys 
    /// </summary>
    public enum ESreInit
    {
        ProxyIP,
    }

    /// <summary>
    /// Enum for ESupport Registry path keys 
    /// </summary>
    public enum EWindowExternalApi
    {
        URL,
        IsValid,
        PrivacyDownloadEnabled,
        FilePath,
        Size,
        PDFFilePath
    }

    public enum ESubAgentStatus
    {
        Running,
        Unknown,
        DTHNotRunning,
        BDBPluginNotLoaded,
        InstrumentationSubAgentNotRunning,
        DiagnosticSubAgentNotRunning,
        HardwareDiagsSubAgentNotRunning,
        BDBNotRunning,
    }

    /// <summary>
    /// Indicates the status of the upload file request which is sent to controller
    /// </summary>
    public enum EUploadFileType
    {
        /// <summary>
        /// File type is none. Client may use this to inform Controller of authentication issues if any.
        /// </summary>
        None,

        /// <summary>
        /// Responsible for uploading collection file to the server.
        /// </summary>
        Collection,

        /// <summary>
        /// This is responsible for uploading click stream feeds.
        /// </summary>
        ClickFeed,

        /// <summary>
        /// This is responsible for uploading debug logs to the server.
        /// </summary>
        DebugLogs,

        /// <summary>
        /// Responsible for uploading user files to upload server 
        /// </summary>
        UserFiles,
        /// <summary>
        /// Responsbile for uploding system full info when user logs the case.
        /// </summary>
        Full,
        /// <summary>
        /// Used when update/patch is to be downloaded
        /// </summary>
        Patch,
    }

    /// <summary>
    /// Generic PUP Command Mappings 
    /// </summary>
    public interface ICommandMapping
    {
        /// <summary>
        /// The action we need to take[Enable or Disable ]     
        /// </summary>
        String Command { get; set; }

        /// <summary>
        /// To identify what PUP we are dealing with .     
        /// </summary>
        String MessageID { get; set; }
    }

    /// <summary>
    /// Launch actions take implicit values from zero; ttkComponentScan is the default value of this
    /// type.
    /// </summary>
    public enum LaunchAction
    {
        ttkComponentScan,
        MigrationHome
    }

    public enum LaunchMode
    {
        Maximized,
        Normal,
        Minimized
    }
    
    /// <summary>
    /// Indicates DB used in each module.
    /// </summary>
    public enum DordeTorDB
    {
        None,
        CentralDataStore,
        FileUploadDataStore,
        IoTDataAccessDb,
        NotificationManager,
        PolicyDataStore,
        SchedulerDataStore,
        UIDataStore,
        RemediationManager,
    }

    /// <summary>
    /// Represents the states for Base UI.
    /// </summary>
    public enum EUiTileName
    {
        /// <summary>
        /// None is last here, so the default value of this type is CleanFiles, not None.
        /// </summary>
        CleanFiles,
        TunePerformance,
        OptimizeNetwork,
        VirusMalware,
        Hardware,
        BoostPerformance,
        DriversUpdate,
        None
    }

    /// <summary>
    /// Represents the scan status for all Base UI tile.
    /// </summary>
    public enum ETileScanStatus
    {
         NotStarted,
         InProgress,
         Completed
    }

    /// <summary>
    /// Indicates the notification categories supported in Terms and Condition Notification.
    /// </summary>
    [DefaultValue(NotificationGroup.NA)]
    public enum NotificationGroup
    {
        /// <summary>
        /// NA is both the zero value and the declared default, so an unset group and DefaultValue
        /// agree.
        /// </summary>
        NA,
        SoftwareUpdate,
        HardwareFailure,
        DIYInformational,
        VirusAndMalware,
        SupportRequestUpdates,
        WarrantyAndOffers,
        RemoteAction
    }

    /// <summary>
    /// Indicates the notification types supported.
    /// </summary>
    public enum NotificationType
    {
        InBuilt,
        AddOn
    }

    /// <summary>
    /// Indicates the Scan Nature whether normal or Remote Scan
    /// </summary>
    public enum RemoteActionTriggerdSource
    {
        /// <summary>
        /// UnKnown is zero, so an unset trigger source reads as UnKnown.
        /// </summary>
        UnKnown,
        Dtc,
        Td,
        Sprinklr,
        DordeTorUI,
        CommercialDtc,
        DtcUploadCollection,
    }

    /// <summary>
    /// Represents dymanic substitions used in Sanpshot and Scanresult HTMLs.
    /// </summary>
    public enum ESreResponseKeys
    {
        /// <summary>
        /// Implicit values from zero in declaration order; appending keeps earlier values stable.
        /// </summary>
        JobId,
        LineNo,
        DateTime,
        LogEntry,
        Level,
        MaxValue,
        CurrValue,
        CurrentTask,
        ChatBot,
        Users,
        ScanJobId,
        FixParam,
        FixType,
        Fix,
        Ignore,
        ElapsedTime,
        FixesAvailable,
        FixesDone,
        FilesScanned,
        ScannedFiles,
        DeletedFiles,
        ScannedSpace,
        SpaceRecovered,
        RecoveredStorageInMB,
        PotentialRecoveryInMB,
        SpaceRecoveredList,
        OptimizationsAvailable,
        OptimizationsDone,
        OptimizationsDoneList,
        VirusDetected,
        VirusDeleted,
        SpywareDetected,
        SpywareDeleted,
        DeletedFilesList,
        MarkedForDeletion,
        TotalUnknowns,
        UploadedtoSGS,
        RebootRequired,
        SpywareMarkedToDelete,
        NotoficatonJobID,
        ScanName,
        Error,
        IsUserAdmin,
        CurrentUser,
        Status,
        Progress,
        ScanStage,
        StageStatus,
        Info,
        Type,
        FinalResult,
        ScanType,
        DataTransmission,
        CheckforLatestDB,
        HashDBPath,
        RemnantFilesDeleted,
        CurrentPUPName,
        FixUIStatus,
        FixComplete,
        FixRecycle,
        ApplyRemnant,
        RemnantFilesDetected
    }

    /// <summary>
    /// Indicates the Scan Status of Remote Scan
    /// </summary>
    public enum RemoteScanStatus
    {
        /// <summary>
        /// Progress states run 0 to 13 in declaration order; Complete and Aborted are pinned at 99
        /// and 100 so they stay fixed as states are added.
        /// </summary>
        UnKnown,
        AssignedToDevice,
        CustomerApproved,
        ScanInitialized,
        ScanCompleted,
        FixInitialized,
        FixComplted,
        DownloadInitilized,
        DownloadCompleted,
        InstallationInitialized,
        InstallationCompleted,
        ScanInProgress,
        InstallationInProgress,
        DownloadInProgress,
        /// <summary>
        /// Gap after 13 leaves room for more in-progress states without moving the terminal values.
        /// </summary>
        Complete=99,
        Aborted=100
    }


    /// <summary>
    /// Indicates the Scan Nature whether normal or Remote Scan
    /// </summary>
    public enum RemoteScanCommand
    {
        /// <summary>
        /// RunAll is 8 by position; the explicit values from 9 on must match it so no two commands
        /// share a value.
        /// </summary>
        UnKnown,
        DriverScan,
        DriverInstall,
        HardwareTest,
        CleanFiles,
        TunePerformance,
        OptimizeNetwork,
        Security,
        RunAll,
        /// <summary>
        /// Explicit numbering continues from RunAll, so HWRemediation is 9 either way.
        /// </summary>
        HWRemediation =9,
        ReProvisioning =10,
        PupRemove=11,
        drvCat=12,
        BoostPerformance=13,
        sysRestore=14,
        CommercialDtc=15,
        FileCollection=16,
        /// <summary>
        /// Cancel commands sit at 998 and 999, far above the regular commands so new ones can be
        /// numbered in between.
        /// </summary>
        CancelDrvCat=998,
        Cancel=999
    }

    /// <summary>
    /// Operation related to Addon upload
    /// </summary>
    public enum UploadAddOnInfoDetails
    {
        NumberOfRetry,
        LastMethodExecuted,
        Message,
        SpecificData
    }

    /// <summary>
    /// Enum for User Notification States
    /// </summary>
    public enum UserNotificationState
    {
        /// <summary>
        /// Values start at 1, so zero is not a named state; a zero value has no name here.
        /// </summary>
        NotPresent =1,
        Busy = 2,
        RunningDirect3dFullScreen = 3,
        PresentationMode = 4,
        AcceptsNotifications = 5,
        QuietTime = 6,
        App=7,
        SystemIdle=8,
        Error=9,
        FeatureNotAvailable=10,
        NotificationsDisabled=11,
        SystemNotificationsDisabled=12
    }

    /// <summary>
    /// Enum for modular job events
    /// </summary>
    public enum EUpdateEventType
    {
        /// <summary>
        /// Values are fixed numbers rather than a sequence, so they must not be renumbered.
        /// </summary>
        Delete = 9,
        Insert = 18, 
        Update = 23
    }

    public enum EDordeTorSettings
    {
        /// <summary>
        /// Descriptions are attribute metadata read by reflection; changing them does not change
        /// the enum values.
        /// </summary>
        [Description("Is notification allowed for campaign")]
        NotificationSettings,

        [Description("Is proxy connection available")]
        ProxyConnectionSettings,

        [Description("Scheduled Scan Settings")]
        ScheduledScanSettings,

        [Description("Is torritix consent available")]
        PrivacySettings,

        [Description("Os Recovery Settings")]
        OsRecoverySettings,

        [Description("Is user consent available")]
        UserConsentAvailability,
    }

    /// <summary>
    /// Enum for EScanType Events
    /// </summary>
    public enum ESystemScan
    {
        SystemScans,
        SystemEvents,
        SystemChanges,
    }

    /// <summary>
    /// Represents scans supported in "Software Optimization" module (used in UI=>Back-end communication)
    /// </summary>
    /// <remarks>DO NOT change order or add new entries in the middle, because parts of app refer to these 
    /// scans by index</remarks>
    public enum ESoftwareScanType
    {
        /// <summary>
        /// Indexes are significant: NA is 0, CleanFiles 1, through BoostPerformance 5; only append.
        /// </summary>
        NA,
        CleanFiles,
        OptimizeNetwork,
        TunePerformance,
        VirusAndMalware,
        BoostPerformance,
        NotRan,
    }

    public enum ESystemChanges
    {
        Added,
        Removed,
        Changed,
        Program,
        Service,
    }

    public enum EStatusCode
    {
        // { In Optimize, In Protect}
        SYSTEM_TOBEOPTIMIZED,
        /// <summary>
        /// Values are positional, so the grouping comments do not affect numbering and entries must
        /// only be appended.
        /// </summary>
        DRIVERS_UPDATE,
        VIRUSMALWARE_DETECTED,
        MANUALCASE,
        FAILURE_DETECTED,
        INTERNETISSUES,
        SERVICEBUSY,

        // Optimize Repaired status code(Threat Removal, tune, clean,optimze network)
        OPTIMIZATION_COMPLETED,
        OPTIMIZATION_CANCELED,
        

        // No threat 
        NO_DRIVERS_UPDATE,
        NO_VIRUSMALWARE_DETECTED,
        NOTSUPPORTED_DRIVERS_UPDATE,

        // Miscellaneous - exception & None
        EXCEPTION_DETECTED,
        /// <summary>
        /// None is last, so the default value of this type is SYSTEM_TOBEOPTIMIZED, not None.
        /// </summary>
        None
    }

    public enum ESeverity
    {
        None,
        CRITICAL,
        MAJOR,
        LOW
    }

    /// <summary>
    /// AddOn is both the zero value and the declared default.
    /// </summary>
    [DefaultValue(ETakeOverNotification.AddOn)]
    public enum ETakeOverNotification
    {
        AddOn,
        RegistrationNotification,
        OpenCaseNotification,
        OptimizeSystemNotification,
        OutOfPlanNotification,
        HardwareFailureNotification,
        WarrantyStatusNotification,
        WarrantyExpiredNotification,
        Win7SystemNotSupportedNotification,
        OsRecoveryInstallNotification,
        OsRecoveryPresetupInterruptedNotification,
        DSSCampaignNotification,
        SecurityNonEntitledNotification,
        SecurityScheduleScanNotification,
        SecurityActivateNotification,
        SecurityExpiryNotification,
        TorritixPrivacyProtectNotification,
        SecurityScheduleScan
    }

    /// <summary>
    /// Generic key for notificaion and its action handling
    /// </summary>
    public enum ETakeoverNotificationKeys
    {
        NotificationId,
        NotificationType,
        ActionType,
        Category,
        Priority,
        File,
        Action,
        LastModifiedTime,
        AdditionalData,
        QueueId,
    }

    /// <summary>
    /// Hold the download state information of Software and Drivers
    /// </summary>
    public enum ETerminationState
    {
        None,
        Initiated,
        Completed,
    }

    /// <summary>
    /// Enum for ErrorSatus
    /// </summary>
    public enum ErrorStatus
    {
        /// <summary>
        /// Codes start at 1001, so zero is not a named status.
        /// </summary>
        FileSizeExceeded = 1001,
        InvalidFileFormat = 1002,
        UploadFailed = 1003
    }

    /// <summary>
    /// Enum for SiteConfiguration
    /// </summary>
    [Flags]
    public enum ESiteConfigQueryOptions
    {
        /// <summary>
        /// Despite [Flags], most values are sequential not powers of two, so combining them with |
        /// gives other members: 1 | 2 equals ScanSchedules (3).
        /// </summary>
        None = 0,
        IsActive = 1,
        Preferences = 2,
        ScanSchedules = 3,
        SoftwareOptimization = 4,
        UserInteraction = 5,
        PCMonitoring = 6,
        RemoteActions = 7,
        DataSanitization = 8,
        All = 9
    }

    public enum EServiceType
    {
        /// <summary>
        /// Values have gaps (3, 4, 14, 39 to 49), so numbers cannot be assumed contiguous;
        /// CRMService sits apart at 50.
        /// </summary>
        None = 0,
        NONE = None,
        Controller = 1,
        CentralDataStore = 2,
        SoftwareDiagnostics = 5,
        ScheduleScan = 6,
        UiAgent =7,
        Policy=8,
        Notifications=9,
        CaseManagement=10,
        Scheduler=11,
        ServiceRegistry=12,
        FileUpload=13,
        DataMigration = 15,
        BDB = 16,
        Entitlement = 17,
        Registration = 18,
        BootStrapper =19,
        ServiceMsp =20,
        SreDiagnostics = 21,
        HardwareDiagnostics = 22,
        MyAccount = 23,
        DriverUpdate =24,
        HeartBeat = 25,
        TechnicianToolkit = 26,
        OsRecovery = 27,
        Esupport = 28,
        IotRemoteActions=29,
        AlertManagement=30,
        SelfDiagnosis=31,
        SiteConfiguration = 32,
        CrmHelper = 33, 
        AppWire = 34,
        DataSanitization = 35,
        DordeTorRemediation=36,
        TpmHelper = 37,
        Shared =38,
        CRMService=50,
        Sac = 51
    }
    public enum EServiceRequestType
    {
        Case,
        Dispatch
    }
    public enum EWarrantyStatus
    {
        ExpiredWarranty,
        Basic,
        ProSupport,
        ProSupportPlus,
        Premium,
        PremiumPlus,
        ProSupportFlexForClient,
        UnknownWarranty,
        TDUser,
        InvalidServiceTag,
        WarrantyAccessException,
        DiagnosticWarranty,
        CaseWarranty,
        ExpiredWarrantyPlus,
        NoWarranty,
        ProManage,

        /// <summary>
        /// UNKNOWN_WARRANTY is pinned at 16 just after ProManage (15), so the uppercase names
        /// follow as 17 through 22.
        /// </summary>
        UNKNOWN_WARRANTY=16,
        WARRANTY_ACCESS_EXCEPTION,
        INVALID_SERVICE_TAG,
        NO_WARRANTY,
        EXPIRED_WARRANTY,
        DIAGNOSTIC_WARRANTY,
        CASE_WARRANTY,
        /// <summary>
        /// Explicit 23 equals what the sequence would give after CASE_WARRANTY (22).
        /// </summary>
        TorritixSoftwareSupport =23,

        /// <summary>
        /// The names the elevated-account check denies. An unset status reads as ExpiredWarranty
        /// (0), so EXPIRED, UNKNOWN and INVALID take the values of the first names for those
        /// states; GLOBAL_NO_AUTH is a state of its own.
        /// </summary>
        EXPIRED = ExpiredWarranty,
        UNKNOWN = UnknownWarranty,
        INVALID = InvalidServiceTag,
        GLOBAL_NO_AUTH = 24,
    }
    public enum EUploadType
    {
        Periodic,
        OnDemand,
        RemoteAction,
        DebugLogs,
        FullSysInfo,
        AutoFix,
        RemoteActionHardware,
        Oobe,
    }


    /// <summary>
    /// Various states of upload.
    /// </summary>
    public enum EUploadStatus
    {
        None,
        Expired,
        Completed,
        RetryRequired
    }

    public enum UIAgentEvents
    {
        OnSendMessageToController
    }

    /// <summary>
    /// Level to be used to log to SystemState.txt file.
    /// </summary>
    public enum SystemStateLogLevel
    {
        Info,
        Error,
        Warning,
        Information = Info
    }

    /// <summary>
    /// Enum to maintain the status of site configuration command.
    /// </summary>
    public enum SiteConfigCommandStatus
    {
        Valid,
        InValid
    }

    public enum SatdPreferenceSection
    {
        None,
        SoftwareOptimization,
        ScanSchedules
    }

    public enum EScriptFile
    {
        BaseFeaturestateScript,
        ConsumerFeaturestateScript,
        CommercialFeaturestateScript,
        UnconfiguredCommercialFeaturestateScript,
        Policy,
        HardwareScript,
        WacNotificationScriptConsumer,
        CardScriptConsumer,
        WacNotificationScriptCommercial,
        CardScriptCommercial,
    }

    public enum ICSource
    {
        BDB,
        BDBDCRM,
    }

    public enum EServerSettingUpdated
    {
        None,
        UpdateRegistration,
        RenewRefreshToken,
    }

    /// <summary>
    /// Map command key with what is available in site configuration json
    /// </summary>
    public enum ESiteConfigSettings
    {
        DriverInstallScheduledStartTime,
        DriverInstallScheduledEndTime,
        IsConfigReceivedWithTimeRange,
        LastScheduledTimeStamp,
        IsDeviceActive,
        LastHostNameSent,
        LastUpdatedTimestamp,
        DdacPackageUrl,
        LearnMoreNotificationUrl,
        DdacConfigurationXml,
    }

    public enum SiteConfigurationErrorCodes
    {
        UnknownError,
        SiteConfigUrlDomainValidationFailed,
        ServiceTagValidationFailed,
        NetworkFailure,
        JWTFailure,
        CertificateInstallationFailed,
        NoResponseFromSiteConfigurationAPI,
        ChecksumValidationFailed,
    }
    
    public enum SiteConfigurationEvents
    {
        IotSiteConfigurationChanged,
        SiteConfigurationSaved,
        SiteConfigurationError
    }

    public enum ETpmHelperEvents
    {
        TpmDeviceRegistrationSuccess,
    }

    public enum OSVersion
    {
        /// <summary>
        /// Values equal Windows build numbers, so builds compare numerically against these names.
        /// </summary>
        TH2 = 10586,
        RS1 = 14393,
        RS2 = 15063,
        RS3 = 16299,
        RS4 = 17134,
        CB1 = 22000,
    }

    public enum MigrationPcType
    {
        None,
        NewPC,
        OldPC
    }

    public enum TestResult
    {
        /// <summary>
        /// Values start at 1, so zero is not a named result.
        /// </summary>
        Pass = 1,
        Failed = 2,
        Cancelled = 3,
        Warning = 4
    }

    public enum RemediationFrequency
    {
        None,
        Daily,
        Weekly,
    }

    public enum RemediationOccurance
    {
        None,
        Once,
        Repeat,
    }

    public enum EShortcutType
    {
        Desktop,
        Custom,
        CoreServicesClient
    }

    public enum EThreatType
    {
        Malware,
        Virus
    }

    public enum FolderTreeCategory
    {
        SkippedFiles,
        SuccessFiles,
        BackedUpFiles
    }

    /// <summary>
    /// None is zero; the later names each list the log targets they cover. The single targets
    /// (DordeTor log, Event Log, WMI) are the flags the others combine.
    /// </summary>
    [Flags]
    public enum LogOwners
    {
        None,
        SaLogOnly,
        EventLogOnly,
        EventAndSaLogOnly,
        WmiLogOnly,
        WmiAndSaLogOnly,
        WmiAndEventLogOnly,
        WmiEventAndSaLog,
        DordeTor = SaLogOnly,
        EventLog = EventLogOnly,
        WMIState = WmiLogOnly
    }

    public enum PrimaryTriggerCondition
    {
        RunOneTimeAfterTimeInterval,
        RunEveryTimeAfterTimeInterval,
        RunEveryTimeAtParticularTimeOftheDay,
        RunWhenSystemUnlocked,
        RunOnNetworkStatusChange,
        RunOnNetworkConnected,
        RunOnSessionChange,
        RunOnEventTriggered,
        RunEveryTimeAfterRandomTimeInterval,
        /// <summary>
        /// None sits in the middle at 9, so later conditions keep their positions; it is not the
        /// default value.
        /// </summary>
        None,
        RunEveryTimeAfterMonthInterval,
        RunEveryTimeAfterWeekInterval,
        RunEveryTimeAfterRandomWeekInterval
    }

    public enum SecondaryTriggerCondition
    {
        RunWhenSystemIsIdle,
        RunWhenUserIsActive,
        RunWhenSystemisNotInMeteredConnection,
        RunWhenUIIsNotOpen,
        RunWhenNoValidAlerts,
        RunWhenBatteryIsCharged,
        RunWhenEnoughDiskSpace,
        RunWhenLoggedInUserIsAdmin,
        RunWhenDordeTorNotBusy,
        RunWhenNotEnoughDiskSpace,
        RunWhenSystemAcceptsNotification,
        RunOnNetworkStatusConnected
    }
}
