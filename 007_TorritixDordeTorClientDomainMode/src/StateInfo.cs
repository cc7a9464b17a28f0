namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// StateInfo Class that contains the current state of the SRE process.
    /// </summary>
    [System.Serializable]
    public class StateInfo
    {
        ///<summary>
        /// Gets whether service (SRE library) is busy.
        ///</summary>
        public bool IsServiceBusy { get; set; }

        ///<summary>
        /// Gets the current lauch context.
        ///</summary>
        public ELaunchContext Context { get; set; }

        ///<summary>
        /// Gets whether any windows type of the application UI is currently up and running
        ///</summary>
        public bool IsUIBusy { get; set; }

        ///<summary>
        /// Gets the current owner of the scan.
        ///</summary>
        public EScanSource CurrentOwner { get; set; }

        ///<summary>
        /// Gets the defines what the library is doing - safe scan, power scan, optimization, etc
        ///</summary>
        public EOperationType OperationType { get; set; }
    }
}
