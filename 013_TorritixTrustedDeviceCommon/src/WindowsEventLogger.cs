using System;
using System.Diagnostics;
using Torritix.TrustedDevice.Common.Enums;
using Torritix.TrustedDevice.Common.Interfaces;
using Torritix.TrustedDevice.Common.Factory;

namespace Torritix.TrustedDevice.Common
{
    /// <summary>
    /// This class logs events to the Windows event log.
    /// Event sources are registered on demand when running as administrator.
    /// </summary>
    public class WindowsEventLogger : IWindowsEventLogger
    {
        /// <summary>
        /// Writes the EventLog entry by calling the WriteEntry with the message, type, and id. The type is determined
        /// using the EventLogEntryType of the message entry.
        /// </summary>
        /// <param name="logHelper"></param>
        /// <param name="eventSource"></param>
        /// <param name="eventId"></param>
        /// <param name="extraData"></param>
        /// <param name="args"></param>
        public void WriteEventLog(EventLogSource eventSource, EventId eventId, ILogHelper logHelper,
            byte[] extraData, params object[] args)
        {
            // Every event id must have a message entry; an unknown id throws before anything is
            // written.
            var item = MessageEntryFactory.MessageEntryForId(eventId);
            if (item == null)
            {
                throw new ArgumentException("eventId not in message list", "eventId");
            }

            // Write to Torritix log all messages
            WriteEntryToLog(logHelper, "Torritix", eventSource, item, extraData, args);

            // Write Warning and Error messages to System log
            if (item.entryType == EventLogEntryType.Warning || item.entryType == EventLogEntryType.Error)
            {
                // Warnings and errors go to both the Torritix and System logs, so each is written
                // twice under separate source names.
                WriteEntryToLog(logHelper, "System", eventSource, item, extraData, args);
            }


        }


        /// <summary>
        /// Failures are logged and swallowed, so a broken event log never stops the caller.
        /// </summary>
        private void WriteEntryToLog(ILogHelper logHelper, string logName, EventLogSource eventSource,
                    Torritix.TrustedDevice.Common.DataObjects.MessageEntry item,
                    byte[] extraData, params object[] args)
        {
            try
            {
                var sourceName = EventLogSourceNameFactory.NameForSource(logName, eventSource);
                var registrationResult = EnsureSourceRegistration(logName, sourceName);

                // Writing is still attempted after a failed registration, because the source may
                // already be usable; if not, the catch below logs it.
                if (!registrationResult)
                {
                    logHelper?.LogError($"Event log source registration failed for log name '{logName}' and source name '{eventSource}'");
                }

                using (var eventlog = new EventLog(logName))
                {
                    eventlog.Source = sourceName;

                    // With null args the message is written as is, so braces in it need no
                    // escaping; with args, String.Format throws a FormatException if the message
                    // refers to more arguments than are given.
                    if (args == null)
                    {
                        // This method accepts a null value for the replaceables argument, and simply posts the message you specify to the event log.
                        eventlog.WriteEntry(item.message, item.entryType, (int)item.eventId, (short)item.categoryId, extraData);
                    }
                    else
                    {
                        // Formats a message string using the specified format and arguments.
                        // https://docs.microsoft.com/en-us/dotnet/api/system.string.format?redirectedfrom=MSDN&view=netframework-4.7.2#System_String_Format_System_String_System_Object___
                        eventlog.WriteEntry(String.Format(item.message, args), item.entryType, (int)item.eventId, (short)item.categoryId, extraData);
                    }
                }
            }
            catch (Exception ex)
            {
                // Not stopping execution
                logHelper?.LogException($"Unable to write to event log '{logName}' using source '{eventSource}'", ex);
            }
        }

        private bool EnsureSourceRegistration(string logName, string sourceName)
        {
            // The existence check runs first, so an existing source needs no administrator rights.
            return EventLog.SourceExists(sourceName) || RegisterSource(logName, sourceName);
        }

        private bool RegisterSource(string logName, string sourceName)
        {
            // Only an administrator can create a source, so other users get false and the entry
            // may fail to write.
            if (!SystemInfo.IsAdministrator() || EventLog.SourceExists(sourceName) ) { return false; }

            EventLog.CreateEventSource(sourceName, logName);
            return true;
        }

        /// <summary>
        /// Removes an event source, as RegisterSource adds one; nothing calls it.
        /// </summary>
        private bool DeregisterSource(string logName, string sourceName)
        {
            if (!SystemInfo.IsAdministrator() || !EventLog.SourceExists(sourceName) ) { return false; }

            EventLog.DeleteEventSource(sourceName);
            return true;
        }

    }
}
