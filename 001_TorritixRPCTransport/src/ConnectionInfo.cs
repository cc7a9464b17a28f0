using Torritix.RPC.Transport.Interfaces;

namespace Torritix.RPC.Transport
{
    /// <summary>
    /// A verified pipe connection: the stream to talk over and what is known of the process at the
    /// other end.
    /// </summary>
    public class ConnectionInfo
    {
        public ConnectionInfo(ITransportStream transportStream, ITransportContext transportContext)
        {
            TransportStream = transportStream;
            TransportContext = transportContext;
        }

        public ITransportStream TransportStream { get; }

        public ITransportContext TransportContext { get; }
    }
}
