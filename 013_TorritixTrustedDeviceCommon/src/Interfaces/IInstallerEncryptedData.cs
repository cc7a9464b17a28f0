/*
 * Gets and sets named values by product and package code; throwException selects whether failures
 * throw.
 */
namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IInstallerEncryptedData
    {
        string ProductCode { get; }
        string PackageCode { get; }
        object GetValue(string name, System.Type type, bool throwException);
        bool SetValue(string productCode, string packageCode, string name, object data, bool throwException);
    }
}
