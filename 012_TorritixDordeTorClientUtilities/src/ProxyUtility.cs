/*
 * Builds a WebProxy from the domain proxy settings, attaching credentials only when both a user
 * name and a password are present.
 */
using Torritix.DordeTor.Client.DomainModel;
using System;
using System.Net;
using System.Security;

namespace Torritix.DordeTor.Client.Utilities
{
    public static class ProxyUtility
    {
        /// <summary>
        /// Converts IPC Proxy to WebProxy
        /// </summary>
        /// <param name="proxy">Proxy</param>
        /// <returns>WebProxy</returns>
        public static WebProxy? ConvertProxyToWebProxy(DomainModel.Proxy proxy)
        {
            // Null settings or ProxyOption None mean no proxy, which is signalled by a null
            // result.
            if (proxy == null || proxy.ProxyOption == EProxyOption.None)
            {
                return null;
            }

            string? proxyAddress = proxy.ProxyAddress;
            int proxyPort = proxy.ProxyPort;
            string? proxyDomain = proxy.ProxyDomain.GetProxyDomain();
            var proxyUserName = proxy.ProxyUserName.GetProxyUserName().ToSecureString();
            SecureString? proxyPassword = !string.IsNullOrEmpty(proxy.ProxySecretCode) ? proxy.ProxySecretCode.ToSecureString() : string.Empty.ToSecureString();

            NetworkCredential? networkCredential = null;
            // A user name without a password, or the reverse, gives a proxy with no credentials; a
            // domain is added only when one is set.
            if (!string.IsNullOrEmpty(proxyUserName.SecureStrToString()) && !string.IsNullOrEmpty(proxyPassword.SecureStrToString()))
            {
                networkCredential = string.IsNullOrEmpty(proxyDomain) ?
                    new NetworkCredential(proxyUserName.SecureStrToString(), proxyPassword.SecureStrToString()) :
                    new NetworkCredential(proxyUserName.SecureStrToString(), proxyPassword.SecureStrToString(), proxyDomain);
            }

            if (proxyAddress != null && !proxyAddress.StartsWith("http://"))
            {
                proxyAddress = "http://" + proxyAddress.ToDecodedString();
            }

            // BypassProxyOnLocal set to false sends local addresses through the proxy too.
            WebProxy webProxy = new(string.Format("{0}:{1}", proxyAddress, proxyPort))
            {
                BypassProxyOnLocal = false,
                UseDefaultCredentials = false,
                Credentials = networkCredential
            };

            return webProxy;
        }
    }
}
