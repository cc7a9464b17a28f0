namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Contains Tech Direct User details
    /// </summary>
    public class TechDirectUserResponse
    {
        /// <summary>
        /// Indicates if user is Tech Direct User
        /// </summary>
        public bool IsTechDirectUser { get; set; }

        /// <summary>
        /// Indicates the status of Tech Direct API
        /// </summary>
        public string ResponseStatus { get; set; }

        /// <summary>
        /// Indicates the specific field in Tech Direct API response which needs to be checked in case of Tech Direct User
        /// </summary>
        public string ResponseField { get; set; }
    }
}
