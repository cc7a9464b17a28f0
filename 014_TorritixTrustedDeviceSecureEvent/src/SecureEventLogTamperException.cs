/*
 * Reports a secure event log error, prefixing "SecureEventLog error" to each message built here
 * and carrying no extra data.
 */
using System;
using System.Runtime.Serialization;

namespace Torritix.TrustedDevice.SecureEventLog
{
    [Serializable]
    public class SecureEventLogTamperException : Exception
    {
        public SecureEventLogTamperException() : base("SecureEventLog error") { }

        /// <summary>
        /// The prefix is joined with one space, so "bad hash" becomes "SecureEventLog error bad
        /// hash".
        /// </summary>
        public SecureEventLogTamperException(string message) : base("SecureEventLog error " + message) { }

        public SecureEventLogTamperException(string message, Exception innerException) :
            base("SecureEventLog error " + message, innerException)
        { }

        protected SecureEventLogTamperException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
