namespace Torritix.Pla.LogFile.Capture.SDK.Entities
{
    /// <summary>
    /// Result of one direct upload; on failure ExceptionMessage explains why and UploadStatus is
    /// false.
    /// </summary>
    public class DirectUploadResult
    {
        /// <summary>
        /// This File key of the blob to download the upload file
        /// </summary>
        public string FileKey { get; set; }

        /// <summary>
        /// Uplaod time for file in ms is measured by SDK 
        /// </summary>
        public double DirectUploadTime { get; set; }

        /// <summary>
        /// Is File Upload successfully to the blob to download
        /// </summary>
        public bool UploadStatus { get; set; }

        /// <summary>
        /// ExceptionMessage has the exception information
        /// </summary>
        public string ExceptionMessage { get; set; }
    }
}
