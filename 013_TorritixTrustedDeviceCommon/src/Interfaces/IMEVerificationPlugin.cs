using Torritix.TrustedDevice.Common.DataObjects;


namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// Contracts required so that MEVerificationPlugin can communicate with Fact.
    /// </summary>
    public interface IMEVerificationPlugin : ITrustedDevicePluginBase, IDataProvider
    {
        /// <summary>
        /// Returns nothing, so outcomes must be read elsewhere, not from this call.
        /// </summary>
        void PerformMEVerification();
    }
}
