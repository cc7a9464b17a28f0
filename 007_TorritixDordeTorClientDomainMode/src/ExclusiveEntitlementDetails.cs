namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Represents the server subscription information
    /// </summary>
    [Serializable]
    public class ExclusiveEntitlementDetails
    {
        /// <summary>
        /// serviceDescription starts lower-case, so its default JSON key differs in case from the
        /// others. Default System.Text.Json matching is case-sensitive, so "ServiceDescription"
        /// will not bind. Unset dates hold DateTime.MinValue, and DssSubscription inherits all of
        /// this.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the subscription start date
        /// </summary>
        public DateTime StartDate { get; set; }

        /// <summary>
        /// Gets or sets the subscription end date
        /// </summary>
        public DateTime EndDate { get; set; }

        /// <summary>
        /// Gets or sets the subscription service level code
        /// </summary>
        public string ServiceLevelCode { get; set; }

        /// <summary>
        /// Gets or sets the subscription display name
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets the subscription status
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// Gets or sets service description
        /// </summary>
        public string serviceDescription { get; set; }
    }
}
