using Torritix.Client.Framework.Common;
using Torritix.TrustedDevice.Common.DataObjects;
namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// Define the telemetry consumer plugin interface
    /// </summary>
    /// <! --Not Injectable -->
    public interface ITelemetryConsumerPlugin : ITrustedDevicePluginBase, IFrameworkPlugin, IDataProvider
    {
        /// <summary>
        /// Method to get the telemetry policy configuration
        /// </summary>
        /// <returns>TelemetryConfiguration</returns>
        TelemetryConfiguration GetTelemetryConfiguration();
    }
}
