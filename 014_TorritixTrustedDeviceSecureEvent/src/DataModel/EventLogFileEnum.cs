using System.Collections;
using System.Collections.Generic;
using System.IO;
using Torritix.TrustedDevice.Sel.Common.DataElements;

namespace Torritix.TrustedDevice.SecureEventLog.DataModel
{
    /// <summary>
    /// Provides an enumerator to independently iterate over raw event data
    /// </summary>
    public class EventLogFileEnum : IEnumerable<RawEventData>
    {
        // stream of raw log data
        private readonly Stream _bytes;
        // length of the raw data for a single record
        private readonly int _recordLength;


        /// <summary>
        /// Initializes a new instance of the <see cref="EventLogFileEnum"/> class.
        /// </summary>
        /// <param name="bytes">stream of byte data from log file.</param>
        /// <param name="recordLength">record length.</param>
        public EventLogFileEnum(Stream bytes, int recordLength)
        {
            // The stream is shared by every enumerator created here, so two iterations read from
            // the same position rather than each starting fresh.
            _bytes = bytes;
            _recordLength = recordLength; 

        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Collections.Generic.IEnumerator`1" /> that can be used to iterate through the collection.
        /// </returns>
        public IEnumerator<RawEventData> GetEnumerator()
        {
            // Each call creates a new enumerator but passes in the same stream, so enumerations
            // must not overlap and each one continues from where the stream was left.
            return new EventLogFileEnumerator(_bytes, _recordLength);
        }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.IEnumerator" /> object that can be used to iterate through the collection.
        /// </returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
