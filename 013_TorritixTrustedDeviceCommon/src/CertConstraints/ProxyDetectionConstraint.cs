/*
 * Checks one certificate chain per call for signs of TLS interception and records the outcome for
 * the endpoint host. Verify picks the first certificate that has a non-empty chain and treats its
 * first element as the leaf and its last as the root. The chain counts as proxy-like unless the
 * root is in the pinned set and the leaf lists the host as an exact DNS name. A proxy-like chain
 * is written to the debug log element by element, and then the result is passed to the shared
 * detection state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Torritix.Client.Framework.Security.Interfaces;
using Torritix.TrustedDevice.Common.Interfaces;

namespace Torritix.TrustedDevice.Common.CertConstraints
{
    /// <summary>
    /// Inspects the verified chain to detect an intercepting proxy: a chain
    /// that does not end at a pinned root or whose leaf does not name the
    /// endpoint host. Never rejects the chain, so AllCertConstraint can
    /// combine it with other certificate constraints.
    /// </summary>
    public class ProxyDetectionConstraint : IConstraints
    {
        /// <summary>
        /// These are the pinned roots; only a chain ending at one of them can count as direct.
        /// </summary>
        private readonly ICerts _torritixRootCerts;
        private readonly string _endpointHost;
        private readonly ILogHelper _logHelper;
        private readonly IProxyDetectionState _proxyDetectionState;

        public ProxyDetectionConstraint(
            ICerts torritixRootCerts,
            string endpointHost,
            ILogHelper logHelper,
            IProxyDetectionState proxyDetectionState)
        {
            _torritixRootCerts = torritixRootCerts ?? throw new ArgumentNullException(nameof(torritixRootCerts));
            _logHelper = logHelper ?? throw new ArgumentNullException(nameof(logHelper));
            _proxyDetectionState = proxyDetectionState ?? throw new ArgumentNullException(nameof(proxyDetectionState));

            if (string.IsNullOrWhiteSpace(endpointHost))
            {
                throw new ArgumentException("Endpoint host must not be null or whitespace.", nameof(endpointHost));
            }

            _endpointHost = endpointHost;
        }

        public bool Verify(IValidationInfo info)
        {
            // With nothing to inspect, the call succeeds and no result is recorded for the host.
            if (info?.Certs == null)
            {
                return true;
            }

            foreach (IValidationCert cert in info.Certs)
            {
                List<X509Certificate2> chain = cert?.Chain?.ToList();
                // Certificates without a chain are skipped; if none has a chain, nothing is
                // recorded.
                if (chain == null || chain.Count == 0)
                {
                    continue;
                }

                X509Certificate2 leafCert = chain.First();
                // For a one-element chain the leaf and the root are the same certificate, so that
                // certificate must both be pinned and name the host.
                X509Certificate2 rootCert = chain.Last();
                bool rootIsTorritixTrusted = rootCert != null && _torritixRootCerts.Contains(rootCert);
                bool leafHasExactSan = LeafSanContainsExactHost(leafCert);

                // Example: a pinned root whose leaf SAN lists only some other name gives true, and
                // an unpinned root with a matching SAN also gives true.
                bool looksLikeProxy = !(rootIsTorritixTrusted && leafHasExactSan);
                if (looksLikeProxy)
                {
                    LogChain(chain, _endpointHost, _logHelper);
                }

                // This is recorded for both outcomes, so a direct chain is reported as well.
                _proxyDetectionState.Record(_endpointHost, looksLikeProxy, _logHelper);

                // Only the first usable chain is examined, which gives at most one record per
                // call.
                break;
            }

            return true;
        }

        private static void LogChain(List<X509Certificate2> chain, string endpointHost, ILogHelper log)
        {
            if (log == null)
            {
                return;
            }

            // Null elements and every DNS SAN are included, so the whole observed chain can be
            // compared with the expected one.
            log.LogDebug($"[ChainDiag] Non-Torritix chain observed for endpoint '{endpointHost}' ({chain.Count} cert(s)):");

            for (int i = 0; i < chain.Count; i++)
            {
                X509Certificate2 cert = chain[i];
                if (cert == null)
                {
                    log.LogDebug($"[ChainDiag]   [{i}] <null>");
                    continue;
                }

                List<string> sans = GetSanEntries(cert);
                string sanDisplay = sans.Count > 0 ? string.Join(", ", sans) : "(none)";

                log.LogDebug(
                    $"[ChainDiag]   [{i}] Thumbprint={cert.Thumbprint} Subject=\"{cert.Subject}\"" +
                    $" Issuer=\"{cert.Issuer}\"" +
                    $" NotBefore={cert.NotBefore:o} NotAfter={cert.NotAfter:o} SAN=[{sanDisplay}]");
            }
        }

        private static List<string> GetSanEntries(X509Certificate2 cert)
        {
            List<string> entries = new List<string>();

            X509SubjectAlternativeNameExtension san = GetSanExtension(cert);
            if (san == null)
            {
                return entries;
            }

            foreach (string dns in san.EnumerateDnsNames())
            {
                entries.Add(dns);
            }
            return entries;
        }

        /// <summary>
        /// Only DNS-type SAN entries are matched, literally and ignoring case, so a wildcard entry
        /// or an IP address entry never matches the host.
        /// </summary>
        private bool LeafSanContainsExactHost(X509Certificate2 leafCert)
        {
            X509SubjectAlternativeNameExtension san = GetSanExtension(leafCert);
            if (san == null)
            {
                return false;
            }

            foreach (string dns in san.EnumerateDnsNames())
            {
                if (string.Equals(dns, _endpointHost, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        private static X509SubjectAlternativeNameExtension GetSanExtension(X509Certificate2 cert)
        {
            if (cert?.Extensions == null)
            {
                return null;
            }

            X509Extension sanExtension = cert.Extensions["2.5.29.17"];
            if (sanExtension == null)
            {
                return null;
            }

            // The collection may hold a generic X509Extension, so its raw bytes are parsed again
            // into the typed class before DNS names can be enumerated.
            return sanExtension as X509SubjectAlternativeNameExtension
                ?? new X509SubjectAlternativeNameExtension(sanExtension.RawData, sanExtension.Critical);
        }
    }
}
