/*
 * Discovers BIOS information over WMI, locally or for a named computer.
 */
using Torritix.TrustedDevice.Common.DataObjects;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IWmiBiosInfo
    {
        WmiBiosInfo Discover();
        WmiBiosInfo Discover(string computerName);
    }
}
