// Stands in for Torritix.TrustedDevice.PolicyManager.Interfaces.IPolicyObject, what the policy
// manager hands out; this code names it only as a base interface.
namespace Torritix.TrustedDevice.PolicyManager.Interfaces
{
    public interface IPolicyObject
    {
    }
}
