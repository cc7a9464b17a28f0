namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Stores the command line arguments.
    /// </summary>
    public class CommandLineArgs
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the application mode.
        /// </summary>
        public string Mode { get; set; }

        /// <summary>
        /// Gets or sets the action to be performed.
        /// </summary>
        public string Action { get; set; }

        /// <summary>
        /// Gets or sets the language preference.
        /// </summary>
        public string Language { get; set; }

        /// <summary>
        /// Gets or sets the referrer action that requested the application launch.
        /// </summary>
        public string referrer { get; set; }

        /// <summary>
        /// Gets or sets the client guid session id.
        /// </summary>
        public string SessionId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether show notification
        /// </summary>
        public bool Notification { get; set; } = true;

        /// <summary>
        /// Gets or Sets whether "Run Later and Close Button in Legacy SACL" whould be enabled for this Device Event
        /// </summary>
        public bool IsEnableRunLaterAndCloseButton { get; set; }
        #endregion Public Properties
    }
}
