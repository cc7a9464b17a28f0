/*
 * Writes a Windows event by source and ID, with a log helper, extra bytes and variable arguments.
 */
using Torritix.TrustedDevice.Common.Enums;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IWindowsEventLogger
    {
        void WriteEventLog(EventLogSource eventSource, EventId eventId, ILogHelper logHelper, byte[] extraData, params object[] args);
    }
}
