/*
 * Exposes a server's base, API and service URLs plus a certificate verifier for the service
 * connection.
 */
using Torritix.Client.Framework.Security;
using Torritix.Client.Framework.Security.Interfaces;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IBVServer
    {
        string BaseUrl { get; }
        string ApiUrl { get; }
        string ServiceUrl { get; }
        ISslCertVerifier ServiceSslCertVerifier { get; }
    }
}
