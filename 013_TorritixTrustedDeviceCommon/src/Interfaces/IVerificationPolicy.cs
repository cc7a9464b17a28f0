using Torritix.Client.Framework.Plugin.Communication.Interfaces;
using Torritix.TrustedDevice.PolicyManager.Interfaces;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// Base Measurement Verification Policy Interface
    /// </summary>
    public interface IVerificationPolicy : INetworkRetryPolicy, IPolicyObject
    {
        /// <summary>
        /// Gets/Sets the delayed start in minutes.
        /// </summary>
        int DelayedStartupInMinutes { get; set; }

        /// <summary>
        /// Gets/Sets the refresh interval in hours
        /// </summary>
        int RefreshIntervalInHours { get; set; }

        /// <summary>
        /// Gets/Sets the minimum refresh interval in hours
        /// </summary>
        int MinimumRefreshIntervalInHours { get; set; }

        /// <summary>
        /// Gets/Sets the Maximum refresh interval in hours
        /// </summary>
        int MaximumRefreshIntervalInHours { get; set; }

        /// <summary>
        /// Log the policy values to event and trace log
        /// </summary>
        /// <param name="logHelper">LogHelper instance</param>
        void LogPolicyValues(ILogHelper logHelper);
    }
}
