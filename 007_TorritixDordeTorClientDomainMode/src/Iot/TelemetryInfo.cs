using System.Text.Json.Serialization;

namespace Torritix.DordeTor.Client.DomainModel.Iot
{
    /// <summary>
    /// This class has information will be used to create a JSON message body which can be  sent to Azure IoT Hub.
    /// </summary>
    public sealed class TelemetryInfo
    {
        /// <summary>
        /// Gets or sets command result parameters, that service sends as a reply message to portal.
        /// </summary>
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public CommandResult CommandResult { set; get; }
    }
}
