namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Warranty data keys used by the diagnostics
    /// </summary>
    public enum PcdrWarrantyKey
    {
        /// <summary>
        /// Force
        /// </summary>
        Force = 0,
        /// <summary>
        /// Fetch-date
        /// </summary>
        FetchDate = 1,
        /// <summary>
        /// ShipDate
        /// </summary>
        ShipDate = 2,
        /// <summary>
        /// LOB
        /// </summary>
        LOB = 3,
        /// <summary>
        /// MachineDescription
        /// </summary>
        MachineDescription = 4,
        /// <summary>
        /// Line of business friendly name
        /// </summary>
        LOBFriendlyName = 5,
        /// <summary>
        /// SLC data
        /// </summary>
        SLCData = 6
    }
}
