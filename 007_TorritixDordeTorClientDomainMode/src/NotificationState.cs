namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// System Notification status. https://docs.microsoft.com/en-us/previous-versions/windows/desktop/aa358855(v=vs.85)
    /// </summary>
    public enum NotificationState
    {
        /// <summary>
        /// The default user notification state is not present
        /// </summary>
        NotPresent = 1,

         /// <summary>
         /// The user is busy. Avoid showing notifications.
         /// </summary>
        Busy,

        /// <summary>
        /// An application is running that uses the full screen in exclusive mode. Avoid showing notifications.
        /// </summary>
        RunningDirect3dFullScreen,

        /// <summary>
        /// Presentation mode is activated. Avoid showing notifications.
        /// </summary>
        PresentationMode,

        /// <summary>
        /// User notifications are accepted.
        /// </summary>
        AcceptsNotifications,

        /// <summary>
        /// It is likely the first time the user has accessed the workstation for the current interactive logon session, after an automatic (not a manual) logon.
        /// </summary>
        QuietTime,

        /// <summary>
        /// Opened App
        /// </summary>
        App,

        /// <summary>
        /// System idle.
        /// </summary>
        SystemIdle,

         /// <summary>
         /// Error.
         /// </summary>
        Error
    }
}
