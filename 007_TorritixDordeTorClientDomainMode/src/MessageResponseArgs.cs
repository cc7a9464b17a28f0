namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Container for response arguments
    /// </summary>
    public class MessageResponseArgs : IArguments
    {
        /// <summary>
        /// Retrieves the Message Response
        /// </summary>
        public MessageResponse MessageResponse { get; set; }
    }
}
