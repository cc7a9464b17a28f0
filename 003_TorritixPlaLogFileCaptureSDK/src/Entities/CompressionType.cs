namespace Torritix.Pla.LogFile.Capture.SDK.Entities
{
    /// <summary>
    /// Compression type description
    /// </summary>
    public enum CompressionType
    {
        /// <summary>
        /// no compression, file content is sent as is
        /// </summary>
        None = 1,
        /// <summary>
        /// GZIP compression
        /// </summary>
        GZIP = 2
    }
}
