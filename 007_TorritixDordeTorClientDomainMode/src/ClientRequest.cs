using System.Collections.Generic;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// This class is the base class to serveral DS request models.
    /// </summary>
    public sealed class ClientRequest
    {
        /// <summary>
        /// Gets or sets type of request type. Could be log upload or command request
        /// </summary>
        public string RequestType { get; set; }

        /// <summary>
        /// Gets or sets arguments to work with for communication
        /// </summary>
        public List<Arguments> RequestArguments { get; set; }

        /// <summary>
        /// Gets or sets response
        /// </summary>
        public List<Arguments> Response { get; set; }
    }

    /// <summary>
    /// This class is the all purpose class to hold key value pairs to work with DS clients
    /// </summary>
    public sealed class Arguments
    {
        /// <summary>
        /// Gets or sets key
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// Gets or sets value
        /// </summary>
        public string Value { get; set; }
    }
}
