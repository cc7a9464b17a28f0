/*
 * Builds the same kind of connection settings as the hash-pinned variant, with two differences.
 * Trust rests on one root certificate loaded from an embedded resource, and the verifier also gets
 * a leaf SAN constraint. The API and service URLs both point at the single "solution." host.
 */
using System.Security.Cryptography.X509Certificates;
using Torritix.Client.Framework.Security;
using Torritix.Client.Framework.Security.Interfaces;
using Torritix.TrustedDevice.Common.CertConstraints;
using Torritix.TrustedDevice.Common.Interfaces;

namespace Torritix.TrustedDevice.Common
{
    public class AzureBVServer : IBVServer
    {
        public AzureBVServer(string baseUri, ILogHelper logHelper, bool useHttp = false)
        {
            // Store base URI
            BaseUrl = baseUri;

            var sslServiceVerifier = new SslCertVerifier();
            sslServiceVerifier.TrustedRootCerts = new Certs {new X509Certificate2(Resources.AzureRoot)};
            // The constraint is given the same "solution." host that the URLs below use. Changing
            // the prefix in one place but not the other would make it check a different name than
            // the one called.
            sslServiceVerifier.Constraints =
                new LeafSANCertConstraint("solution." + baseUri, logHelper);
            
            ServiceSslCertVerifier = sslServiceVerifier;

            if (useHttp)
            {
                ApiUrl = "http://solution." + baseUri;
                ServiceUrl = "http://solution." + baseUri;
            }
            else
            {
                ApiUrl = "https://solution." + baseUri;
                ServiceUrl = "https://solution." + baseUri;
            }
        }

        public string ApiUrl { get; }

        public string ServiceUrl { get; }

        public string BaseUrl { get; }

        public ISslCertVerifier ServiceSslCertVerifier { get; }
    }
}
