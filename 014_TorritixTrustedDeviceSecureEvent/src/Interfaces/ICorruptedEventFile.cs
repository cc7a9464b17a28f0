/*
 * Implemented by types that report corrupted event files through CorruptedEvent.
 */
namespace Torritix.TrustedDevice.SecureEventLog.Interfaces
{
    public interface ICorruptedEventFile
    {
        event CorruptedEventFileHandler CorruptedEvent;
    }
}
