/*
 * Reports a failed precondition as an ArgumentNullException whose message starts with
 * "PRECONDITION FAILED: ".
 */
using System;

namespace Torritix.Pla.LogFile.Capture.SDK.Exceptions
{
    [Serializable]
    public class PreconditionException : ArgumentNullException
    {
        public PreconditionException(String parameter, String message)
         : base(parameter, String.Concat("PRECONDITION FAILED: ", message))
        {
        }
    }
}
