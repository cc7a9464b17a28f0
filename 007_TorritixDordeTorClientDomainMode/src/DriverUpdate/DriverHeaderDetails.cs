namespace Torritix.DordeTor.Client.DomainModel.DriverUpdate
{
    /// <summary>
    /// Header texts and button states for the driver panel.
    /// </summary>
    public class DriverHeaderDetails
    {
        /// <summary>
        /// Header name included in the primary button label.
        /// </summary>
        public string DriverPrimaryButtonLabel { get; set; }

        /// <summary>
        /// Parameter included in the secondary button label.
        /// </summary>
        public string DriverSecondaryButtonLabel { get; set; }

        /// <summary>
        /// Flag to include the secondary button within the panel.
        /// </summary>
        public bool DriverInstall { get; set; } = true;

        /// <summary>
        /// Flag if the primary button is enabled.
        /// </summary>
        public bool DriverPrimaryButtonState { get; set; }

        /// <summary>
        /// Flag to set the secondary button is enabled.
        /// </summary>
        public bool DriverSecondaryButtonState { get; set; }

        /// <summary>
        /// This property contains the scan device details.
        /// </summary>
        public string DriverHeader1 { get; set; }

        /// <summary>
        /// This property contains the latest scan message.
        /// </summary>
        public string DriverSubHeader1 { get; set; }

        /// <summary>
        /// This property contains the latest scan message.
        /// </summary>
        public string DriverHeader2 { get; set; }

        /// <summary>
        /// This property contains the updated driver count message.
        /// </summary>
        public string DriverHeader3 { get; set; }

        /// <summary>
        /// This property contains the next driver update message.
        /// </summary>
        public string DriverHeader4 { get; set; }
    }
}
