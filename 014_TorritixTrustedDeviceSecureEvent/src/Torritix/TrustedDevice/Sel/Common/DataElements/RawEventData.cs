using System;
using Torritix.TrustedDevice.SecureEventLog;
using Torritix.TrustedDevice.Sel.Interfaces;

namespace Torritix.TrustedDevice.Sel.Common.DataElements
{
    /// <summary>
    /// An event as it travels to and from a secure log file. Its byte form is the record layout of
    /// SecuredSerializer: ticks (8 bytes), severity (4), component (2), message (2), data length (4),
    /// then the data; bytes after the data (a record's padding and signature) are ignored.
    /// </summary>
    public class RawEventData : IEventData
    {
        /// <summary>
        /// The layout is SecuredSerializer's; the key length it is built with plays no part in it.
        /// </summary>
        private static readonly SecuredSerializer Layout = new SecuredSerializer(1);

        public RawEventData() { }

        public RawEventData(IEventData eventData)
        {
            Timestamp = eventData.Timestamp;
            Severity = eventData.Severity;
            ComponentId = eventData.ComponentId;
            MessageId = eventData.MessageId;
            Data = eventData.Data;
        }

        public DateTime Timestamp { get; set; }

        public EventSeverity Severity { get; set; }

        public ushort ComponentId { get; set; }

        public ushort MessageId { get; set; }

        public byte[] Data { get; set; }

        public byte[] Serialize() => Layout.Serialize(this);

        public static RawEventData Deserialize(byte[] data) => Layout.Deserialize(data);
    }
}
