/*
 * Transport that exposes one stream used for both sending and receiving.
 */
using System.IO;

namespace Torritix.RPC.Transport.Interfaces
{
    public interface IFullDuplex : ITransportStream
    {
        Stream FullDuplexStream { get; }
    }
}
