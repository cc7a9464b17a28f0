/*
 * Once initialized with a plugin, a provider serves policy groups raw or typed and raises
 * PolicyUpdate through a parameterless delegate.
 */
namespace Torritix.TrustedDevice.Common.Interfaces
{
    public delegate void OnPolicyUpdate();

    public interface IPolicyProvider
    {
        event OnPolicyUpdate PolicyUpdate;
        bool PolicyAvailable { get; }
        void Initialize(IPluginBase tdBase);

        T GetPolicy<T>(string policyGroup);
        string GetPolicyRaw(string policyGroup);
        void Close();
    }
}
