/*
 * Records per-host proxy findings and exposes whether a proxy was detected.
 */
namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IProxyDetectionState
    {
        bool ProxyDetected { get; }

        void Record(string endpointHost, bool proxyDetected,
            ILogHelper log);
    }
}
