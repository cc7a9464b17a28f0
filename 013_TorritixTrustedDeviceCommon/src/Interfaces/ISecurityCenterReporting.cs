namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// A plug-in that reports its result to the security center; the BIOS reporting adds its own call.
    /// </summary>
    public interface ISecurityCenterReporting
    {
    }
}
