namespace Torritix.TrustedDevice.SecureEventLog.DriverInterface
{
    /// <summary>
    /// Signing Algorithm constants
    /// </summary>
    public enum DtdselAlgorithm : uint
    {
        /// <summary>
        /// Unknown signing algorithm
        /// </summary>
        Unknown = 0x0,

        /// <summary>
        /// AES based signing
        /// </summary>
        Aes = 0x1,

        /// <summary>
        /// RSA based signing
        /// </summary>
        Rsa = 0x2,
    }
}
