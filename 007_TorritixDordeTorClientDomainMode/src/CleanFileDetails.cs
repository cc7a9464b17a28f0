using System;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// This class contains the properties related to CleanFileDetails
    /// </summary>
    [Serializable]
    public class CleanFileDetails
    {
        /// <summary>
        /// Gets or sets the record id.
        /// </summary>
        public virtual long RecordId { get; protected set; }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        public virtual string ID { get; set; }

        /// <summary>
        /// Gets or sets the size.
        /// </summary>
        public virtual long Size { get; set; }

        /// <summary>
        /// Gets or sets the count.
        /// </summary>
        public virtual int Count { get; set; }

        /// <summary>
        /// Gets or sets the available count
        /// </summary>
        public virtual int AvailableCount { get; set; }

        /// <summary>
        /// Gets or sets the success count
        /// </summary>
        public virtual int SuccessCount { get; set; }

        /// <summary>
        /// Gets or sets Reclaimed storage in MB
        /// </summary>
        public virtual long ReclaimedInMB { get; set; }

        /// <summary>
        /// Gets or sets the potential recovery in MB
        /// </summary>
        public virtual long PotentialRecoveryInMB { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        public virtual string Description { get; set; }

        /// <summary>
        /// Gets or sets the Clean file
        /// </summary>
        public virtual CleanFile CleanFile { get; set; }

        /// <summary>
        /// Gets or sets the modified time in epoch
        /// </summary>
        public virtual long ModifiedTime { get; set; }
    }
}
