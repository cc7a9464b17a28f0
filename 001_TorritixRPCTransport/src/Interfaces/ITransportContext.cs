/*
 * Per-connection context that identifies the client by a string identifier.
 */
namespace Torritix.RPC.Transport.Interfaces
{
    public interface ITransportContext
    {
        string ClientIdentifier { get; }
    }
}
