using System.Collections.Generic;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Represent a class that holds three main elememts ofrequest, Message Header
    /// Message Details and Meta data
    /// </summary>
    public sealed class BaseModel
    {
        /// <summary>
        /// Gets or sets message meta data
        /// </summary>
        public MetaData MetaData { get; set; }

        /// <summary>
        /// Gets or sets message header
        /// </summary>
        public MessageHeader MessageHeader { get; set; }

        /// <summary>
        /// Gets or sets message details
        /// </summary>
        public List<MessageDetails> MessageDetails { get; set; }
    }
}
