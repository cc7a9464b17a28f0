using System;
using System.Runtime.Serialization;

namespace Torritix.TrustedDevice.SecureEventLog
{
    /// <summary>
    /// A secure log could not be created, opened or read; the cause, if any, is the inner exception.
    /// </summary>
    [Serializable]
    public class SecureEventLogException : Exception
    {
        public SecureEventLogException() : base("SecureEventLog error") { }

        public SecureEventLogException(string message) : base(message) { }

        public SecureEventLogException(string message, Exception innerException) : base(message, innerException) { }

        protected SecureEventLogException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
