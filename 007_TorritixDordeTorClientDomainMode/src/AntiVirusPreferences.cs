using System;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Represent the Anti Virus Preferences settings
    /// </summary>
    [Serializable]
    public class AntiVirusPreferences
    {
        /// <summary>
        /// Gets or sets primary key
        /// </summary>
        public long ID { get; set; }

        /// <summary>
        /// Gets or sets antivirus group (security_software/file_extensions/known_threats/safe_files)
        /// </summary>
        public string AvGroup { get; set; }

        /// <summary>
        /// Gets or sets IsSafe value
        /// </summary>
        public bool IsSafe { get; set; }

        /// <summary>
        /// Gets or sets modified time in epoch
        /// </summary>
        public long ModifiedTime { get; set; }

        /// <summary>
        /// Gets or sets related anti virus scan result
        /// </summary>
        public AntiVirus AntiVirus { get; set; }
    }
}
