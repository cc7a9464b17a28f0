namespace Torritix.Pla.LogFile.Capture.SDK.Helpers
{
    /// <summary>
    /// SDK Log level definition
    /// Used to define log level
    /// by default, no logging is enabled
    /// </summary>
    public enum SDKLogLevel
    {
        /// <summary>
        /// Per the summary of this enum, None is the default and turns logging off.
        /// </summary>
        None = 0,
        /// <summary>
        /// Note that the numbers are not ordered by how much is logged: All is 1, but Info is 2 and
        /// Error is 3.
        /// </summary>
        All = 1,
        Info = 2,
        Error = 3        
    }
}
