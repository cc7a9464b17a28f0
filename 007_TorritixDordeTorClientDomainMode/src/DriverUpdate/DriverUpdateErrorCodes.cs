/*
 * Holds four enums of numeric result codes: driver update states and failures, on-premises manager
 * replies, custom catalog retry reasons and restore point outcomes. A name without an explicit
 * value takes the previous value plus one, so the explicit values decide every number.
 */
using System.ComponentModel;

namespace Torritix.DordeTor.Client.DomainModel.DriverUpdate
{
    /// <summary>
    /// This attribute is metadata only: default(EDriverUpdateErrorCode) is still 0, which no member
    /// here has, while InvalidOperation works out to 3021.
    /// </summary>
    [DefaultValue(InvalidOperation)]
    public enum EDriverUpdateErrorCode
    {
        Unavailable = 3001,
        Starting,
        Ready,
        Available,
        OperationInProgress,
        OOBEInProgress,
        QuietPeriodPostOOBE,
        RebootPending,
        RebootRequired,
        SelfUpdate,
        SelfUpdateRestartPending,
        SelfUpdateStopping,
        SelfUpdateStopped,
        SelfUpdateRestarting,
        ApplyPendingUpdates,
        Stopping,
        ShuttingDown,
        Stopped,
        Shutdown,
        ScanOutputError,
        InvalidOperation,
        NotSupportedByTorritixUpdate,
        DownloadInstallFailed,
        /// <summary>
        /// Explicit jumps keep 3001 to 3048 each used once: the first run ends at
        /// DownloadInstallFailed 3023, this is 3044, and the next name restarts at 3024.
        /// </summary>
        DriverPluginInstallFailed = 3044,
        /// <summary>
        /// An implicit name added between here and CyberProtectDetailsFailed pushes that name from
        /// 3043 to 3044, where it would equal DriverPluginInstallFailed.
        /// </summary>
        AdminCheckFailed = 3024,
        TimeOutOccured,
        NoUpdatesAvailable,
        InternetFailure,
        Success,
        AnotherInstallInProgress,
        AnotherScanInProgress,
        InstallOutputError,
        CustomCatalogFailure,
        PrecheckFailed,
        CancelOperationFailed,
        DriverPluginScanFailed,
        DriverPluginDownloadFailed,
        WebDriverScanFailed,
        WebDriverInstallFailed,
        WebInstallationStatusFailed,
        BDBPluginNotLoaded,
        InvalidErrorCode,
        InstalledDriverDetailsFailed,
        CyberProtectDetailsFailed,
        TemporaryAdminAccessPasscodeValidationFailed = 3048,
        CRMFailure = 3045,
        DTHNotRunning,
        BDBNotRunning
    }

    /// <summary>
    /// EOnPremManager Return Code
    /// </summary>
    public enum EOnPremManagerReturnCode
    {
        None = 0,
        BIOSPasswordFound = 1,
        CRMConnectionSuccess = 2,
        /// <summary>
        /// The first three names are 0 to 2 and this one restarts at 30, so 3 to 29 are unused and
        /// Failure ends at 37.
        /// </summary>
        InvalidServiceTag = 30,
        BIOSPasswordNotFound = 31,
        CRMInternalError = 32,
        CRMNotConfigured = 33,
        CRMNotReachable = 34,
        BIOSPasswordDecryptionFailure = 35,
        IncorrectBIOSPassword = 36,
        Failure = 37
    }   

    /// <summary>
    /// Custom catalog failure reason
    /// </summary>
    public enum CustomCatalogRetryCodes
    {
        SAAgentFailure,
        CatalogDownloadFailed,
        CatalogValidationFailed,
        CatalogDecompressionFailed,
        CatalogNotFound,
        CustomCatalogFeatureNotEnabled,
        /// <summary>
        /// Success is declared last, so its value is 6, and a zero value reads as SAAgentFailure.
        /// </summary>
        Success,
    }

    /// <summary>
    /// System restore points Return Code
    /// </summary>
    public enum ERestorePoint
    {
        /// <summary>
        /// Values start at 101, so RebootPending here is 104 and has nothing in common with
        /// EDriverUpdateErrorCode.RebootPending at 3008.
        /// </summary>
        RestoreSuccess = 101,
        RestoreFailure,
        InvalidRestorePoint,
        RebootPending,
        RestoreInterrupted,
        UndeterminedRestoreStatus
    }
}
