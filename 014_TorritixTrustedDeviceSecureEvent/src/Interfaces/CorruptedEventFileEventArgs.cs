using System;

namespace Torritix.TrustedDevice.SecureEventLog.Interfaces
{
    /// <summary>
    /// Class that holds the event args for corrupted event file events
    /// </summary>
    public class CorruptedEventFileEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the file name of the corrupted event file
        /// </summary>
        public string Filename { get; set; }

        /// <summary>
        /// Gets or sets the offset within the file where the corrupted event was detected
        /// </summary>
        public long Offset { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fileName">File name that was corrupted</param>
        /// <param name="offset">Offset where the corruption was detected</param>
        public CorruptedEventFileEventArgs(string fileName, long offset)
        {
            // The name and offset are kept exactly as given; neither is checked against the file.
            this.Filename = fileName;
            this.Offset = offset;
        }
    }
}
