/*
 * Builds HttpClient instances for the web service. MakeHttpClient chooses a proxy setup from
 * ProxySettings, then MakeEndpointClient adds authentication headers, the base address, the
 * timeout and a JSON Accept header. Platinum clients use their own header names. All of these are
 * default settings on the client, so every request it sends carries them.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using Torritix.Pla.LogFile.Capture.SDK.Entities;
using Torritix.Pla.LogFile.Capture.SDK.Exceptions;

namespace Torritix.Pla.LogFile.Capture.SDK.Helpers
{
    internal static class MakeClientHelper
    {
        public const string AuthorizationHeaderName = "AuthorizationKey";
        public const string PlatinumAuthorizationHeaderName = "PlatinumAuthorizationKey";
        public const string HmacHeaderName = "Hmac";
        public const string PlatinumHmacHeaderName = "PlatinumHmac";
        public const string TokenHeaderName = "Token";
        /// <summary>
        /// In platinum mode the key and HMAC headers are always added, even when the HMAC is empty,
        /// and the token is ignored. Otherwise the key is always sent, and the HMAC and token only
        /// when they are non-empty.
        /// </summary>
        public static HttpClient MakeEndpointClient(string webSvcEndPoint, string apiKey, int timeOut, ProxySettings proxySetting,
            string hmac = "", string token = "", bool platinumClient = false)
        {
            var httpClient = MakeHttpClient(webSvcEndPoint, proxySetting);
            if (platinumClient)
            {
                httpClient.DefaultRequestHeaders.Add(PlatinumAuthorizationHeaderName, apiKey);
                httpClient.DefaultRequestHeaders.Add(PlatinumHmacHeaderName, hmac);
            }
            else
            {
                httpClient.DefaultRequestHeaders.Add(AuthorizationHeaderName, apiKey);

                if (!string.IsNullOrEmpty(hmac))
                {
                    httpClient.DefaultRequestHeaders.Add(HmacHeaderName, hmac);
                }

                if (!string.IsNullOrEmpty(token))
                {
                    httpClient.DefaultRequestHeaders.Add(TokenHeaderName, token);
                }
            }

            // webSvcEndPoint must be an absolute URI. On the default-proxy path the same string
            // was already passed to WebRequest.Create, so a bad value fails there first.
            httpClient.BaseAddress = new Uri(webSvcEndPoint);
            // timeOut is in seconds: 30 gives a 30-second timeout.
            httpClient.Timeout = new TimeSpan(0, 0, timeOut);
            httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

            return httpClient;
        }

        /// <summary>
        /// Returns a client whose handler uses the explicit Proxy, the system default proxy for
        /// requestUri, or a WebProxy built from ProxyUri and credentials. A bad ProxyUri throws
        /// ProxySettingException, so this never returns null.
        /// </summary>
        private static HttpClient MakeHttpClient(string requestUri, ProxySettings proxySetting)
        {
            HttpClient client = null;
            // With no settings, or with an explicit Proxy object, an HttpClientHandler is used.
            // Otherwise the settings must carry a ProxyUri, and only a ProxyUri path builds a
            // WebProxy.
            if (proxySetting == null || proxySetting?.Proxy != null)
            {
                var handler = new HttpClientHandler();
                if (proxySetting?.Proxy == null)
                {
                    // An HttpWebRequest for the endpoint is created only to read the default proxy
                    // that applies to it; that request is never sent.
                    var webReq = (HttpWebRequest)WebRequest.Create(requestUri);
                    var proxy = webReq.Proxy;
                    // The default proxy authenticates as the current Windows user.
                    proxy.Credentials = CredentialCache.DefaultCredentials;
                    handler.Proxy = proxy;
                }
                else
                {
                    handler.Proxy = proxySetting.Proxy;
                }

                client = new HttpClient(handler);
            }
            else if (ValidateProxy(proxySetting))
            {
                WebProxy proxy = null;

                // The proxy address is the ProxyUri text followed by a colon and the URI's Port.
                string proxyValue = string.Format("{0}:{1}", proxySetting.ProxyUri.ToString(), proxySetting.ProxyUri.Port);
                var credentials = new NetworkCredential(proxySetting.Username, proxySetting.Password, proxySetting.Domain);

                // Passing false means local addresses are not bypassed, so they also go through
                // the proxy.
                proxy = new WebProxy(proxyValue, false)
                {
                    UseDefaultCredentials = false,
                    Credentials = credentials,
                };

                // The handler sends no Windows credentials to the server; proxy authentication
                // comes only from proxy.Credentials.
                var httpClientHandler = new HttpClientHandler()
                {
                    Proxy = proxy,
                    PreAuthenticate = false,
                    UseDefaultCredentials = false,
                };

                client = new HttpClient(httpClientHandler);
            }

            return client;
        }

        /// <summary>
        /// Throws instead of returning false, so true is the only value it returns. A null settings
        /// object, a null ProxyUri or blank URI text all throw.
        /// </summary>
        private static bool ValidateProxy(ProxySettings proxy)
        {
            if (string.IsNullOrEmpty(proxy?.ProxyUri?.ToString()) || string.IsNullOrWhiteSpace(proxy?.ProxyUri?.ToString()))
            {
                throw new ProxySettingException("Invalid Proxy Configuration.");
            }
            return true;
        }
    }
}
