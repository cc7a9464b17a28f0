namespace Torritix.Pla.LogFile.Capture.SDK.Entities
{
    /// <summary>
    /// Split And Metadata properties of a blob storage upload
    /// NOTE: Split will be enabled on Split Merge size threshold
    /// </summary>
    public class SplitMergeOptions
    {
        /// <summary>
        /// Size of each chunk in bytes
        /// </summary>
        public long ChunkSizeInBytes { get; set; }

        /// <summary>
        /// Max NetworkTimeout in seconds for opening a service channel
        /// </summary>
        public int TimeOutInSeconds { get; set; }

        /// <summary>
        /// Max RetryCount on retrable errors
        /// </summary>
        public int RetryCount { get; set; }        
    }
}
