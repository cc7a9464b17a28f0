/*
 * Numbers hash algorithms; mixed-case names alias upper-case ones and share their values.
 */
namespace Torritix.TrustedDevice.Common.DataObjects
{
    public enum MapHashType
    {
        Unknown = 0,
        MD5,
        SHA1,
        SHA256,
        SHA512,
        Sha256 = SHA256,
        Sha384 = 5,
        Sha512 = SHA512,
        Blake2b512 = 6
    }
}
