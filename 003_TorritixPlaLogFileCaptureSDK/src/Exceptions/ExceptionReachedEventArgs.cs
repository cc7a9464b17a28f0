/*
 * Event arguments carrying one exception, set once in the constructor and exposed read-only
 * through ExceptionDetails.
 */
using System;

namespace Torritix.Pla.LogFile.Capture.SDK.Exceptions
{
    [Serializable]
    public class ExceptionReachedEventArgs: EventArgs
    {
        private Exception _exception;

        public ExceptionReachedEventArgs(Exception exception)
        {
            _exception = exception;
        }

        public Exception ExceptionDetails
        {
            get { return _exception; }
        }
    }
}
