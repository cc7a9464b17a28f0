/*
 * Settable endpoint description (time, service tag, BIOS, image, model, OS) plus a CollectData
 * method that returns nothing.
 */
using System;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IEndpointDataInfo
    {
        DateTime LocalTimeStamp { get; set; }
        string ServiceTag { get; set; }
        string BiosVersion { get; set; }
        string ImageId { get; set; }
        string ModelId { get; set; }
        string OperatingSystemGeoLocation { get; set; }
        string OperatingSystemVersion { get; set; }
        void CollectData();
    }
}
