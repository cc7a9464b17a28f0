using System.Collections.Generic;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// This property has all the command details received in the request
    /// </summary>
    public class BaseCommand
    {
        /// <summary>
        /// Gets or sets ID of the message
        /// </summary>
        public string MessageId { get; set; }

        /// <summary>
        /// Gets or sets command information
        /// </summary>
        public string Command { get; set; }

        /// <summary>
        /// Parsed arguments of the command, alongside the raw key and value pairs in Parameters.
        /// Either one may be left unset by whoever builds the command.
        /// </summary>
        public IArguments Arguments { get; set; }

        /// <summary>
        /// Gets or sets parameters in message detail
        /// </summary>
        public List<KeyValuePair<string, object>> Parameters { get; set; }
    }
}
