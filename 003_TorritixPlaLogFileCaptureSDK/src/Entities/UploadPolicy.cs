namespace Torritix.Pla.LogFile.Capture.SDK.Entities
{
    /// <summary>
    /// Where and how files are uploaded; the options objects may be null.
    /// </summary>
    public class UploadPolicy
    {
        public string ContainerName { get; set; }  //tenant_id
        public string BlobPath { get; set; }//service_tag

        /// <summary>
        /// Storage Configuration policy for Bulk Upload
        /// </summary>
        public StorageLibraryOptions StorageLibraryOptions { get; set; }

        /// <summary>
        /// Storage Configuration policy for Metadata Split and Metadata Merge
        /// Refers to common Metadatapathern, header file for broken  chunk of files
        /// </summary>
        public SplitMergeOptions SplitMergeOptions { get; set; }

        /// <summary>
        /// Flag to set one or more of the 5 file types
        /// </summary>
        public int EnabledUploadType { get; set; }
    }
}
