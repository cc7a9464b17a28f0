namespace Torritix.DordeTor.Client.DomainModel.Iot
{
    /// <summary>
    /// Status of passive notification on remote action performance
    /// </summary>
    public enum PassiveNotificationAgentEventType
    {
        /// <summary>
        /// Values start at 1 and rise by position, so zero is not a named event type.
        /// </summary>
        StartSupressNotificationScan = 1,
        NotificationDisabledByUser,
        RunLaterNotification,
        DrvCatInstall,
        ResumeScheduleDriverInstallationOnRestart,
        ExecuteCommandSilentlyWhenSatdNotificationTurnedOff
    }
}
