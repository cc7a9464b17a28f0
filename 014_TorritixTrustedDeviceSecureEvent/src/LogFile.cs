using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Torritix.TrustedDevice.Common;
using Torritix.TrustedDevice.SecureEventLog.DataModel;
using Torritix.TrustedDevice.SecureEventLog.DriverInterface;
using Torritix.TrustedDevice.SecureEventLog.Interfaces;
using Torritix.TrustedDevice.Sel.Common.DataElements;

namespace Torritix.TrustedDevice.SecureEventLog
{
    /// <summary>
    /// One event file (.dlog) of a log: fixed-length signed records that the driver appends and
    /// whose reads it checks. The driver also keeps the file's record length and hashes.
    /// </summary>
    public class LogFile : ControlledFile, ILogFile
    {
        /// <summary>
        /// Room for the driver's log file data: the 16-byte header and two hashes of up to 64 bytes.
        /// </summary>
        private const int LogFileDataLength = 16 + 2 * 64;

        private int _readOffset;

        public string LogName { get; set; }

        /// <summary>
        /// The full path of the file.
        /// </summary>
        public string Name { get; set; }

        public int RecordLength { get; set; }

        public long CurrentEof => new FileInfo(Name).Length;

        public byte[] CurrentHash { get; private set; }

        public byte[] InitialHash { get; private set; }

        /// <summary>
        /// A file that may be new (any mode but Open) is made known to the driver, with the hash of
        /// its name as its initial hash; the driver keeps the entry it may already have. Reopening
        /// it later opens the file that is there.
        /// </summary>
        public override void Open(string logName, FileMode mode, FileAccess access)
        {
            base.Open(logName, mode, access);
            Name = _filename;
            LogName = Path.GetFileName(Path.GetDirectoryName(Name));
            if (mode != FileMode.Open)
            {
                var initialHash = new TorritixSha256().Hash(Encoding.UTF8.GetBytes(Path.GetFileNameWithoutExtension(Name)));
                var logFileData = new LogFileInfo((uint)RecordLength, initialHash, initialHash).GetBytes();
                Ioctl(IoctlCodes.SetLogFileData, logFileData, null, 0, logFileData.Length, 0, 0);
                _mode = FileMode.Open;
            }
        }

        /// <summary>
        /// Reads the record length and hashes the driver holds for this file.
        /// </summary>
        public void Refresh()
        {
            var buffer = new byte[LogFileDataLength];
            Ioctl(IoctlCodes.GetLogFileData, null, buffer, 0, 0, 0, buffer.Length);
            var info = LogFileInfo.FromBytes(buffer);
            RecordLength = (int)info.RecordLength;
            CurrentHash = info.CurrentHash;
            InitialHash = info.InitialHash;
        }

        /// <summary>
        /// Hands a signed record to the driver, which appends it to the file.
        /// </summary>
        public void WriteEvent(byte[] data)
        {
            Ioctl(IoctlCodes.WriteEventEntry, data, null, 0, data.Length, 0, 0);
        }

        public void SetReadOffset(int offset = 0)
        {
            _readOffset = offset;
        }

        /// <summary>
        /// Reads the record at the read offset and moves past it; null at the end of the file.
        /// </summary>
        public byte[] ReadEvent()
        {
            EnsureRecordLength();
            var record = new byte[RecordLength];
            using (var stream = OpenRead())
            {
                stream.Position = _readOffset;
                if (stream.Read(record, 0, record.Length) < record.Length)
                {
                    return null;
                }
            }
            _readOffset += RecordLength;
            return record;
        }

        public bool Exists()
        {
            return File.Exists(Name);
        }

        /// <summary>
        /// Asks the driver to delete the file if it is older than the log's retention period.
        /// </summary>
        public void EvaluateRetentionPeriod()
        {
            Ioctl(IoctlCodes.EvaluateLogFileRetention, null, null, 0, 0, 0, 0);
        }

        /// <summary>
        /// Enumerates the file's events over a stream of its own, from the start.
        /// </summary>
        public IEnumerator<RawEventData> GetEnumerator()
        {
            EnsureRecordLength();
            return new EventLogFileEnumerator(OpenRead(), RecordLength) { FileInfoFileName = Name };
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private void EnsureRecordLength()
        {
            if (RecordLength <= 0)
            {
                Refresh();
            }
        }

        private Stream OpenRead()
        {
            Stream stream = File.Open(Name, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
            return DriverStandInReadFilter?.Invoke(Name, stream) ?? stream;
        }
    }
}
