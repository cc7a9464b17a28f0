/*
 * Carries a debug log request: the log file paths, a folder name, the log type and two failure
 * flags.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public class DebugLogsRequest
    {
        public List<string> LogFilePath { get; set; }
        public EDebugLogType DebugLogType { get; set; }
        public string FolderName { get; set; }
        public bool IsRegistrationFailure { get; set; }
        public bool IsSiteConfigCallFailed { get; set; }
    }
}
