/*
 * Selects one of four SHA hash sizes, from SHA-1 to SHA-512.
 */
namespace Torritix.Client.Framework.Security.Interfaces
{
    public enum HashType
    {
        Sha1,
        Sha256,
        Sha384,
        Sha512,
    }
}
