namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Represents the notification type
    /// </summary>
    public enum ETakeOverNotificationType
    {
        /// <summary>
        /// Takeover alert - Show the in-built UI as they need to take over.
        /// </summary>
        InBuiltTakeOver,
        /// <summary>
        /// Addon notifications -Send this notification to show the following communications.
        /// </summary>
        AddOnTakeOver
    }
}
