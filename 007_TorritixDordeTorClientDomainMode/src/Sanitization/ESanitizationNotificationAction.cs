namespace Torritix.DordeTor.Client.DomainModel.Sanitization
{
    /// <summary>
    /// This enum is used to maintain the action selected by customers on Sanitization notification
    /// </summary>
    public enum ESanitizationNotificationAction
    {
        /// <summary>
        /// None is zero, so no selection reads as None.
        /// </summary>
        None,
        RemindMeLater,
        StartNow,
        Cancel
    }
}
