/*
 * Defines the SDK's exception types under three separate roots deriving from Exception:
 * LogFileClientException with unauthorized, bad request, configuration and storage subclasses;
 * ServicePolicyException with ServiceDisabledException beneath it; and WmiException. A handler for
 * one root does not catch the others. Status properties have protected setters and are filled only
 * by the code-and-message constructors, staying null otherwise.
 */
using System;

namespace Torritix.Pla.LogFile.Capture.SDK.Exceptions
{
    [Serializable]
    public class LogFileClientException : Exception
    {
        public string StatusCode { get; protected set; }
        public string StatusMessage { get; protected set; }
        public LogFileClientException()
        {
        }

        public LogFileClientException(String message)
         : base(message)
        {
        }

        /// <summary>
        /// The message is read from exc before the base constructor runs, so a null argument throws
        /// NullReferenceException.
        /// </summary>
        public LogFileClientException(Exception exc)
            : base(exc.Message, exc)
        {
        }

        /// <summary>
        /// The status message also becomes Exception.Message, so Message and StatusMessage match.
        /// </summary>
        public LogFileClientException(String statusCode, String statusMessage)
         : base(statusMessage)
        {
            StatusCode = statusCode;
            StatusMessage = statusMessage;
        }

        public LogFileClientException(String message, Exception inner)
            : base(message, inner)
        {
        }
    }

    [Serializable]
    public class LogFileUnauthorizedException : LogFileClientException
    {
        public LogFileUnauthorizedException(String message) : base(message) { }
    }

    [Serializable]
    public class LogFileBadRequestException : LogFileClientException
    {
        public LogFileBadRequestException(String message) : base(message) { }
    }

    [Serializable]
    public class LogFileClientConfigurationException : LogFileClientException
    {
        public LogFileClientConfigurationException(String message)
            : base(message)
        {

        }
    }

    [Serializable]
    public class LogFileClientStorageException : LogFileClientException
    {
        public LogFileClientStorageException(String message) : base(message)
        {
        }

        /// <summary>
        /// Unlike the message-only constructor, this one sets StatusCode and StatusMessage on the
        /// storage exception.
        /// </summary>
        public LogFileClientStorageException(String code, String message) : base(code, message)
        {
        }
    }

    [Serializable]
    public class ServicePolicyException : Exception
    {
        public string ServicePolicyReturnStatusCode { get; protected set; }
        public string ServicePolicyReturnStatusMessage { get; protected set; }

        public ServicePolicyException()
        {
        }

        public ServicePolicyException(String message)
         : base(message)
        {
        }

        /// <summary>
        /// As in the client exception, the status message doubles as Exception.Message.
        /// </summary>
        public ServicePolicyException(String statusCode, String statusMessage)
         : base(statusMessage)
        {
            ServicePolicyReturnStatusCode = statusCode;
            ServicePolicyReturnStatusMessage = statusMessage;
        }

        public ServicePolicyException(String message, Exception inner)
         : base(message, inner)
        {
        }
    }

    [Serializable]
    public class ServiceDisabledException : ServicePolicyException
    {
        public ServiceDisabledException(String message) : base(message)
        {
        }

        public ServiceDisabledException(String code, String message) : base(code, message)
        {
        }
    }

    /// <summary>
    /// Has no status fields and sits outside both hierarchies above.
    /// </summary>
    [Serializable]
    public class WmiException : Exception
    {
        public WmiException()
        {
        }

        public WmiException(String message)
         : base(message)
        {
        }

        public WmiException(String message, Exception inner)
         : base(message, inner)
        {
        }
    }
}
