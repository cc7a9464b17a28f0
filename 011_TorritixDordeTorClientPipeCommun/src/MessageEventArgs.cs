using System;

namespace Torritix.DordeTor.Client.PipeCommunication
{
    /// <summary>
    /// Event argument while receiving Messages
    /// </summary>
    public class MessageEventArgs : EventArgs, IMessageEventArgs
    {
        /// <summary>
        /// Message string from the client
        /// </summary>
        public string Message { get; set; }
        
        /// <summary>
        /// Parameterized constructor to assign message content
        /// </summary>
        /// <param name="message">Message string from the client</param>
        public MessageEventArgs(string message)
        {
            // The message is stored as given; a null string is not rejected.
            Message = message;
        }
    }
}
