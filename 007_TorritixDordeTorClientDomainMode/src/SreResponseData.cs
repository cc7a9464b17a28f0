using System.Collections.Generic;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Contains information about SRE response.
    /// </summary>
    public class SreResponseData : IResponseData
    {
        ///<summary>
        /// Gets the command type eg Scan, Optimize,Remediate.
        ///</summary>
        public string Command { get; set; }

        ///<summary>
        /// Gets the scan type eg Safe Scan, Power Scan.
        ///</summary>
        public string ScanName { get; set; }

        ///<summary>
        /// Gets the task type eg Optimize, Remediate, Clean.
        ///</summary>
        public string CurrentTask { get; set; }

        ///<summary>
        /// Gets whether system needs reboot or not.
        ///</summary>
        public bool RebootRequired { get; set; }

        ///<summary>
        /// Gets current scan stage.
        ///</summary>
        public string ScanStage { get; set; }

        ///<summary>
        /// Gets current stage of the scan eg Refresh, Post Clean etc.
        ///</summary>
        public string StageStatus { get; set; }

        ///<summary>
        /// Gets additional information about scan.
        ///</summary>
        public string Info { get; set; }

        ///<summary>
        /// Gets number of files scanned by the SRE
        ///</summary>
        public long ScannedFiles { get; set; }

        ///<summary>
        /// Gets number of files deleted by the SRE during cleaning operation
        ///</summary>
        public long DeletedFiles { get; set; }

        ///<summary>
        /// Gets space scanned by the SRE in bytes
        ///</summary>
        public long ScannedSpace { get; set; }

        ///<summary>
        /// Gets space recovered by the SRE while performing cleaning operation
        ///</summary>
        public long SpaceRecovered { get; set; }

        ///<summary>
        /// Gets list of DiyOptimization deleted by the library
        ///</summary>
        public List<DiyOptimization> DeletedFilesList { get; set; }

        ///<summary>
        /// Gets list of DiyOptimization space recovered by the library
        ///</summary>
        public List<DiyOptimization> SpaceRecoveredList { get; set; }

        ///<summary>
        /// Gets number of optimization required to be done by the SRE
        ///</summary>
        public long OptimizationsAvailable { get; set; }

        ///<summary>
        /// Gets number of optimization done by the SRE
        ///</summary>
        public long OptimizationsDone { get; set; }

        ///<summary>
        /// Gets list of DiyOptimization for the optimizations done by the library
        ///</summary>
        public List<DiyOptimization> OptimizationsDoneList { get; set; }

        ///<summary>
        /// Gets number of viruses detected by the SRE
        ///</summary>
        public int VirusDetected { get; set; }

        ///<summary>
        /// Gets number of viruses removed by the SRE
        ///</summary>
        public int VirusDeleted { get; set; }

        ///<summary>
        /// Gets number of spywares detected by the SRE
        ///</summary>
        public int SpywareDetected { get; set; }

        ///<summary>
        /// Gets number of spywares removed by the SRE
        ///</summary>
        public int SpywareDeleted { get; set; }

        ///<summary>
        /// Gets the redirect condition
        ///</summary>
        public bool IsRedirectRequired { get; set; }

        ///<summary>
        /// Gets the max value returned by SRE. This value will be used along with current value to update the progress bar
        ///</summary>
        public int MaxValue { get; set; }

        ///<summary>
        /// Gets the current value returned by SRE. This value will be used along with max value to update the progress bar
        ///</summary>
        public int CurrValue { get; set; }

        ///<summary>
        /// Indicates if the current scan is cancelled by the user
        ///</summary>
        public bool IsScanCancelled { get; set; }

        /// <summary>
        /// Holds the name of the PUP that's being deleted
        /// </summary>
        public string CurrentPUPName { get; set; }
    }

    /// <summary>
    /// Diagnostic component progress details.
    /// </summary>  
    [System.Serializable]
    public class DiyOptimization
    {
        ///<summary>
        /// id of the diyOptimization.
        ///</summary>
        public string Id { get; set; }

        ///<summary>
        /// Number of deleted file or recovered space.
        ///</summary>
        public long Count { get; set; }
    }
}
