/*
 * Contract for executing a request message through a given pipe server.
 */
namespace Torritix.DordeTor.Client.PipeCommunication
{
    public interface IApiMessageCommunicator
    {
        bool ExecuteRequest(ICommunicationPipeServer pipeServer, string requestMessage);
    }
}
