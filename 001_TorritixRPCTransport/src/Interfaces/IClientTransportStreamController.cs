/*
 * Client stream provider that also reports whether it is currently connected.
 */
using Microsoft;

namespace Torritix.RPC.Transport.Interfaces
{
    public interface IClientTransportStreamController : IClientStreamProvider
    {
        bool IsConnected { get; }
    }
}
