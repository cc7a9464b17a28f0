/*
 * Contract for a single log file that is both a controlled file and an enumerable of raw events.
 * It offers sequential event reads and writes, current and initial hashes, the end-of-file
 * position and retention evaluation.
 */
using System.Collections.Generic;
using Torritix.TrustedDevice.Sel.Common.DataElements;

namespace Torritix.TrustedDevice.SecureEventLog.Interfaces
{
    public interface ILogFile : IControlledFile, IEnumerable<RawEventData>
    {
        string LogName { get; set; }
        string Name { get; set; }
        int RecordLength { get; set; }
        long CurrentEof { get; }
        void WriteEvent(byte[] data);
        void SetReadOffset(int offset = 0);
        byte[] ReadEvent();
        void Refresh();
        byte[] CurrentHash { get; }
        byte[] InitialHash { get; }
        bool Exists();
        void EvaluateRetentionPeriod();
    }
}
