namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Click-stream analytics record. The lower-case property names are left as they are, because
    /// renaming them would change the serialized field names.
    /// </summary>
    public class ClickFeedLogs
    {
        /// <summary>
        /// Gets or sets page name
        /// </summary>
        public string page { get; set; }

        /// <summary>
        /// Gets or sets page section name.
        /// </summary>
        public string pageSection { get; set; }

        /// <summary>
        /// Gets or sets analytics first event
        /// </summary>
        public string details1 { get; set; }

        /// <summary>
        /// Gets or sets analytics second event
        /// </summary>
        public string details2 { get; set; }

        /// <summary>
        /// Gets or sets client guid key.
        /// </summary>
        public string sessionid { get; set; }
    }
}
