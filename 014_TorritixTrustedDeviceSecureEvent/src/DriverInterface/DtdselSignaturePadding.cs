namespace Torritix.TrustedDevice.SecureEventLog.DriverInterface
{
    /// <summary>
    /// Signature Padding constants
    /// </summary>
    public enum DtdselSignaturePadding : uint
    {
        /// <summary>
        /// Unknown signing padding
        /// </summary>
        Unknown = 0x0,

        /// <summary>
        /// PKCS1 signing padding
        /// </summary>
        PKCS1 = 0x1,

        /// <summary>
        /// OAEP signing padding
        /// </summary>
        OAEP = 0x2,

    }
}
