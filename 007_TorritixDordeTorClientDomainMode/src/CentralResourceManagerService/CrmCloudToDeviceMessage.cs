/*
 * Maps a cloud-to-device JSON message onto four properties by System.Text.Json names; matching is
 * case-sensitive by default, and "src" fills Source.
 */
using System.Text.Json.Serialization;

namespace Torritix.DordeTor.Client.DomainModel.CentralResourceManagerService
{
    public class CrmCloudToDeviceMessage
    {
        [JsonPropertyName("deviceHash")]
        public string DeviceHash { get; set; }

        [JsonPropertyName("serviceTag")]
        public string ServiceTag { get; set; }

        [JsonPropertyName("src")]
        public long Source { get; set; }

        [JsonPropertyName("time")]
        public long Time { get; set; }
    }
}
