/*
 * Exception for a failed IOCTL call that keeps the call's integer error code. Each public
 * constructor stores the code for OpenError and also writes it into the message.
 */
using System;
using System.Runtime.Serialization;

namespace Torritix.TrustedDevice.SecureEventLog
{
    [Serializable]
    public class SecureEventLogIOCTLException : Exception
    {
        private readonly int _openError = 0;

        public int OpenError
        {
            get { return _openError; }
        }

        public SecureEventLogIOCTLException(int error)
            : base(string.Format("IOCTL Failed: {0}", error))
        {
            _openError = error;
        }

        /// <summary>
        /// With error 5 and message "busy", the message reads "IOCTL Failed: 5 busy". A null
        /// message formats as empty and leaves a trailing space.
        /// </summary>
        public SecureEventLogIOCTLException(int error, string message) : base(string.Format("IOCTL Failed: {0} {1}", error, message))
        {
            _openError = error;
        }

        public SecureEventLogIOCTLException(int error, string message, Exception innerException) :
            base(string.Format("IOCTL Failed: {0} {1}", error, message), innerException)
        {
            _openError = error;
        }

        protected SecureEventLogIOCTLException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
