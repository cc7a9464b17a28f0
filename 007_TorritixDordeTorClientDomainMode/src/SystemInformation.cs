/*
 * Implements IResponseData by bundling the device and diagnostics list messages with a modified
 * date.
 */
using System;

namespace Torritix.DordeTor.Client.DomainModel
{
    public class SystemInformation : IResponseData
    {
        public DeviceListMessage DeviceListMessage { get; set; }
        public DiagsListMessage DiagsListMessage { get; set; }
        public DateTime ModifiedDate { get; set; }
    }
}
