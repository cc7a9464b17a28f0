namespace Torritix.TrustedDevice.Sel.Common.DataElements
{
    /// <summary>
    /// Message ids of the notices a secure log writes about itself (component 0).
    /// </summary>
    public enum SystemNotificationEventRecordSystemMessageId : ushort
    {
        NewEventLogFile = 1,
        EventQueueRollover = 2,
        UnexpectedLogClose = 3,
        EventLogFileClosed = 4,
        ComponentInitialization = 5,
        BadRecordFound = 6,
        MetaDataFileUnexpectedlyClosed = 7,
        CorruptedInputToSecureEventLog = 8
    }
}
