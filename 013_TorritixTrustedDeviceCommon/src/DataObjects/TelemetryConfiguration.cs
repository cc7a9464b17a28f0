namespace Torritix.TrustedDevice.Common.DataObjects
{
    /// <summary>
    /// A telemetry consumer's configuration (ITelemetryConsumerPlugin).
    /// </summary>
    public class TelemetryConfiguration
    {
    }
}
