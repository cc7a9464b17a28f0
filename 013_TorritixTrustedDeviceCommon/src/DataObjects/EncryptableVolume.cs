namespace Torritix.TrustedDevice.Common.DataObjects
{
    /// <summary>
    /// A volume and its encryption state (IEncryptionStatusData).
    /// </summary>
    public class EncryptableVolume
    {
    }
}
