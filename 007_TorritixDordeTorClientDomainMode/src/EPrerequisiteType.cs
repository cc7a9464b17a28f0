namespace Torritix.DordeTor.Client.DomainModel;

/// <summary>
/// Prerequisite type for RenewablePeriodControlLogicCheck 
/// </summary>
public enum EPrerequisiteType
{
    /// <summary>
    /// Numbering starts at 1, so VersionMismatch is 2 and TdCommandTimeOut is 17; 0 matches no
    /// member.
    /// </summary>
    Success = 1,

    /// <summary>
    /// Version check failure.
    /// </summary>
    VersionMismatch,

    /// <summary>
    /// User level check failure.
    /// </summary>
    NonAdminUser,

    /// <summary>
    /// UI busy state.
    /// </summary>
    UIBusy,

    /// <summary>
    /// Notification dropped, as the warranty is unknown and no date syncing yet.
    /// </summary>
    NotificationDropDueToUnknownWarranty,

    /// <summary>
    /// Notification dropped, as the system is idle; need to notify on user login.
    /// </summary>
    NotificationDropDueToSystemIdle,
    /// <summary>
    /// Suppression names match members of EPreference, but the values differ.
    /// </summary>
    SuppressRemoteScanNotification,
    SuppressRebootNotification,
    IsSystemRestartRequired,
    /// <summary>
    /// SuccessTd is 10 and is separate from Success, which is 1.
    /// </summary>
    SuccessTd,
    TdRemoteScanNotEnabled,
    TdAssetDeRegistered,
    TdCriticalAlertExist,

    /// <summary>
    /// To check whether another passive maintenance session is already running or not.
    /// </summary>
    PassiveMaintenanceSessionAlreadyRunning,

    /// <summary>
    /// To check whether windows notifications are disabled
    /// </summary>
    NotificationDisabledByUserFromWindows,

    /// <summary>
    /// System in custom catalog mode.
    /// </summary>
    SystemInCustomCatalogMode,
    /// <summary>
    /// The last member, 17; add new members after it.
    /// </summary>
    TdCommandTimeOut
}
