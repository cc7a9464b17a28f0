/*
 * Product status data plus separate settable enabled flags for the domain, private and public
 * firewall profiles.
 */
using Torritix.Client.Framework.Common;
using Torritix.TrustedDevice.Common.Controller;
using Torritix.TrustedDevice.Common.DataObjects;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IFirewallStatusData : IProductStatusData
    {
        bool DomainEnabled { get; set; }
        bool PrivateEnabled { get; set; }
        bool PublicEnabled { get; set; }
    }
}
