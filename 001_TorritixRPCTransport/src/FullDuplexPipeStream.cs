using System.IO;
using Torritix.RPC.Transport.Interfaces;

namespace Torritix.RPC.Transport
{
    /// <summary>
    /// One pipe stream that both sends and receives.
    /// </summary>
    public class FullDuplexPipeStream : IFullDuplex
    {
        public Stream FullDuplexStream { get; set; }

        public bool IsDuplex { get; set; }
    }
}
