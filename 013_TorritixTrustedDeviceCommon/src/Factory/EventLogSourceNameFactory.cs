using Torritix.TrustedDevice.Common.Enums;

namespace Torritix.TrustedDevice.Common.Factory
{
    /// <summary>
    /// Names the event source of an agent component in a log. Windows ties a source to one log,
    /// so each log gets its own name for the same component.
    /// </summary>
    public static class EventLogSourceNameFactory
    {
        public static string NameForSource(string logName, EventLogSource eventSource)
        {
            return $"Torritix Trusted Device {eventSource} ({logName})";
        }
    }
}
