using System;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// Identifies threats found by TD measured components (PBaseManager, PathIntegrity).
    /// Identification data is from threat data source
    /// </summary>
    /// <! --Not an Injectable interface -->
    public interface IThreatEventInfo
    {
        /// <summary>
        /// Threat source event ID
        /// </summary>
        string Event { get; }

        /// <summary>
        /// Event updated value
        /// </summary>
        string UpdatedValue { get; }

        /// <summary>
        /// Correlation ID
        /// </summary>
        string CorrelationId { get; }

        /// <summary>
        /// Event timestamp
        /// </summary>
        DateTime Timestamp { get; }
    }
}
