/*
 * Serializable record of a file upload's outcome: identifiers, status code and message, enum-typed
 * source, upload type, file type and upload status, error number, description and a modification
 * time. It has no behavior.
 */
using System;

namespace Torritix.DordeTor.Client.DomainModel
{
    [Serializable]
    public class FusDetails
    {
        public string FusId { get; set; }

        public string StatusCode { get; set; }

        public string Message { get; set; }

        public bool Status { get; set; }

        public string BatchId { get; set; }

        public string FileName { get; set; }

        public EScanSource SourceType { get; set; }

        public EUploadType UploadType { get; set; }

        public EUploadFileType FileType { get; set; }

        public EUploadStatus UploadStatus { get; set; }

        public string ErrorNumber { get; set; }

        public string Description { get; set; }

        public DateTime ModifiedDate { get; set; }
    }
}
