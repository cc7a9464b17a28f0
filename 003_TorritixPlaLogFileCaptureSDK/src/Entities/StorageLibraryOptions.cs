namespace Torritix.Pla.LogFile.Capture.SDK.Entities
{
    /// <summary>
    /// Bulk Upload properties of a blob storage upload
    /// eg :-NO of chunks in a file, Thread count, chunk size and request timeout
    /// </summary>
    public class StorageLibraryOptions
    {
        /// <summary>
        /// Rule to decided if config should be enabled for upload operation
        /// </summary>
        public long BlobThresholdInBytes { get; set; }

        /// <summary>
        /// Size of each chunk in bytes to upload
        /// </summary>
        public long ChunkSizeInBytes { get; set; }

        /// <summary>
        /// Count of parallel threads for upload of each chunk 
        /// </summary>
        public int ParallelThreadCount { get; set; }

        /// <summary>
        /// TimeOutInSeconds for complete upload operation
        /// </summary>
        public int TimeOutInSeconds { get; set; }

        /// <summary>
        /// RetryCount for failed retryable upload attempts
        /// </summary>
        public int RetryCount { get; set; }       
    }
}
