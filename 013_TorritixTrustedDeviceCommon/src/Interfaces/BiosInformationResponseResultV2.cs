/*
 * Outcomes of a V2 BIOS information request; Ok is zero and thus the default.
 */
namespace Torritix.TrustedDevice.Common.Interfaces
{
    public enum BiosInformationResponseResultV2
    {
        Ok = 0,
        VersionUnsupported,
        PlatformUnsupported
    }
}
