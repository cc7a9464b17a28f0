/*
 * Supplies fixed system information: every property is set once in the constructor and is
 * read-only. Collect does nothing, so values never change and callers get predictable data.
 */
using Torritix.TrustedDevice.Common.Interfaces;

namespace Torritix.TrustedDevice.Common.DataObjects
{
    public class SystemInformationMock : ISystemInformation
    {
        public SystemInformationMock()
        {
            ImageId = "mock imageId";
            BiosVersion = "mock ApiVersionMock 6";
            ServiceTag = "4JRZDT2";
            HardwareId = "3B2480B9-E6F53240-B47EDAA5-1F862C2A-05769167-58E34E62-EA686B47-8F499033";
            ModelId = "OptiPlex 7060";
        }

        public string ImageId { get; }

        public string BiosVersion { get; }

        public string ServiceTag { get; }

        public string HardwareId { get; }

        public string ModelId { get; }

        public void Collect()
        {
        }
    }
}
