using System.Threading.Tasks;

namespace Torritix.DordeTor.Client.PipeCommunication
{
    /// <summary>
    /// Server end of a pipe that listens for clients and can send raw bytes as well as strings.
    /// </summary>
    public interface ICommunicationPipeServer : ICommunicationPipe
    {
        /// <summary>
        /// Start the name pipe listener server
        /// </summary>
        void Start();

        /// <summary>
        /// Stop the name pipe Service
        /// </summary>
        void Stop();

        /// <summary>
        /// To send message for the client
        /// </summary>
        /// <param name="message">Message byte to be sent</param>
        /// <returns>Task</returns>
        Task SendByteMessageAsync(byte[] message);
    }
}
