namespace Torritix.TrustedDevice.Common.DataObjects
{
    /// <summary>
    /// A Win32_EncryptableVolume read through WMI (IWmiEncryptableVolumeFactory).
    /// </summary>
    public class WmiEncryptableVolume
    {
    }
}
