namespace Torritix.TrustedDevice.SecureEventLog.DriverInterface
{
    /// <summary>
    /// Type enums to identify the versions of the IOCTL control structures. 
    /// </summary>
    /// <remarks>These enums will be used as layout signatures for metadata set extended version 1</remarks>
    public enum DtdselMetadataSetExLayoutSignatures : uint
    {
        /// <summary>
        /// Version 1 of SetEx control structure
        /// </summary>
        Version1 = 0xF297_58BA,
    }
}
