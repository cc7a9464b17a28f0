namespace Torritix.TrustedDevice.Common.DataObjects
{
    /// <summary>
    /// A component and its version in the system inventory (BiosImageInfo.SysInventory).
    /// </summary>
    public class ComponentInfo
    {
    }
}
