/*
 * Creates a HashAlgorithm instance for the requested HashType.
 */
using System.Security.Cryptography;

namespace Torritix.Client.Framework.Security.Interfaces
{
    public interface IHashFactory
    {
        HashAlgorithm CreateHash(HashType hashType);
    }
}
