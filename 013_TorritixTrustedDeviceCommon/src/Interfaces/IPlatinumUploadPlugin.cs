/*
 * Set up with an API key, secret key and endpoint URL, then uploads tagged key-value telemetry,
 * optionally with a heartbeat; each call returns a bool.
 */
using System.Collections.Generic;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IPlatinumUploadPlugin
    {
        bool UploadTelemetryData(string tag, List<KeyValuePair<string, string>> complexData, bool sendHeartBeat);
        bool InitializePlatinumUploadProvider(string apiKey, string secretKey, string endpointUrl);
        bool IsPlatinumProviderReady();
    }
}
