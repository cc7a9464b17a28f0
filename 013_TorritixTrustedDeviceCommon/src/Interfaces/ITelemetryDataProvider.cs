using System;
using System.Collections.Generic;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// Exposes telemetry data for retrieval such as upload to reporting system.
    /// </summary>
    public interface ITelemetryDataProvider
    {
        /// <summary>
        /// Gets the telemetry data.
        /// </summary>
        /// <param name="startIndex">The start index.</param>
        /// <param name="numberOfItems">The number of items.</param>
        IEnumerable<Object> GetTelemetryData(int startIndex = 0, int numberOfItems = Int32.MaxValue);
    }
}
