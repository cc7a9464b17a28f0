using System;

namespace Torritix.DordeTor.Client.PipeCommunication
{
    /// <summary>
    /// Client end of a pipe that connects on demand and reports when the pipe closes.
    /// </summary>
    public interface ICommunicationPipeClient : ICommunicationPipe
    {
        /// <summary>
        /// Event when pipe disconnected
        /// </summary>
        event EventHandler<EventArgs> OnPipeClosed;

        /// <summary>
        /// To disconnect from pipe
        /// </summary>
        void Disconnect();

        /// <summary>
        /// Connect to the pipe
        /// </summary>
        void Connect();
    }
}
