namespace Torritix.DordeTor.Client.Utilities.Contracts
{
    /// <summary>
    /// Reads values under HKEY_LOCAL_MACHINE.
    /// </summary>
    public interface IRegistryUtility
    {
        /// <summary>
        /// The value named name of the key keyPath, as text; empty when the key or value is absent.
        /// </summary>
        string GetPropertyValue(string name, string keyPath);
    }
}
