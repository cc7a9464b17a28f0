/*
 * Log destinations; All is its own value 2, not a flag combination.
 */
namespace Torritix.TrustedDevice.Common.Enums
{
    public enum LoggingHost
    {
        WindowsEvent = 0,
        DCFLog = 1,
        All = 2,
        Unknown = 3
    }
}
