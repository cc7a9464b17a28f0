namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// ID is a string here, while DIYNetwork.Id is a long.
    /// </summary>
    [Serializable]
    public class DIYNetworkDetails
    {
        /// <summary>
        /// Gets or sets the Disk ID
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// Disk description
        /// </summary>
        public string Description { get; set; }      
    }
}
