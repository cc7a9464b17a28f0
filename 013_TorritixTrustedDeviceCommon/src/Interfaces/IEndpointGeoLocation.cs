/*
 * Returns a geolocation string taken from the operating system.
 */
namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IEndpointGeoLocation
    {
        string OperatingSystemGeoLocation();
    }
}
