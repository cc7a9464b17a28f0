using System.Collections.ObjectModel;
using Torritix.TrustedDevice.SecureEventLog.DriverInterface;

namespace Torritix.TrustedDevice.SecureEventLog.Interfaces
{
    /// <summary>
    /// Contract for a log's metadata file, which is a controlled file. It carries the content
    /// version, record length, signing and hash algorithms, signing key length, retention period
    /// and the list of log files, and it hands out new log files.
    /// </summary>
    public interface IMetadataFile : IControlledFile
    {
        void SetProperties(System.Collections.Generic.Dictionary<string, object> properties);
        void Refresh(bool cleanRefreshFromDriver);
        uint ContentVersion { get; }
        uint RecordLength { get; }
        DtdselAlgorithm SigningAlgorithm { get; }
        DtdselHash HashAlgorithm { get; }
        int SigningKeyLengthInBytes { get; }
        uint RetentionPeriodInDays { get; }
        ObservableCollection<IMetadataLogFileInfo> Logs { get; }
        ILogFile GetNewLogFile();
        BcryptRsaKey BcryptRsaSigningKey { get; }
    }
}
