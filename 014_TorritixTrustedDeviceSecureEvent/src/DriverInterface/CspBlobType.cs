namespace Torritix.TrustedDevice.SecureEventLog.DriverInterface
{
    /// <summary>
    /// CSP Blob types
    /// </summary>
    public enum CspBlobType : byte
    {        
        /// <summary>
        /// Public key blob
        /// </summary>
        PublicKeyBlob = 0x06
    }
}
