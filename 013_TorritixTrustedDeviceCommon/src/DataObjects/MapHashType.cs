namespace Torritix.TrustedDevice.Common.DataObjects
{
    /// <summary>
    /// Unknown is zero, so a default or unset value reads as Unknown.
    /// </summary>
    public enum MapHashType
    {
        Unknown = 0,
        MD5,
        SHA1,
        SHA256,
        SHA512
    }
}
