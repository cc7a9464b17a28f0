/*
 * Signature of callbacks that receive the raising object and the corrupted-file event details.
 */
namespace Torritix.TrustedDevice.SecureEventLog.Interfaces
{
    public delegate void CorruptedEventFileHandler(object sender, CorruptedEventFileEventArgs args);
}
