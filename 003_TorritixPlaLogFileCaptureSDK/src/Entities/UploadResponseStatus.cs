/*
 * Holds an upload outcome as a string code and message; the enum constructors store the member's
 * numeric value as text, so a member whose value is 5 becomes "5".
 */
namespace Torritix.Pla.LogFile.Capture.SDK.Entities
{
    public class UploadResponseStatus
    {
        public UploadResponseStatus() { }

        public UploadResponseStatus(string code, string message)
        {
            UploadStatusCode = code;
            UploadStatusMessage = message;
        }

        public UploadResponseStatus(ServicePolicyStatusCodes code, string message):
            this(((int)code).ToString(), message)
        {}

        public UploadResponseStatus(IngestionStatusCodes code, string message):
            this(((int)code).ToString(), message)
        {}

        public string UploadStatusCode { get; set; }
        public string UploadStatusMessage { get; set; }
    }
}
