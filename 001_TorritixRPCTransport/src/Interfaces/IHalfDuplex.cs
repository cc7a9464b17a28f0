/*
 * Transport that exposes separate streams for sending and receiving data.
 */
using System.IO;

namespace Torritix.RPC.Transport.Interfaces
{
    public interface IHalfDuplex : ITransportStream
    {
        Stream SendingStream { get; }

        Stream ReceivingStream { get; }
    }
}
