using System;
using Torritix.TrustedDevice.Common.Model;

namespace Torritix.TrustedDevice.Common.Constants
{
    /// <summary>
    /// Type of agent data source that will be sent to the telemetry datastore
    /// </summary>
    public enum SiemDataSources
    {
        /// <summary>
        /// Numbering starts at 1, so zero is not a named data source.
        /// </summary>
        BiosEvents = 1,
        BiosVerification,
        ImageCapture,
        IoAChain,
        IoASummary,
        SecurityScore
    }
}
