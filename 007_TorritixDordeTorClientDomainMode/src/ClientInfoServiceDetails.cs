using System;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// This class contains log response status details
    /// </summary>
    [Serializable]
    public class ClientInfoServiceDetails
    {
        /// <summary>
        /// Gets or sets response status code
        /// </summary>
        public string ResponseStatusCode { get; set; }
        /// <summary>
        /// Gets or sets response message
        /// </summary>
        public string ResponseMessage { get; set; }
    }
}
