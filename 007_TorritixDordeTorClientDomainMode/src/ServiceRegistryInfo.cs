namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// ServiceRegistryInfo data
    /// </summary>
    public class ServiceRegistryInfo
    {
        /// <summary>
        /// Service type
        /// </summary>
        public EServiceType ServiceType { get; set; }

        /// <summary>
        /// Version of the Service
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Plugin id of the service
        /// </summary>
        public string PluginID { get; set; }
    }
}
