/*
 * Declares driver type names, campaign types, channels, client status and sub-types, driver exit
 * codes and driver installation status, with no logic of their own. Values are implicit and count
 * from 0 in declaration order except where written, so inserting a member mid-list shifts the
 * members after it.
 */
using System.ComponentModel.Design;
using System.Security.AccessControl;

namespace Torritix.DordeTor.Client.DomainModel
{
    public enum BradburyDriverTypeNames
    {
        Bundle,
        Firmware,
        Bios,
        Application,
        Application2,
        Driver,
        IsvDriver,
    }

    public enum CampaignType
    {
        None,
        Silent,
        Interactive,
        Hybrid,
        DordeTor
    }

    public enum Channel
    {
        UnKnown,
        WhatsApp
    }

    /// <summary>
    /// Active is 0, so an unset ClientStatus reads as Active rather than Registered.
    /// </summary>
    public enum ClientStatus
    {
        Active,
        Registered,
        Deregistered
    }

    public enum ClientSubType
    {
        COMMERCIALWINDOWS,
        COMMERCIAL,
        CONSUMER
    }

    public enum DriverExitCode
    {
        Pending,
        Succeeded,
        Failed,
        RequiresReboot,

        Manual,
        ExitedWithErrors,
        RebootingSystem,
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
        None,
        UnknownCode,
        RestartRequired,
        HeaderDetails,
        Running,
        WaitingForReboot,
        Suppressed,
        Downloading,
        Downloaded,
        Error,
        Installing,
        Installed,
        InstallError,
        Done,
        Complete,
        Cancelling,
        /// <summary>
        /// ERROR (38) and Error (31) are separate members; name parsing is case-sensitive by
        /// default, so the two never merge.
        /// </summary>
        ERROR,
        SUCCESSFUL,
        UNSUCCESSFUL,
        REBOOT_REQUIRED,
        DEP_SOFT_ERROR,
        DEP_HARD_ERROR,
        ERROR_INSTALL_PLATFORM_UNSUPPORTED,
        REBOOTING_SYSTEM,
        PASSWORD_REQUIRED,
        NO_DOWNGRADE,
        REBOOT_UPDATE_PENDING,
        /// <summary>
        /// Implicit values end at REBOOT_UPDATE_PENDING (48); from here each member has its own
        /// explicit value, and a new member added last without one would take
        /// INVALID_INVENTORY_XML's value plus one.
        /// </summary>
        NOT_APPLICABLE = 100,
        UNKNOWN_OPTION = 1608,
        APPLICATION_EXIT = 1073807364,
        NO_SYSTEM_ID = 1073807365,
        NO_AVAILABLE_CATALOG = 1073807366,
        SYSTEM_NOT_SUPPORTED_BY_ANY_CATALOG = 1073807367,
        SYSTEM_NOT_SUPPORTED_BY_AVAILABLE_CATALOG = 1073807368,
        INVENTORY_COLLECTION_FAILED = 1073807369,
        DOWNLOAD_ERROR = 1073807370,
        ALL_RESULTS_REMOVED_BY_FILTERING = 1073807371,
        ALL_INVENTORIED_RESULTS_REMOVED_BY_FILTERING = 1073807372,
        INVALID_INVENTORY_XML = 1073807373
    }

    public enum DriverInstallationStatus
    {
        /// <summary>
        /// Success starts at 1, so default(DriverInstallationStatus) is 0 and matches no member.
        /// </summary>
        Success = 1,
        Failed,
        Restart,
        Manual

    }
}
