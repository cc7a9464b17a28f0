/*
 * Client transport controller identified by the named pipe it targets.
 */
namespace Torritix.RPC.Transport.Interfaces
{
    public interface IPipeClient : IClientTransportStreamController
    {
        string PipeName { get; }
    }
}
