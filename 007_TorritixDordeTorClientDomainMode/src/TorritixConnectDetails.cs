/*
 * Carries a passcode, a type, several status flags and two timestamps; one status is a nullable
 * bool, so null stays distinct from false.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public class TorritixConnectDetails
    {
        public string Passcode { get; set; }
        public bool SATCStatus { get; set; }
        public bool OpenCaseStatus { get; set; }
        public bool? TorritixConnectStatus { get; set; }
        public bool FileUploadStatus { get; set; }
        public DateTime TorritixConnectTimeStamp { get; set; }
        public DateTime ToolKitTimeStamp { get; set; }
        public string Type { get; set; }
    }
}
