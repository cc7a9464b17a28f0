using Torritix.Client.Framework.Common;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// A policy to follow for retries
    /// </summary>
    public interface INetworkRetryPolicy
    {
        /// <summary>
        /// The number of milliseconds to wait after a network recovery event
        /// </summary>
        int WaitMillisecondsAfterReconnect { get; set; }

        /// <summary>
        /// The number of times to retry a soft failure
        /// </summary>
        int SoftFailureRetryCount { get; set; }

        /// <summary>
        /// The number of times to retry a hard failure
        /// </summary>
        int HardFailureRetryCount { get; set; }
    }
}
