namespace Torritix.TrustedDevice.SecureEventLog.DriverInterface
{
    /// <summary>
    /// Type enums to identify the versions of the IOCTL control structures. 
    /// </summary>
    /// <remarks>These enums will be used as layout signatures for metadata update version 1</remarks>
    public enum DtdselMetadataUpdateLayoutSignatures : uint
    {
        /// <summary>
        /// Version 1 of Update control structure
        /// </summary>
        Version1 = 0x0A63_8DB2,
        /// <summary>
        /// Version 2 of Update control structure
        /// </summary>
        Version2 = 0x0038_F205,
    }
}
