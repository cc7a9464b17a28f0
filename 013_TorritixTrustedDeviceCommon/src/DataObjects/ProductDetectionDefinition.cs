namespace Torritix.TrustedDevice.Common.DataObjects
{
    /// <summary>
    /// How an encryption product is detected (IEncryptionStatusData).
    /// </summary>
    public class ProductDetectionDefinition
    {
    }
}
