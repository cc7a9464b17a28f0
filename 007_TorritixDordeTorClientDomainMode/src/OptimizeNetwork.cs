namespace Torritix.DordeTor.Client.DomainModel
{
    using System;

    /// <summary>
    /// Class contains field OptimizeNetwork table
    /// </summary>
    [Serializable]
    public class OptimizeNetwork
    {
        /// <summary>
        /// Gets or sets primary key
        /// </summary>
        public virtual long Id { get; set; }
        
        /// <summary>
        /// Gets or sets value indicates time elapsed since software updates fetched 
        /// </summary>
        public virtual int ElapsedTime { get; set; }

        /// <summary>
        /// Gets or sets value indicates status of software updates
        /// (Reistration completed/ InProgress)
        /// </summary>
        public virtual string Status { get; set; }

        /// <summary>
        /// Gets or sets value indicates scan type  by default it is 
        /// In-built script execution
        /// </summary>
        public virtual string ScanType { get; set; }

        /// <summary>
        /// Gets or sets value indicates Do it for you or Do it yourself
        /// </summary>
        public virtual string DIY { get; set; }

        /// <summary>
        /// Gets or sets value indicates namely UI/BO/DevicePulse
        /// </summary>
        public virtual string ScanSource { get; set; }

        /// <summary>
        /// Gets or sets value indicates SA launching as proactive detection/Quick scan/ full scan
        /// </summary>
        public virtual string LaunchContext { get; set; }
        
        /// <summary>
        /// Gets or sets value indicates number of events to be optimized
        /// </summary>
        public virtual long OptimizationsAvailable { get; set; }

        /// <summary>
        /// Gets or sets value indicates number of successfully optimized events
        /// </summary>
        public virtual long OptimizationsDone { get; set; }

        /// <summary>
        /// Gets or sets value indicates sscan process start time
        /// </summary>
        public virtual long StartTime { get; set; }
    
        /// <summary>
        /// Gets or sets value indicates sscan process end time
        /// </summary>
        public virtual long EndTime { get; set; }

        /// <summary>
        /// Gets or sets value indicates last record modified time
        /// </summary>
        public virtual long ModifiedTime { get; set; }

        /// <summary>
        /// Gets or sets value indicates last batchId publish to Tellme server 
        /// </summary>
        public virtual long BatchId { get; set; }
    }
}
