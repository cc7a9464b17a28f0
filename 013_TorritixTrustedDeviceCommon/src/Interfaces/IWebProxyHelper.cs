using System.Net;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    // Helper object to isolate static dependencies revolving around the default proxy.

    public interface IWebProxyHelper
    {
        /// <summary>
        /// Returns the proxy for outgoing web requests.
        /// </summary>
        IWebProxy GetProxy();
    }
}
