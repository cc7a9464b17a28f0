using System.Diagnostics;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// Defines a wrapper class for windows event log.
    /// This class and interface are used to make testing profile service more successful.
    /// Don't remove this class.
    /// </summary>
    public interface IWinEventLoggerWrapper
    {
        /// <summary>
        /// Creates an event source.
        /// </summary>
        /// <param name="source">the event source name.</param>
        /// <param name="logName">the log name.</param>
        void CreateEventSource(string source, string logName);

        /// <summary>
        /// Deletes an event source.
        /// </summary>
        /// <param name="source">The event source name.</param>
        void DeleteEventSource(string source);

        /// <summary>
        /// Checks if a source exists.
        /// </summary>
        /// <param name="source">The event source name.</param>
        /// <returns></returns>
        bool SourceExists(string source);

        /// <summary>
        /// Logs a message to the event log.
        /// </summary>
        /// <param name="logName">the log name.</param>
        /// <param name="source">The event source name</param>
        /// <param name="message">the message data</param>
        /// <param name="type">the event type</param>
        /// <param name="eventID">the event id</param>
        /// <param name="category">the category</param>
        /// <param name="rawData">the extra byte raw data</param>
        void WriteEntry(string logName, string source, string message, EventLogEntryType type, int eventID, short category, byte[] rawData);

        /// <summary>
        /// Gets the log name given the source name (and optional machine name) where the source is registered.
        /// </summary>
        /// <param name="source">the event source name.</param>
        /// <param name="machineName">the host computer name.</param>
        /// <returns></returns>
        string LogNameFromSourceName(string source, string machineName);
    }
}
