/*
 * Base for transport stream shapes, reporting through IsDuplex whether the stream is duplex.
 */
namespace Torritix.RPC.Transport.Interfaces
{
    public interface ITransportStream
    {
        bool IsDuplex { get; }
    }
}
