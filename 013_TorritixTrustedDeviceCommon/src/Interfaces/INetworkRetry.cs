using Torritix.Client.Framework.Common;
using System;
using System.Net;
using System.Threading;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// Network retry functionality
    /// </summary>
    public interface INetworkRetry : IDisposable
    {
        /// <summary>
        /// An event informing dependents on when the network is available
        /// </summary>
        event EventHandler NetworkReady;

        /// <summary>
        /// Notify NetworkRetry that a communication attempt succeeded, resetting retry count
        /// </summary>
        void ReportSuccess();

        /// <summary>
        /// Notify NetworkRetry that we encountered an error that could require login. Will return false if retries have expired
        /// </summary>
        /// <param name="policy">Policy to follow for retry status</param>
        /// <param name="webExceptionStatus">webExceptionsStatus if available, else null</param>
        /// <param name="cancellationToken">Cancellation token to cancel operaion</param>
        /// <returns>true if failure is 
        ///     1. Network failure or failure that could require login
        ///     2. retry count is not expired
        /// false otherwise
        /// </returns>
        bool ReportFailure(INetworkRetryPolicy policy, WebExceptionStatus? webExceptionStatus, 
            CancellationToken cancellationToken);
    }
}
