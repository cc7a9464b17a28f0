using Torritix.TrustedDevice.Common.Interfaces;
using System.Collections.Concurrent;
using System.Linq;

namespace Torritix.TrustedDevice.Common
{
    /// <summary>
    /// Thread-safe singleton that aggregates per-endpoint proxy detection results
    /// within the process.
    /// </summary>
    public sealed class ProxyDetectionState : IProxyDetectionState
    {
        /// <summary>
        /// The instance is volatile so the double-checked lock below never returns a partly
        /// constructed object to another thread.
        /// </summary>
        private static readonly object _instanceLock = new object();
        private static volatile ProxyDetectionState _instance;

        private bool _aggregateProxyDetected;
        private readonly ConcurrentDictionary<string, bool> _endpointState =
            new ConcurrentDictionary<string, bool>();
        private readonly object _aggregateLock = new object();

        /// <summary>
        /// Internal so that the rest of the process goes through Instance, while code inside the
        /// assembly can still build separate instances.
        /// </summary>
        internal ProxyDetectionState() { }

        /// <summary>
        /// Gets the shared singleton instance. Thread-safe, lazily created.
        /// </summary>
        public static ProxyDetectionState Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (_instanceLock)
                    {
                        if (_instance == null)
                            _instance = new ProxyDetectionState();
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// True while any recorded endpoint is reached via a trusted intermediate proxy.
        /// Recomputed on every <see cref="Record"/> call with a non-empty endpoint.
        /// </summary>
        public bool ProxyDetected
        {
            get
            {
                lock (_aggregateLock)
                {
                    return _aggregateProxyDetected;
                }
            }
        }

        /// <summary>
        /// Record the detection outcome for an endpoint host and recompute the aggregate flag.
        /// Empty or null endpoint is ignored
        /// so that callers with unknown endpoints do not pollute the aggregate.
        /// </summary>
        public void Record(string endpointHost, bool proxyDetected, ILogHelper log)
        {
            // Null, empty or whitespace hosts are dropped before the dictionary, so they never
            // affect the aggregate.
            if (string.IsNullOrWhiteSpace(endpointHost))
                return;

            bool endpointChanged = false;
            // The flag is set inside the delegates; with concurrent callers a delegate may run
            // more than once, so the flag only shows whether this endpoint's value changed and
            // decides the per-endpoint log.
            _endpointState.AddOrUpdate(
                endpointHost,
                _ =>
                {
                    endpointChanged = true;
                    return proxyDetected;
                },
                (_, existing) =>
                {
                    endpointChanged = (existing != proxyDetected);
                    return proxyDetected;
                });

            bool prevAggregate;
            bool newAggregate;
            // Reading and storing the aggregate under one lock lets prevAggregate and newAggregate
            // show a single transition, so TRIPPED or CLEARED is logged once.
            lock (_aggregateLock)
            {
                prevAggregate = _aggregateProxyDetected;
                // Example: if host A is true and host B is false, recording A as false clears the
                // flag; it trips again when any host is recorded true.
                newAggregate = _endpointState.Values.Any(v => v);
                _aggregateProxyDetected = newAggregate;
            }

            if (endpointChanged)
            {
                if (proxyDetected)
                {
                    log?.LogWarning($"[ProxyDetection] Trusted intermediate proxy detected on path to {endpointHost} (chain root is not Torritix-owned).");
                }
                else
                {
                    log?.LogInfo($"[ProxyDetection] Direct Torritix connection confirmed for {endpointHost} (chain root is Torritix-owned).");
                }
            }

            if (prevAggregate != newAggregate)
            {
                if (newAggregate)
                {
                    log?.LogWarning("[ProxyDetection] Proxy-detected flag TRIPPED: at least one DTD feature endpoint is reached via a trusted intermediate proxy.");
                }
                else
                {
                    log?.LogInfo("[ProxyDetection] Proxy-detected flag CLEARED: all observed DTD feature endpoints are confirmed direct.");
                }
            }
        }
    }
}
