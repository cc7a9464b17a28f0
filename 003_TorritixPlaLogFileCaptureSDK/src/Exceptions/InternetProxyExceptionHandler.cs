/*
 * Sorts a failed HTTP request: connection, name-resolution and proxy-authentication failures
 * become ProxySettingException, and other failures that wrap a WebException or SocketException, or
 * wrap nothing, are rethrown as given. An exception that is not, and does not bottom out in, an
 * HttpRequestException makes the method return without throwing, leaving the caller to handle it.
 */
using Torritix.Pla.LogFile.Capture.SDK.Entities;
using System;
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace Torritix.Pla.LogFile.Capture.SDK.Exceptions
{
    internal static class InternetProxyExceptionHandler
    {
        /// <summary>
        /// To check for proxy settings exceptions and throw ProxySettingsException
        /// </summary>
        /// <param name="proxySettings"></param>
        /// <param name="exception"></param>
        internal static void CheckForAndThrowProxySettingsException(ProxySettings proxySettings, Exception exception)
        {
            // Exact type comparison is used, so a subclass of HttpRequestException falls through
            // to its innermost exception instead.
            var httpException = exception.GetType() == typeof(HttpRequestException) ? exception : exception.GetBaseException();
            if (httpException.GetType() == typeof(HttpRequestException))
            {
                if ((exception.InnerException != null) && (exception.InnerException.GetBaseException().GetType() == typeof(WebException) ||
                    exception.InnerException.GetBaseException().GetType() == typeof(SocketException)))
                {
                    var webException = (WebException)httpException.InnerException;
                    if ((webException.Status == WebExceptionStatus.ConnectFailure) || (webException.Status == WebExceptionStatus.NameResolutionFailure))
                    {
                        // Connect and DNS failures count as proxy problems only when proxy
                        // settings exist and a network is available; otherwise the method returns
                        // without throwing.
                        if (proxySettings != null && NetworkInterface.GetIsNetworkAvailable())
                        {
                            throw new ProxySettingException(webException.Message, webException);
                        }
                    }
                    else if ((webException?.Response != null && ((HttpWebResponse)webException.Response).StatusCode == HttpStatusCode.ProxyAuthenticationRequired) ||
                                webException.Status == WebExceptionStatus.ProxyNameResolutionFailure)
                    {
                        // A 407 response or a failed proxy host lookup points at the proxy
                        // configuration itself.
                        throw new ProxySettingException(webException.Message, webException);
                    }
                    else
                    {
                        throw exception;
                    }
                }
                else
                {
                    // The outer exception is thrown here, not the unwrapped httpException.
                    throw exception;
                }
            }
        }
    }
}
