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
            // When the stream can seek, each enumerator reads its own copy starting from the
            // stream's current position, so iterations start fresh.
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
            // A seekable stream is copied for each enumerator and its position restored, so every
            // enumeration sees all records; otherwise the same stream is passed in.
            if (!_bytes.CanSeek)
            {
                return new EventLogFileEnumerator(_bytes, _recordLength);
            }
            long start = _bytes.Position;
            var copy = new MemoryStream();
            _bytes.CopyTo(copy);
            _bytes.Position = start;
            copy.Position = 0;
            return new EventLogFileEnumerator(copy, _recordLength);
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
