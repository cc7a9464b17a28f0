using System;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// One stored checksum entry: its type, its value and when it was last changed.
    /// </summary>
    public class CheckSumDetails
    {
        /// <summary>
        /// Gets or Sets type of check sum
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Gets or Sets check sum value
        /// </summary>
        public string CheckSumValue { get; set; }

        /// <summary>
        /// Gets or Sets modified time
        /// </summary>
        public DateTime ModifiedTime { get; set; }
    }
}
