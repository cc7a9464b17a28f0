using System;
using System.Threading.Tasks;

namespace Torritix.DordeTor.Client.PipeCommunication
{
    /// <summary>
    /// Common members for both ends of a communication pipe.
    /// </summary>
    public interface ICommunicationPipe
    {
        /// <summary>
        /// Event triggered to receive Messages
        /// </summary>
        event EventHandler<MessageEventArgs> OnMessageReceived;

        /// <summary>
        /// Flag to check if name pipe connected with clients
        /// </summary>
        bool IsConnected { get; }

        /// <summary>
        /// Name of the pipe used for communication
        /// </summary>
        string PipeName { get; }

        /// <summary>
        /// To send message for the client
        /// </summary>
        /// <param name="message">Message string to be sent</param>
        /// <returns>Task</returns>
        Task SendMessageAsync(string message);
    }
}
