namespace Torritix.DordeTor.Client.DomainModel.ActiveDirectory
{
    /// <summary>
    /// Represents Active Directory Enterprise Deployment modes.
    /// </summary>
    public enum EDeploymentMode
    {
        /// <summary>
        /// Mst is zero and therefore the default deployment mode.
        /// </summary>
        Mst,
        ActiveDirectory
    }

    /// <summary>
    /// Enum type representing the Registry event type.
    /// </summary>
    public enum ERegistryEventType
    {
        /// <summary>
        /// Values follow declaration order from zero.
        /// </summary>
        RegistryKeyChangeEvent,
        RegistryTreeChangeEvent,
        RegistryValueChangeEvent,
        Key = RegistryKeyChangeEvent,
        Tree = RegistryTreeChangeEvent,
        Value = RegistryValueChangeEvent,
    }
}
