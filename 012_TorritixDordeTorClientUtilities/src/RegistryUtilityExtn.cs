namespace Torritix.DordeTor.Client.Utilities
{
    /// <summary>
    /// Reads the agent's own registry values.
    /// </summary>
    public static class RegistryUtilityExtn
    {
        /// <summary>
        /// The value named name of the agent's key (RegistryUtility.AgentRegistryKey); empty when
        /// absent.
        /// </summary>
        public static string GetPropertyValue(string name)
        {
            return new RegistryUtility().GetPropertyValue(name, RegistryUtility.AgentRegistryKey);
        }
    }
}
