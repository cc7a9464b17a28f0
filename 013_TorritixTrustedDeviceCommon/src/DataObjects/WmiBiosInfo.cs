namespace Torritix.TrustedDevice.Common.DataObjects
{
    /// <summary>
    /// The BIOS facts read through WMI (IWmiBiosInfo).
    /// </summary>
    public class WmiBiosInfo
    {
    }
}
