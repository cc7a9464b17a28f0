using System.IO.Pipes;

namespace Torritix.DordeTor.Client.PipeCommunication
{
    /// <summary>
    /// Supplies the access control applied to a pipe when it is created.
    /// </summary>
    public interface ICommunicationPipeSecurity
    {
        /// <summary>
        /// Get Access control setting for the pipe
        /// </summary>
        /// <returns> Pipe security access control </returns>
        PipeSecurity GetPipeAccessRule();
    }
}
