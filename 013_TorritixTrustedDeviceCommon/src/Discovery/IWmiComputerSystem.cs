/*
 * Declares WMI computer-system discovery, for the local machine or a named computer.
 */
namespace Torritix.TrustedDevice.Common.Discovery
{
    public interface IWmiComputerSystem
    {
        WmiComputerSystem Discover();
        WmiComputerSystem Discover(string computerName);
    }
}
