using Torritix.TrustedDevice.Common.Enums;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// Windows event log entry
    /// </summary>
    public interface IWindowsEventLogEntry
    {
        /// <summary>
        /// Gets the event log source.
        /// </summary>
        EventLogSource EventLogSource { get; }

        /// <summary>
        /// Gets the event Id.
        /// </summary>
        EventId EventID { get; }

        /// <summary>
        /// Gets the buffer associated with the event. Contains any associated binary information 
        /// for the entry. When implemented, the length of this field determines the length of the 
        /// buffer. Returns an empty buffer If the event entry has no associated binary data.
        /// </summary>
        byte[] ExtraData { get; }

        /// <summary>
        /// Get the argument used in formatting the message.
        /// </summary>
        object[] MessageFormatArgs { get; }
    }
}
