namespace Torritix.DordeTor.Client.DomainModel.Sanitization
{
    /// <summary>
    /// Enum specifies what are all operations need to be done by sanitization process.
    /// </summary>
    public enum ESanitizationAction
    {
        None,
        Download,
        Sanitization,
        /// <summary>
        /// Notification steps follow the download and sanitization steps by position.
        /// </summary>
        SixtyEightHoursNotification,
        SeventyTwoHoursNotification
    }
}
