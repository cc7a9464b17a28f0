namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Tune performance summary of software scan
    /// </summary>
    [System.Serializable]
    public class TunePerformance
    {
        ///<summary>
        /// Id that identifies the tune performance record.
        ///</summary>
        public virtual long Id { get; set; }
        ///<summary>
        /// Elapsed time for the sofware scan to perform.
        ///</summary>
        public virtual int ElapsedTime { get; set; }
        ///<summary>
        /// Gets the software scan optimization status.
        ///</summary>       
        public virtual string Status { get; set; }
        ///<summary>
        /// Gets the DIY result prsent in system.
        ///</summary>       
        public virtual string DIY { get; set; }
        ///<summary>
        /// Gets the type of Software scan.
        ///</summary>      
        public virtual string ScanType { get; set; }

        ///<summary>
        /// Gets the source of Software scan.
        ///</summary>      
        public virtual string ScanSource { get; set; }

        ///<summary>
        /// Gets the Launch context.
        ///</summary>      
        public virtual string LaunchContext { get; set; }
        ///<summary>
        /// Gets the number of optimization required to be done by the SRE.
        ///</summary>
        public virtual long OptimizationsAvailable { get; set; }
        ///<summary>
        /// Gets the number of optimization done by the SRE.
        ///</summary>
        public virtual long OptimizationsDone { get; set; }
        ///<summary>
        /// Gets the manual start time epoch for Software scan optimization.
        ///</summary>
        public virtual long StartTime { get; set; }
        ///<summary>
        /// Gets the manual end time epoch for Software scan optimization.
        ///</summary>
        public virtual long EndTime { get; set; }
        ///<summary>
        /// Gets the manual modified  time epoch for Software scan optimization.
        ///</summary>
        public virtual long ModifiedTime { get; set; }
        /// <summary>
        /// Groups summary rows; 0 is the default when it is not assigned.
        /// </summary>
        public virtual long BatchId { get; set; }
    }

    /// <summary>
    /// Contains details  about the sofware scan  which is needed to be persisted in the database.
    /// </summary>  
    [System.Serializable]
    public class TunePerformanceDetails
    {
        ///<summary>
        /// Record id that identifies the table TUNEPERFORMANCEDETAIL.
        ///</summary>
        public virtual long RecordId { get; protected set; }

        ///<summary>
        /// ID.
        ///</summary>
        public virtual string ID { get; set; }

        ///<summary>
        /// Description.
        ///</summary>
        public virtual string Description { get; set; }

        ///<summary>
        /// Count.
        ///</summary>       
        public virtual long Count { get; set; }
        ///<summary>
        /// Gets the number of optimizations available.
        ///</summary> 
        public virtual long OptimizationsAvailable { get; set; }
        ///<summary>
        /// Gets the number of optimizations done.
        ///</summary> 
        public virtual long OptimizationsDone { get; set; }
        ///<summary>
        /// Gets the parent tune performance summary.
        ///</summary>
        public virtual TunePerformance TunePerformance { get; set; }
        ///<summary>
        /// Gets the modified time epoch.
        ///</summary>
        public virtual long ModifiedTime { get; set; }
    }
}
