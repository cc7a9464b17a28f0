using Torritix.Client.Framework.Common;
using System.Net;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// Network retry functionality for the event loop
    /// </summary>
    public interface IPrimaryActionNetworkRetry : IPrimaryAction
    {
        /// <summary>
        /// Called from the event loop to handle restarting for network issues
        /// </summary>
        /// <param name="webExceptionStatus">WebExceptionStatus if available, else null</param>
        void HandleNetworkRetry(WebExceptionStatus? webExceptionStatus);

        /// <summary>
        /// Replaces the retry policy: the wait after reconnect and the soft and hard failure retry
        /// counts.
        /// </summary>
        void UpdatePolicy(INetworkRetryPolicy policy);
    }
}
