namespace Torritix.TrustedDevice.SecureEventLog.DriverInterface
{
    /// <summary>
    /// Constants for length of various keys used
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Length of IV for GCM encryption
        /// </summary>
        public const uint GcmIvLength = 12;

        /// <summary>
        /// Length of AES 256 key for encryption for GCM mode
        /// </summary>
        public const uint AesKeyLength256 = 32;

        /// <summary>
        /// Length of RSA 4096 key for signing and verification
        /// </summary>
        public const uint Rsa4096KeyLength = 512;

        /// <summary>
        /// Length of RSA 2048 key for signing and verification
        /// </summary>
        public const uint Rsa2048KeyLength = 256;

        /// <summary>
        /// Length of RSA 1024 key for signing and verification
        /// </summary>
        public const uint Rsa1024KeyLength = 128;
    }
}
