/*
 * Random source that writes into a caller-supplied array; nothing is returned.
 */
namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface ITorritixRandomNumberGenerator
    {
        void GetBytes(byte[] bytes);
    }
}
