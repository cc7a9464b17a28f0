/*
 * A WebException subtype for proxy-configuration failures, so existing WebException handlers also
 * catch it while callers can single it out.
 */
using System;
using System.Net;

namespace Torritix.Pla.LogFile.Capture.SDK.Exceptions
{
    [Serializable]
    public class ProxySettingException : WebException
    {
        public ProxySettingException() { }
        public ProxySettingException(string message) : base(message) { }
        public ProxySettingException(string message, Exception inner) : base(message, inner) { }
    }
}
