/*
 * Names event log sources, with Unknown as 0 and the rest numbered 1 to 3.
 */
namespace Torritix.TrustedDevice.Common.Enums
{
    public enum EventLogSource
    {
        Unknown = 0,
        BiosVerification,
        BiosEventsAndIoA,
        SecureEventLog
    }
}
