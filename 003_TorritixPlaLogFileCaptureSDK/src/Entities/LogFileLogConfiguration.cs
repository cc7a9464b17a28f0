using Torritix.Pla.LogFile.Capture.SDK.Helpers;

namespace Torritix.Pla.LogFile.Capture.SDK.Entities
{
    /// <summary>
    /// Code-side defaults for the SDK's own log; matching app settings override each value.
    /// </summary>
    public class LogFileLogConfiguration
    {
        internal const long DEFAULT_FILE_SIZE_LIMIT = 5242880; // 5mb
        internal const int DEFAULT_RETAIN_FILE_COUNT_LIMIT = 5;

        /// <summary>
        /// Gets or Sets LogLevel for SDK
        /// </summary>
        public SDKLogLevel LogLevel { get; set; } = SDKLogLevel.None; // By default no logging

        /// <summary>
        /// Gets or Sets size of FileLog file. By default it is 5mb 
        /// </summary>
        public long FileSizeLimitInBytes { get; set; } = DEFAULT_FILE_SIZE_LIMIT; // 5mb

        /// <summary>
        /// Gets or Sets Retained File count of SDK log files. By default it is 5 (Max file 5 session logs will be generated)
        /// </summary>
        public int RetainedFileCountLimit { get; set; } = DEFAULT_RETAIN_FILE_COUNT_LIMIT; // By default 5
    }
}
