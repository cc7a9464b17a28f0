/*
 * A plugin that fronts policy access, mirroring IPolicyProvider's queries with an optional
 * provider argument that defaults to null.
 */
using Torritix.Client.Framework.Common;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface ITrustedDevicePolicyProxy : IPluginBase, IFrameworkPlugin, IDataProvider
    {
        bool PolicyAvailable { get; }
        event OnPolicyUpdate PolicyUpdate;
        T GetPolicy<T>(string policyGroup, IPolicyProvider prov = null);        
        string GetPolicyRaw(string policyGroup, IPolicyProvider prov = null);
    }
}
