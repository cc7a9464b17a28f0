using System;

namespace Torritix.RPC.Transport.Exceptions
{
    /// <summary>
    /// The process id at the other end of a named pipe could not be read from the pipe handle.
    /// </summary>
    [Serializable]
    public class InvalidProcessIdException : Exception
    {
        public InvalidProcessIdException(string message) : base(message)
        {
        }
    }
}
