namespace Torritix.Pla.LogFile.Capture.SDK.Entities
{
    /// <summary>
    /// Describes one upload type with its size limit and priority.
    /// </summary>
    public class LogFileUploadType
    {
        /// <summary>
        /// Unique value that identifies the upload type associated with a specific log file.
        /// </summary>
        public int UploadTypeID { get; set; }

        /// <summary>
        /// This type holds the information of the upload-type.
        /// NOTE: User should upload a file of the type corresponding to UploadType1 and not of any other type
        /// </summary>
        public string UploadType1 { get; set; }

        /// <summary>
        /// To maintain the set of file which has the same size limit, which is given by max_file_upload_size_in_bytes
        /// </summary>
        public long MaxFileUploadSizeInBytes { get; set; }

        /// <summary>
        /// To set the priority of the particular file upload.
        /// NOTE: priority – 1, 2, 3.
        /// </summary>
        public int Priority { get; set; }
    }
}
