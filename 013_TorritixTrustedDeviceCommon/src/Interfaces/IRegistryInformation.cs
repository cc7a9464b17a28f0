/*
 * Reports the operating system version as read from the registry.
 */
namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IRegistryInformation
    {
        string OperatingSystemVersion();
    }
}
