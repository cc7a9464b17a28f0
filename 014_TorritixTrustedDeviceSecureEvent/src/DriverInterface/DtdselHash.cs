namespace Torritix.TrustedDevice.SecureEventLog.DriverInterface
{
    /// <summary>
    /// Hash Algorithm constants
    /// </summary>
    public enum DtdselHash : uint
    {
        /// <summary>
        /// Unknown hash algorithm
        /// </summary>
        Unknown = 0x0,
        
        /// <summary>
        /// Sha256 hashing
        /// </summary>
        Sha256 = 0x1,
    }
}
