namespace Torritix.DordeTor.Client.PipeCommunication
{
    /// <summary>
    /// Sends requests to a named pipe server and keeps the last reply.
    /// </summary>
    public interface ICommunicationPipeClientHelper
    {
        /// <summary>
        /// Stores the most recent response
        /// </summary>
        string GetRecentResponse { get; }

        /// <summary>
        /// Send request to server
        /// </summary>
        /// <param name="requestCommand">Request message</param>
        /// <param name="serverName">Server name tpo which request be sent</param>
        /// <param name="isWaitOneRequired">true if need wait till receives reply from server, false if response will be sent as success, by default true</param>
        string SendRequest(string requestCommand, string serverName = CommunicationConstant.CommunicationPipeServer, bool isWaitOneRequired = true);

        /// <summary>
        /// close pipe after completing the current request
        /// </summary>
        void ClosePipe();
    }
}
