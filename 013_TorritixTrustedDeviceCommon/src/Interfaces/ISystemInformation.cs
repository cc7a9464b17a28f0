/*
 * Exposes system identifiers (image, BIOS version, service tag, hardware and model) plus a Collect
 * method.
 */
namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface ISystemInformation
    {
        string ImageId { get; }
        string BiosVersion { get; }
        string ServiceTag { get; }
        string HardwareId { get; }
        string ModelId { get; }

        void Collect();
    }
}
