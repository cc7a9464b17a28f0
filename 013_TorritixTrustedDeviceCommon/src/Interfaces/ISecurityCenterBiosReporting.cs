/*
 * Extends security-center reporting with posting a BIOS result string.
 */
namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface ISecurityCenterBiosReporting : ISecurityCenterReporting
    {
        void BiosPostResult(string result);
    }
}
