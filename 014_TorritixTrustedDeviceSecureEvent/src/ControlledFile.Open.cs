using System;
using System.IO;

namespace Torritix.TrustedDevice.SecureEventLog
{
    public partial class ControlledFile
    {
        /// <summary>
        /// Answers DeviceIoControl for the file at fileName, as the dtdsel driver does.
        /// </summary>
        public delegate bool DeviceIoControlStandIn(string fileName, uint code, IntPtr inBuffer, uint inSize, IntPtr outBuffer, uint outSize, out uint bytesReturned);

        /// <summary>
        /// A stand-in for the dtdsel driver where it is not installed (off Windows). When set, the
        /// IOCTLs go to it instead of DeviceIoControl; it fails a call as the driver does, returning
        /// false with the Win32 error set. Null, the default, calls the driver.
        /// </summary>
        public static DeviceIoControlStandIn DriverStandIn { get; set; }

        /// <summary>
        /// The stand-in's check of reads, which the driver makes on every read of a log file: it is
        /// given the file's name and stream and returns the stream to read through. Null, the
        /// default, reads the file as it is.
        /// </summary>
        public static Func<string, Stream, Stream> DriverStandInReadFilter { get; set; }

        /// <summary>
        /// Opens (or creates, as the mode says) the file at logName, a path under the manager's
        /// event folder. Other handles may read and write it meanwhile, as the driver does.
        /// </summary>
        public virtual void Open(string logName, FileMode mode, FileAccess access)
        {
            _mode = mode;
            _access = access;
            _filename = Path.Combine(_manager.EventFolderHeirarchy, logName);
            _fileStream = File.Open(_filename, mode, access, FileShare.ReadWrite);
        }

        /// <summary>
        /// Opens the file for reading and writing.
        /// </summary>
        public void Open(string logName, FileMode mode)
        {
            Open(logName, mode, FileAccess.ReadWrite);
        }
    }
}
