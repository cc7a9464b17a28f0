using System.Text.Json.Serialization;

namespace Torritix.DordeTor.Client.DomainModel.Iot
{
    /// <summary>
    /// Restore result reported back to the portal. The attributes pin the JSON names, so renaming
    /// the properties does not change the wire format.
    /// </summary>
    public sealed class SystemRestoreReported
    {
        /// <summary>
        /// Gets or sets the source service which triggered an operation based on this command.
        /// </summary>
        [JsonPropertyName("src")]
        public long src { get; set; }

        /// <summary>
        /// Gets or sets the status of the system restore.
        /// </summary>
        [JsonPropertyName("Status")]
        public int Status { get; set; }
    }
}
