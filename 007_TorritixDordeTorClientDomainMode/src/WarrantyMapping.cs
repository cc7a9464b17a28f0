namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Translates a server-side warranty name string into the client EWarrantyStatus value.
    /// </summary>
    [Serializable]
    public class WarrantyMapping
    {
        /// <summary>
        /// Gets or sets the server end warranty name
        /// </summary>
        public string ServerWarrantyName { get; set; }

        /// <summary>
        /// Gets or sets the client end warranty name
        /// </summary>
        public EWarrantyStatus ClientWarrantyName { get; set; }
    }
}
