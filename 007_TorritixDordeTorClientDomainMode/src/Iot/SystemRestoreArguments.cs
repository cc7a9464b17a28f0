namespace Torritix.DordeTor.Client.DomainModel.Iot
{
    /// <summary>
    /// Arguments for a restore request that carry the portal command as it was received.
    /// </summary>
    public class SystemRestoreArguments : IArguments
    {
        /// <summary>
        /// Gets or sets the system restore point command from portal.
        /// </summary>
        public SystemRestoreCommand SystemRestoreCommand { get; set; }
    }
}
