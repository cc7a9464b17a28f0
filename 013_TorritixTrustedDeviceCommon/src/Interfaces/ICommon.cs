namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// Close releases a module manager's resources.
    /// </summary>
    public interface ICommon
    {
        // Common interface for our module managers
        void Close();
    }
}
