using System.Collections.Generic;
namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// TD telemetry consumer plugin should define this interface
    /// </summary>
    /// <!-- not injectable -->
    public interface ITelemetryUploadPlugin
    {
        /// <summary>
        /// upload data to cloud
        /// </summary>
        /// <param name="tag">the tag the data belongs too</param>
        /// <param name="complexData">list of KeyValuePair data</param>
        /// <returns></returns>
        bool UploadTelemetryData(string tag, List<KeyValuePair<string, string>> complexData);

        /// <summary>
        /// Method to initialize any/all telemetry upload provider(s)
        /// </summary>
        /// <returns></returns>
        bool InitializeTelemetryUploadProvider();

        /// <summary>
        /// Method to check if telemetry provider is ready
        /// </summary>
        /// <returns> True - if provider is ready, False - Otherwise </returns>
        bool IsTelemetryProviderReady();
    }
}
