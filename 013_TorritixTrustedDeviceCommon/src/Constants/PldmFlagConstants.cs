/*
 * Holds one byte constant, 128 (0x80, the top bit of a byte).
 */
namespace Torritix.TrustedDevice.Common.Constants
{
    public static class PldmFlagConstants
    {
        public const byte READONLY_ATTRIBUTE = 128;
    }
}
