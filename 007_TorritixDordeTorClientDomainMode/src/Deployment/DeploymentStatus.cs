namespace Torritix.DordeTor.Client.DomainModel.Deployment
{
    /// <summary>
    /// Result of applying a deployment, including whether the service must restart for it to take
    /// effect.
    /// </summary>
    public sealed class DeploymentStatus
    {
        /// <summary>
        /// This property indicates whether the tag is deployed or not.
        /// </summary>
        public bool IsDeployed { get; set; }

        /// <summary>
        /// This property indicates whether the service restart is required or not.
        /// </summary>
        public bool IsServiceRestartRequired { get; set; }
    }
}
