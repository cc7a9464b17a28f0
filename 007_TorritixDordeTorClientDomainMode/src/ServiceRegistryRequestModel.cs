namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// ServiceRegistryRequestModel
    /// </summary>
    public class ServiceRegistryRequestModel
    {
        /// <summary>
        /// Service type
        /// </summary>
        public EServiceType ServiceType { get; set; }

        /// <summary>
        /// Version of the Service
        /// </summary>
        public string Version { get; set; }
    }
}
