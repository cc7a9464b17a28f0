/*
 * Reads a stream as a sequence of fixed-length records and turns each one into a RawEventData. The
 * stream and record length come from the constructor or from Add, and MoveNext returns false until
 * both are set. Each MoveNext reads one record from the stream's current position. A read failure
 * with the corrupted-file HResult is reported through CorruptedEvent, and disposing the enumerator
 * also disposes the stream.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Torritix.TrustedDevice.Common.Constants;
using Torritix.TrustedDevice.Sel.Common.DataElements;
using Torritix.TrustedDevice.SecureEventLog.Interfaces;

namespace Torritix.TrustedDevice.SecureEventLog.DataModel
{
    public class EventLogFileEnumerator : IEnumerator<RawEventData>, ICorruptedEventFile
    {
        private Stream _bytes = null;
        private int _recordLength = 0;
        private bool disposedValue;

        /// <summary>
        /// Raised with the stream position at the failed read; the record argument is passed as
        /// null.
        /// </summary>
        public event CorruptedEventFileHandler CorruptedEvent;

        public string FileInfoFileName { get; set; }

        public RawEventData Current { get; private set; }

        object IEnumerator.Current
        {
            get
            {
                return Current;
            }
        }

        #region Constructors

        public EventLogFileEnumerator() { }

        public EventLogFileEnumerator(Stream bytes, int recordLength)
        {
            Add(bytes, recordLength);
        }

        #endregion Constructors

        /// <summary>
        /// Replaces the previous stream and length without disposing the old stream.
        /// </summary>
        public void Add(Stream bytes, int recordLength)
        {
            _bytes = bytes;
            _recordLength = recordLength;
        }

        public bool MoveNext()
        {
            bool ret = true;

            // bail if something goes haywire in the list,
            // e.g. someone cleared the _bytes out
            if (_bytes == null || _recordLength <= 0)
            {
                return false;
            }

            byte[] nextRecord = new byte[_recordLength];
            int bytesRetrieved = 0;

            // read exactly one record out of the Stream from the current position
            try
            {
                bytesRetrieved = _bytes.Read(nextRecord, 0, nextRecord.Length);
            }
            catch (IOException iex)
            {
                if (iex.HResult == SecureEventLogConstants.CorruptedFileHResult)
                {
                    CorruptedEvent?.Invoke(this, new CorruptedEventFileEventArgs(null, _bytes.Position));
                }
            }
            catch
            {
            }

            // Any short read ends enumeration. With a 64-byte record length and 200 bytes, three
            // records are returned; then 8 bytes remain, 8 is not 64, so MoveNext returns false. A
            // caught exception leaves bytesRetrieved at 0, which gives the same result.
            if (bytesRetrieved == nextRecord.Length)
            {
                Current = RawEventData.Deserialize(nextRecord);
            }
            else
            {
                // no more data in file, we're done
                Current = null;
                ret = false;
            }

            return ret;
        }

        public void Reset()
        {
            // Only rewinds the stream, so Current keeps its last value until the next MoveNext.
            _bytes.Seek(0, SeekOrigin.Begin);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    _bytes?.Dispose();
                    _bytes = null;
                }
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
