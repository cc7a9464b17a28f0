using System.Diagnostics;
using Torritix.TrustedDevice.Common.Enums;

namespace Torritix.TrustedDevice.Common.DataObjects
{
    /// <summary>
    /// One event of the message table: its id, entry type, category and message (a format string
    /// when the writer is given arguments).
    /// </summary>
    public class MessageEntry
    {
        public readonly EventId eventId;
        public readonly EventLogEntryType entryType;
        public readonly CategoryId categoryId;
        public readonly string message;

        public MessageEntry(EventId eventId, EventLogEntryType entryType, CategoryId categoryId, string message)
        {
            this.eventId = eventId;
            this.entryType = entryType;
            this.categoryId = categoryId;
            this.message = message;
        }
    }
}
