using System.Text.Json.Serialization;

namespace Torritix.DordeTor.Client.DomainModel.Iot
{
    /// <summary>
    /// Holds information required for system restore point.
    /// </summary>
    public sealed class SystemRestoreCommand
    {
        /// <summary>
        /// Gets or sets the source service which triggered an operation based on this command.
        /// </summary>
        [JsonPropertyName("src")]
        public long Source { get; set; }

        /// <summary>
        /// Gets or sets the sequence number of the system restore.
        /// </summary>
        [JsonPropertyName("seq")]
        public int Sequence { get; set; }
    }
}
