using Torritix.TrustedDevice.Common.DataObjects;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// Contracts that specify the SIEM Integration Plugin (TDG) interface (visible to TDA and to the Management Console)
    /// </summary>
    public interface ISiemIntegrationPlugin : ITrustedDevicePluginBase, IDataProvider
    {
        /// <summary>
        /// Takes no arguments and returns nothing, so the caller gets no outcome back.
        /// </summary>
        void PerformSiemReporting();
    }
}
