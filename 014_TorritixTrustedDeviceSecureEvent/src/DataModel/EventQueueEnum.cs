/*
 * Exposes a secure log's events as an enumerable. Each GetEnumerator call builds a new
 * EventQueueEnumerator over the same log helper and log, and forwards that enumerator's
 * corrupted-file reports through this object's own CorruptedEvent.
 */
using Torritix.TrustedDevice.SecureEventLog.Interfaces;
using System;
using System.Collections;
using System.Collections.Generic;

using Torritix.TrustedDevice.Common;
using Torritix.TrustedDevice.Sel.Common.DataElements;

namespace Torritix.TrustedDevice.SecureEventLog.DataModel
{
    public class EventQueueEnum : IEnumerable<RawEventData>, ICorruptedEventFile
    {
        private readonly ILogHelper _logHelper;
        private readonly ISecureLog _log;

        public EventQueueEnum(ILogHelper logHelper, ISecureLog log)
        {
            _logHelper = logHelper;
            _log = log;
        }

        public event CorruptedEventFileHandler CorruptedEvent;

        public IEnumerator<RawEventData> GetEnumerator()
        {
            // A null log is not rejected by the constructor; it is only caught here, when
            // enumeration starts.
            if (_log == null)
            {
                throw new InvalidOperationException("No log queue specified");
            }

            var enumerator = new EventQueueEnumerator(_logHelper, _log);
            // Subscribed before the enumerator is returned, so every report it raises reaches
            // CorruptedEvent listeners.
            enumerator.CorruptedEvent += EventQueueEnum_CorruptedEvent;

            return enumerator;
        }

        private void EventQueueEnum_CorruptedEvent(object sender, CorruptedEventFileEventArgs args)
        {
            CorruptedEvent?.Invoke(sender, args);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
