using System;
using Torritix.TrustedDevice.Sel.Interfaces;

namespace Torritix.TrustedDevice.Sel.Common.DataElements
{
    /// <summary>
    /// An event read from or written to a secure log, typed by who wrote it: the log's own notices
    /// (component 0) come back as SystemNotificationEventRecord or one of its kinds.
    /// </summary>
    public class SecureEventRecord : IEventData
    {
        /// <summary>
        /// Component id of the notices a log writes about itself.
        /// </summary>
        public const ushort SystemComponentId = 0;

        public SecureEventRecord(ushort componentId, ushort messageId, EventSeverity severity, DateTime timestamp, byte[] data)
        {
            ComponentId = componentId;
            MessageId = messageId;
            Severity = severity;
            Timestamp = timestamp;
            Data = data;
        }

        public DateTime Timestamp { get; }

        public EventSeverity Severity { get; }

        public ushort ComponentId { get; }

        public ushort MessageId { get; }

        public byte[] Data { get; }

        /// <summary>
        /// Builds the record type for an event. The queue id names the log the event came from; it
        /// does not change the type.
        /// </summary>
        public static SecureEventRecord GetEventObject(Guid queueId, ushort componentId, ushort messageId, EventSeverity severity, DateTime timestamp, byte[] data)
        {
            if (componentId != SystemComponentId)
            {
                return new SecureEventRecord(componentId, messageId, severity, timestamp, data);
            }
            if (messageId == (ushort)SystemNotificationEventRecordSystemMessageId.CorruptedInputToSecureEventLog)
            {
                return new SystemNotificationCorruptedRecordEventRecord(data, severity, timestamp);
            }
            return new SystemNotificationEventRecord((SystemNotificationEventRecordSystemMessageId)messageId, data, severity, timestamp);
        }

        /// <summary>
        /// Reads an event from its byte form (RawEventData.Serialize, or a whole record).
        /// </summary>
        public static SecureEventRecord Deserialize(Guid queueId, byte[] bytes)
        {
            var raw = RawEventData.Deserialize(bytes);
            return GetEventObject(queueId, raw.ComponentId, raw.MessageId, raw.Severity, raw.Timestamp, raw.Data);
        }
    }
}
