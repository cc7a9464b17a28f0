namespace Torritix.Pla.LogFile.Capture.SDK.Entities
{
    /// <summary>
    /// Collection of Meatdata informaiton of a file sent for Upload 
    /// </summary>
    internal class UploadFileMetadata
    {
        /// <summary>
        /// All values are strings, including the size in KB.
        /// </summary>
        public string FileType { get; set; }

        public string FileSizeInKb { get; set; }

        public string FileLink { get; set; }
    }
}
