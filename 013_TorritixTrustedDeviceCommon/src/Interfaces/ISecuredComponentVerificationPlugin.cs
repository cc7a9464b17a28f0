/*
 * Plugin contract whose single own member starts secured component verification.
 */
using Torritix.Client.Framework.Common;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface ISecuredComponentVerificationPlugin : ITrustedDevicePluginBase, IFrameworkPlugin, IDataProvider
    {
        void PerformSecuredComponentVerification();
    }
}
