using System;
using System.IO;
using System.Text;
using Torritix.TrustedDevice.Sel.Interfaces;

namespace Torritix.TrustedDevice.Sel.Common.DataElements
{
    /// <summary>
    /// Notice that a log file failed a read at an offset. Its data is the offset (8 bytes) and
    /// then the UTF-8 file name, kept without directory or extension so that a later notice for
    /// the same spot can be recognised.
    /// </summary>
    public class SystemNotificationCorruptedRecordEventRecord : SystemNotificationEventRecord
    {
        public SystemNotificationCorruptedRecordEventRecord(string fileName, long offset)
            : this(GetData(fileName, offset), EventSeverity.Error, DateTime.Now)
        {
        }

        internal SystemNotificationCorruptedRecordEventRecord(byte[] data, EventSeverity severity, DateTime timestamp)
            : base(SystemNotificationEventRecordSystemMessageId.CorruptedInputToSecureEventLog, data, severity, timestamp)
        {
            if (data != null && data.Length >= sizeof(long))
            {
                Offset = BitConverter.ToInt64(data, 0);
                FileName = Encoding.UTF8.GetString(data, sizeof(long), data.Length - sizeof(long));
            }
        }

        public string FileName { get; } = string.Empty;

        public long Offset { get; }

        private static byte[] GetData(string fileName, long offset)
        {
            var name = Encoding.UTF8.GetBytes(Path.GetFileNameWithoutExtension(fileName) ?? string.Empty);
            var data = new byte[sizeof(long) + name.Length];
            BitConverter.GetBytes(offset).CopyTo(data, 0);
            name.CopyTo(data, sizeof(long));
            return data;
        }
    }
}
