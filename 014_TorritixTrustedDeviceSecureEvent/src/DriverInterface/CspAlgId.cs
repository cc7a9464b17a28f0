namespace Torritix.TrustedDevice.SecureEventLog.DriverInterface
{
    /// <summary>
    /// CSP Algorithm IDs
    /// </summary>
    public enum CspAlgId : uint
    {
        /// <summary>
        /// RSA key exchange ID
        /// </summary>
        RsaKeyX = 0x0000_A400,
    }
}
