/*
 * Checks a freshly connected pipe and returns its ConnectionInfo. The two overloads handle the
 * server end and the client end of the stream.
 */
using System.IO.Pipes;
using System.Threading;

namespace Torritix.RPC.Transport.Interfaces
{
    internal interface IPipeVerifier
    {
        ConnectionInfo ValidateAndSecureStream(NamedPipeServerStream originalServerStream, CancellationToken cancellationToken);

        ConnectionInfo ValidateAndSecureStream(NamedPipeClientStream originalClientStream, CancellationToken cancellationToken);
    }
}
