namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// Interface to access Torritix Boot Block to capture BIOS physical address range
    /// </summary>
    public interface IBootBlockImageFile
    {
        /// <summary>
        /// Copies BIOS image file contents to specified path. Replace if existed
        /// </summary>
        /// <param name="path">Destination path including filename</param>
        void CopyTo(string path);
    }
}
