/*
 * Server stream provider that can be started and stopped, and reports whether it is running.
 */
using Microsoft;

namespace Torritix.RPC.Transport.Interfaces
{
    public interface IServerTransportStreamController : IServerStreamProvider
    {
        void Start();
        void Stop();
        bool IsStarted { get; }
    }
}
