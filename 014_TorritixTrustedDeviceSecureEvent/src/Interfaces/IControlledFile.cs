/*
 * Contract for a file handle that is opened by name with an optional mode and access, exchanges
 * driver control requests through Ioctl, and is then closed or disposed.
 */
using System;
using System.IO;

namespace Torritix.TrustedDevice.SecureEventLog.Interfaces
{
    public interface IControlledFile : IDisposable
    {
        void SetManager(ILogManager manager);
        void Open();
        void Open(string logName);
        void Open(string logName, FileMode mode);
        void Open(string logName, FileMode mode, FileAccess access);
        uint Ioctl(uint code, object inObject, object outObject, int inOffset, int inCount, int outOffset, int outCount);
        void Close();
    }
}
