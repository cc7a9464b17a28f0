namespace Torritix.TrustedDevice.SecureEventLog.DriverInterface
{
    /// <summary>
    /// CSP magic numbers
    /// </summary>
    public enum CspMagic : uint
    {
        /// <summary>
        /// RSA1 signature
        /// </summary>
        Rsa1 = 0x3141_5352, // ASCII "RSA1"

        /// <summary>
        /// RSA2 signature
        /// </summary>
        Rsa2 = 0x3241_5352, // ASCII "RSA2"

        /// <summary>
        /// RSA3 signature
        /// </summary>
        Rsa3 = 0x3341_5352, // ASCII "RSA3"
    }
}
