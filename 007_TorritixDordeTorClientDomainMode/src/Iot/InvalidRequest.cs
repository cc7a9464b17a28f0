namespace Torritix.DordeTor.Client.DomainModel.Iot
{
    /// <summary>
    /// Default SAN Update Invalid Request Message
    /// </summary>
    public sealed class InvalidRequest
    {
        /// <summary>
        ///  Running Command
        /// </summary>
        public CommandResult RunningCmd { get; set; }

        /// <summary>
        /// Triggered Command
        /// </summary>
        public CommandResult TriggeredCmd { get; set; }
    }
}
