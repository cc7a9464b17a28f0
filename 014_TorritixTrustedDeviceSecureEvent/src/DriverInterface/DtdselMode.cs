namespace Torritix.TrustedDevice.SecureEventLog.DriverInterface
{    
    /// <summary>
    /// Cipher Mode constants
    /// </summary>
    public enum DtdselMode : uint
    {
        /// <summary>
        /// Unknown mode
        /// </summary>
        Unknown = 0x0,

        /// <summary>
        /// Galois/Counter Mode 
        /// </summary>
        GCM = 0x1,
    }
}
