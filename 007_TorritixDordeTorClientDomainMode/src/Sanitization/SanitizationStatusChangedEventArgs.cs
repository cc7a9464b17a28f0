namespace Torritix.DordeTor.Client.DomainModel.Sanitization
{
    /// <summary>
    /// Event argument class for SanitizationStatusChangedEvent
    /// </summary>
    public class SanitizationStatusChangedEventArgs : System.EventArgs
    {
        /// <summary>
        /// Gets the progress indicator of sanitization activity
        /// </summary>
        public double Progress { get; set; }

        /// <summary>
        /// Gets the Sanitization Operation for which the event has been raised
        /// </summary>
        public ESanitizationOperation Operation { get; set; }

        /// <summary>
        /// Gets the Sanitization status code
        /// </summary>
        public ESanitizationStatusCode StatusCode { get; set; }

        /// <summary>
        /// Gets the error message
        /// </summary>
        public string StatusMessage { get; set; }

        /// <summary>
        /// Returns a string that represents the current SanitizationStatusChangedEventArgs.
        /// </summary>
        public override string ToString()
        {
            // Progress is left out of the text, so two events differing only in progress print the
            // same.
            return $"Operation : {Operation} | Status Code : {StatusCode} | Message : {StatusMessage}";
        }
    }
}
