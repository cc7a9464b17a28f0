using Torritix.DordeTor.Client.DomainModel;
using System.IO.Pipes;

namespace Torritix.DordeTor.Client.PipeCommunication
{
    /// <summary>
    /// Checks the signature of the process on the other end of a pipe; the client check is run by
    /// servers and the server check by clients.
    /// </summary>
    public interface ICommunicationPipeSignatureVerifier
    {
        /// <summary>
        /// This method is used to verify Signed Certificate of the process which is connecting over named pipe.
        /// </summary>
        EReturnCode IsNamePipeClientIsSignedByTorritix(NamedPipeServerStream pipeServer);

        /// <summary>
        /// This method is used to verify Signed Certificate of the process which is connecting over named pipe.
        /// </summary>
        EReturnCode IsNamePipeServerIsSignedByTorritix(NamedPipeClientStream pipeStream);

        /// <summary>
        /// This method is used to exclude sign validation, only if it is msi or msiexec process
        /// </summary>
        bool CanExcludeMsiTorritixSignValidation(NamedPipeServerStream pipeServer);
    }
}
