namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// Interface to be implemented by SIEM data providers (and used as the
    /// data type when providing telemetry data into the telemetry data store)
    /// </summary>
    public interface ISiemIntegrationTelemetry
    {
        /// <summary>
        /// Total number of siem connections across all data sources
        /// </summary>
        int NumSiemDataConnectionsEnabled { get; set; }

        /// <summary>
        /// Epoch timestamp of when time write for consumption
        /// </summary>
        long EpochTimestamp { get; set; }
    }
}
