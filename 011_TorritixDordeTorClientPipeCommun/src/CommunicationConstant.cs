/*
 * Pipe names and a buffer size shared by the named-pipe communication code.
 */
namespace Torritix.DordeTor.Client.PipeCommunication
{
    public static class CommunicationConstant
    {
        /// <summary>
        /// Default serverName used by SendRequest when no server is given.
        /// </summary>
        public const string CommunicationPipeServer = "SACCommunicationPipe";
        public const int NAMEPIPE_BUFFER_SIZE = 4096;
        public const string CRMCommunicationPipeServer = "CRMCommunicationPipe";

    }
}
