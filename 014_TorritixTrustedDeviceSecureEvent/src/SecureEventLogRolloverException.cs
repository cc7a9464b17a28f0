/*
 * Signals that a rollover is required, carrying the RolloverReason both in Reason and in the
 * message text.
 */
using System;
using System.Runtime.Serialization;
using Torritix.TrustedDevice.Sel.Interfaces;

namespace Torritix.TrustedDevice.SecureEventLog
{
    [Serializable]
    public class SecureEventLogRolloverException : Exception
    {
        private readonly RolloverReason _reason = RolloverReason.None;

        public RolloverReason Reason
        {
            get { return _reason; }
        }

        /// <summary>
        /// The message shows the enum name, so a reason of None reads "Rollover Required: None".
        /// </summary>
        public SecureEventLogRolloverException(RolloverReason reason)
            : base($"Rollover Required: {reason}")
        {
            _reason = reason;
        }

        protected SecureEventLogRolloverException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
