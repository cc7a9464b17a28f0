namespace Torritix.TrustedDevice.SecureEventLog.DriverInterface
{
    /// <summary>
    /// Type enums to identify the versions of the IOCTL control structures. 
    /// </summary>
    /// <remarks>These enums will be used as layout signatures for metadata get extended version 1</remarks>
    public enum DtdselMetadataGetExLayoutSignatures : uint
    {
        /// <summary>
        /// Version 1 of GetEx control structure
        /// </summary>
        Version1 = 0xD869_FD8E,
    }
}
