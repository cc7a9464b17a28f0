/*
 * Hashes a byte array or a stream, returning digest bytes.
 */
using System.IO;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface ITorritixSha256
    {
        byte[] Hash(byte[] data);
        byte[] Hash(Stream data);
    }
}
