namespace Torritix.DordeTor.Client.Utilities
{
    /// <summary>
    /// Reads the system's service tag from its SMBIOS tables.
    /// </summary>
    public interface IWmiSmBios
    {
        string GetSystemServiceTag();
    }
}
