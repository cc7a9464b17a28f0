/*
 * Per-log-file entry that pairs a file name with its current and initial hashes.
 */
namespace Torritix.TrustedDevice.SecureEventLog.Interfaces
{
    public interface IMetadataLogFileInfo
    {
        string FileInfoFilename { get; }
        byte[] CurrentHash { get; }
        byte[] InitialHash { get; }
    }
}
