/*
 * Declares enums for content source, enumeration mode, remediation script language and scheduler
 * job event names. No value is set apart from None = 0, so each name's number is its position.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
#region Enums declarations

    /// <summary>
    /// Torritix is 0 and MSStore is 7, so a zero-initialised ESourceType reads as Torritix.
    /// </summary>
    public enum ESourceType
    {
        Torritix,
        ImageAssist,
        TechDirect,
        Factory,
        eSupport,
        ReadyImage,
        TorritixSupport,
        MSStore
    };

    public enum EnumerationMode
    {
        /// <summary>
        /// A zero-initialised value reads as None; Default is 1 and Force is 2.
        /// </summary>
        None = 0,
        Default, 
        Force
    }

    public enum RemediationLanguage
    {
        None = 0,
        /// <summary>
        /// PS is 1 and CS is 2, so a zero value falls to None.
        /// </summary>
        PS,      // Powershell
        CS,      // C#
    }
#endregion

    
    #region 
    /// <summary>
    /// These are the values recieved through WI events.
    /// </summary>
    public enum EScheulerJobEventName
    {
        //Schedule Tasks
        OsRecoveryBackUpJob,
        /// <summary>
        /// Numbers follow declaration order from OsRecoveryBackUpJob at 0. A job inserted in the
        /// middle moves every later value, and IotOnNetworkConnectedChangeJob is now 33.
        /// </summary>
        OsRecoveryServiceStartJob,
        OsRecoveryDiskSpaceReducedJob,
        OsRecoveryDiskSpaceIncreasedJob,
        OsRecoveryFreeSpaceMonthlyJob,
        OsRecoverySuccessStartJob,
        DoAnonymousReg,
        MigrationRemindMeLater,
        OneHourNotificationJob,
        EraseRemindLaterClicked,
        PushSixhourNotificationsJob,
        Push24hourNotificatonsJob,
        PushSystemUnlockNotificatonsJob,
        PushSystemAcceptsNotIdleNotificationsJob,
        PushNetworkConnectedNotificationJobForAddon,
        ThirtyMinsNotificationJob,
        PushMissingNotificationJobForAddon,
        ThirtyDaysNotificatonsJob,
        OneHourFreshInstallNotificationJob,
        RemoveIotRequestId,
        ThirtyMinsRemediationJob,
        PushMissingIdJobForRemediation,
        PushNetworkConnectedJobForRemediation,
        ThirtyDaysRemediationJob,
        HalfHourlyRemediationResponseJob,
        OOBEActionJob,
        RetryAssetDetails,
        ThirtyMinsPowerAdapterNotificationJob,
        OOBEWeeklyJob,
        PushUserLoggedInNotification,
        LaunchMigrationUI,
        OneHourFreshRemediationRetryJob,
        OneHourFreshAddonRetryJob,
        IotOnNetworkConnectedChangeJob,
    }
    #endregion

}
