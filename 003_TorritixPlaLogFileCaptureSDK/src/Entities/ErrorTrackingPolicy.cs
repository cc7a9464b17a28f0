namespace Torritix.Pla.LogFile.Capture.SDK.Entities
{
    /// <summary>
    /// Endpoint and credentials for error tracking; the sampling rate is kept as text.
    /// </summary>
    public class ErrorTrackingPolicy
    {
        /// <summary>
        /// URI to be used for the error data tracking.
        /// </summary>
        public string EndPointURL { get; set; }
        
        /// <summary>
        /// Path to be used for the error data tracking.
        /// </summary>
        public string EndPointPath { get; set; }

        /// <summary>
        /// API key to be used for the error data tracking.
        /// </summary>
        public string ApiKey { get; set; }
        
        /// <summary>
        /// Secret to be used for the error data tracking.
        /// </summary>
        public string Secret { get; set; }

        /// <summary>
        /// Sampling rate to be used for the error data tracking.
        /// </summary>
        public string SamplingRate { get; set; }
        
        /// <summary>
        /// A boolean value which says whether the error data tracking is enabled
        /// </summary>
        public bool TrackingStatus { get; set; }
    }
}
