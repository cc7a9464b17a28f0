namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// ModifiedTime is a long, not a DateTime. This type fixes neither its unit nor its epoch, so
    /// compare only values from the same source.
    /// </summary>
    [Serializable]
    public class DIYNetwork
    {
        /// <summary>
        /// Gets or sets the network ID
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// Gets or sets the network disk type
        /// </summary>
        public string DIYType { get; set; }

        /// <summary>
        /// Gets or sets the network status
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// Gets or sets the network info
        /// </summary>
        public string Info { get; set; }

        /// <summary>
        /// Gets or sets the Modified Time
        /// </summary>
        public long ModifiedTime { get; set; }
    }
}
