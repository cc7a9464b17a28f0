/*
 * Returns true only for the four listed hash algorithms. Any other MapHashType value, including an
 * integer cast to the enum, returns false.
 */
using Torritix.TrustedDevice.Common.Interfaces;

namespace Torritix.TrustedDevice.Common.DataObjects
{
    public static class MapHashExtensions
    {
        public static bool IsValid(this MapHashType hashType)
        {
            switch (hashType)
            {
                case MapHashType.Sha256:
                case MapHashType.Sha384:
                case MapHashType.Sha512:
                case MapHashType.Blake2b512:
                    return true;

                default:
                    return false;
            }
        }
    }
}
