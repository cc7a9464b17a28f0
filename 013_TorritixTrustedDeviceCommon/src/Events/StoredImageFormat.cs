namespace Torritix.TrustedDevice.Common.Events
{
    /// <summary>
    /// Represents the possible formats for a 'BIOS snapshot' that Image Capture can collect and store.
    /// </summary>
    public enum StoredImageFormat
    {
        /// <summary>
        /// Indicates the image is stored in 'boot block' format. This format indicates a BIOS capture
        /// that is relatively quick and contains only the contents of the flash device.
        /// </summary>
        BootBlock = 0x1,

        /// <summary>
        /// Indicates the image is stored in 'memory copy' format. This format is much slower to collect and
        /// contains not only the contents of the flash device but also a representation of the
        /// runtime contents of physical memory on the device.
        /// </summary>
        MemoryCopy = 0x2
    }
}
