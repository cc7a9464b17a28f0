namespace Torritix.TrustedDevice.Common.Exceptions
{
    /// <summary>
    /// Exceptions for when the device BIOS ID cannot be recognized.
    /// </summary>
    public class UnrecognizedBiosIdException : System.Exception
    {
        /// <summary>
        /// Only a message constructor is offered, so a message must always be supplied.
        /// </summary>
        public UnrecognizedBiosIdException(string message)
            : base(message)
        {
        }
    }
}
