namespace Torritix.TrustedDevice.Common.DataObjects
{
    /// <summary>
    /// A file-encryption product found on the device (IEncryptionStatusData, IFileEncryptionStatusData).
    /// </summary>
    public class FileEncryptionProduct
    {
    }
}
