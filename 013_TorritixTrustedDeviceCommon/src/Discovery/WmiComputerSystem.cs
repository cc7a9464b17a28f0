namespace Torritix.TrustedDevice.Common.Discovery
{
    /// <summary>
    /// The Win32_ComputerSystem facts read through WMI (IWmiComputerSystem).
    /// </summary>
    public class WmiComputerSystem
    {
    }
}
