using System;

namespace Torritix.TrustedDevice.Sel.Interfaces
{
    /// <summary>
    /// One event as it is written to a secure log: when, how severe, which component and message,
    /// and its data. Component 0 is the log itself (system notices).
    /// </summary>
    public interface IEventData
    {
        DateTime Timestamp { get; }
        EventSeverity Severity { get; }
        ushort ComponentId { get; }
        ushort MessageId { get; }
        byte[] Data { get; }
    }
}
