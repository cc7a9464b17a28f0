namespace Torritix.TrustedDevice.SecureEventLog.DriverInterface
{
    /// <summary>
    /// The magic numbers of the CNG RSA key blobs (BCRYPT_RSAKEY_BLOB): the CspMagic values under
    /// their CNG names.
    /// </summary>
    public static class CngKeyNative
    {
        public const uint BCRYPT_RSAPUBLIC_MAGIC = (uint)CspMagic.Rsa1;
        public const uint BCRYPT_RSAPRIVATE_MAGIC = (uint)CspMagic.Rsa2;
        public const uint BCRYPT_RSAFULLPRIVATE_MAGIC = (uint)CspMagic.Rsa3;
    }
}
