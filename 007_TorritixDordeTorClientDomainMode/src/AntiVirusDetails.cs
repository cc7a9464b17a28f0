using System;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Represent the Anti Virus Scan Result Details Info
    /// </summary>
    [Serializable]
    public class AntiVirusDetails
    {
        /// <summary>
        /// Gets or sets record primary key
        /// </summary>
        public long RecordId { get; set; }

        /// <summary>
        /// Gets or sets ID(will be Attack name/File Name)
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// Gets or sets description(Indicates the virus/spyware name)
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets file path
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Gets or sets group (will be file/registry/memory)
        /// </summary>
        public string Group { get; set; }

        /// <summary>
        /// Gets or sets Ignore acction value
        /// </summary>
        public bool IsIgnore { get; set; }

        /// <summary>
        /// Gets or sets fixed action vlaue 
        /// </summary>
        public bool IsFix { get; set; }

        /// <summary>
        /// Gets or sets modified time in epoch
        /// </summary>
        public long ModifiedTime { get; set; }

        /// <summary>
        /// Gets or sets related anti virus preference
        /// </summary>
        public AntiVirus AntiVirus { get; set; }
    }
}
