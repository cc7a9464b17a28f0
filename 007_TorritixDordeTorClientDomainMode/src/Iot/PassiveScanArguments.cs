namespace Torritix.DordeTor.Client.DomainModel.Iot
{
    /// <summary>
    /// Arguments used to start a passive scan from a remote command.
    /// </summary>
    public class PassiveTdScanInitiateArguments : IArguments
    {
        public RemoteCommandInfo RemoteCommand { get; set; }

        /// <summary>
        /// This property will be used to store PageName for REAL.
        /// </summary>
        public string PageName { get; set; }
    }

    /// <summary>
    /// Arguments used while a passive scan is already running, identified by command name and
    /// request id.
    /// </summary>
    public class PassiveTdScanInExecuteArguments : IArguments
    {
        /// <summary>
        /// Gets or sets command name .
        /// </summary>
        public string ScanCommandName { get; set; }

        /// <summary>
        /// Gets or sets request id.
        /// </summary>
        public string ScanRequestId { get; set; }

        public RemoteCommandInfo RemoteCommand { get; set; }

    }

    /// <summary>
    /// Passive scan run later currently snooze and run later are handled same 
    /// </summary>
    public class PassiveScanRunLaterArguments : IArguments
    {
      
        /// <summary>
        /// Typed as a notification name enum here, while the in-execute arguments keep the command
        /// name as a plain string.
        /// </summary>
        public ENotificationName ScanCommandName { get; set; }

        /// <summary>
        /// Gets or sets request id.
        /// </summary>
        public string ScanRequestId { get; set; }
        /// <summary>
        /// The originating remote command, kept so a later run can report back against it.
        /// </summary>
        public RemoteCommandInfo RemoteCommand { get; set; }

    }

}
