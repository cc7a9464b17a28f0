/*
 * Exposes the telemetry message schema version as a read-only value, 2.
 */
namespace Torritix.DordeTor.Client.DomainModel.Iot
{
    public static class DomainConstants
    {
        public static int TelemetryMsgSchemaVersion { get; } = 2;
    }
}
