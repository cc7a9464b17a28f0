/*
 * Plugin contract whose single own member starts CVE verification.
 */
using Torritix.Client.Framework.Common;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface ICveVerificationPlugin : ITrustedDevicePluginBase, IFrameworkPlugin, IDataProvider
    {
        void PerformCveVerification();
    }
}
