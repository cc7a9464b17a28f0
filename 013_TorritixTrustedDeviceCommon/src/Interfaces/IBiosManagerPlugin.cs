/*
 * Plugin contract whose single own member starts BIOS verification.
 */
using Torritix.Client.Framework.Common;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IBiosManagerPlugin : ITrustedDevicePluginBase, IFrameworkPlugin, IDataProvider
    {
        void PerformBiosVerification();
    }
}
