using System;

namespace Torritix.DordeTor.Client.DomainModel.Deployment
{
    /// <summary>
    /// Deployment key paired with its raw configuration string.
    /// </summary>
    [Serializable]
    public class DeploymentConfiguration
    {
        /// <summary>
        /// This property contains Deployment Key.
        /// </summary>
        public string DeploymentKey { get; set; }

        /// <summary>
        /// This property contains configuration data.
        /// </summary>
        public string Configuration{ get; set; }
    }
}
