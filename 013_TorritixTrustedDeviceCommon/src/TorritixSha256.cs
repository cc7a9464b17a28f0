/*
 * Computes SHA-256 digests of a byte array, or of a stream read from its current position to the
 * end.
 */
using Torritix.TrustedDevice.Common.Interfaces;
using System.IO;
using System.Security.Cryptography;

namespace Torritix.TrustedDevice.Common
{
    public class TorritixSha256 : ITorritixSha256
    {
        public byte[] Hash(byte[] data) => SHA256.HashData(data);

        public byte[] Hash(Stream data) => SHA256.Create().ComputeHash(data);
    }
}
