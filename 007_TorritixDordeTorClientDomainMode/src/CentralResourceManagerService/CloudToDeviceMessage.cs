namespace Torritix.DordeTor.Client.DomainModel.CentralResourceManagerService
{
    /// <summary>
    /// Cloud to device message to communicate with device
    /// </summary>
    public sealed class CloudToDeviceMessage
    {
        /// <summary>
        /// Command
        /// </summary>
        public RemoteScanCommand Cmd { get; set; }

        /// <summary>
        /// Expiry Date Time
        /// </summary>
        public long ExpDateTime { get; set; }
    }
}
