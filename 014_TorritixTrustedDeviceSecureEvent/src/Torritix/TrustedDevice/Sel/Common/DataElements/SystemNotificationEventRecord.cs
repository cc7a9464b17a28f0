using System;
using Torritix.TrustedDevice.Sel.Interfaces;

namespace Torritix.TrustedDevice.Sel.Common.DataElements
{
    /// <summary>
    /// A notice a secure log writes about itself (component 0), such as a new file or a rollover.
    /// </summary>
    public class SystemNotificationEventRecord : SecureEventRecord
    {
        public SystemNotificationEventRecord(SystemNotificationEventRecordSystemMessageId messageId, byte[] data, EventSeverity severity)
            : this(messageId, data, severity, DateTime.Now)
        {
        }

        public SystemNotificationEventRecord(SystemNotificationEventRecordSystemMessageId messageId, byte[] data, EventSeverity severity, DateTime timestamp)
            : base(SystemComponentId, (ushort)messageId, severity, timestamp, data)
        {
        }
    }
}
