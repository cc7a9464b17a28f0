namespace Torritix.TrustedDevice.SecureEventLog.DriverInterface
{
    /// <summary>
    /// Metadata content version constants
    /// </summary>
    public enum DtdselMetadataContentVersions : uint
    {
        /// <summary>
        /// Unknown version
        /// </summary>
        Unknown = 0x0,

        /// <summary>
        /// Initial version
        /// </summary>
        Version1 = 0x1,

        /// <summary>
        /// Signing key implemented; change in hash behavior
        /// </summary>
        Version2 = 0x2,
    }
}
