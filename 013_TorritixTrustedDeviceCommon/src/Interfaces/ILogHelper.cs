using System;
using System.ComponentModel;

using Torritix.Client.Framework.Common;
using Torritix.TrustedDevice.Common.Enums;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// Helper object for logging to the appropriate logging framework
    /// </summary>
    public interface ILogHelper
    {
        /// <summary>
        /// The actual singleton ILog object.
        /// </summary>
        ILog Instance { get; }

        /// <summary>
        /// Write a debug message
        /// </summary>
        /// <param name="message">The message to write</param>
        [Localizable(false)]
        void LogDebug(string message);

        /// <summary>
        /// Write a dump message
        /// </summary>
        /// <param name="message">The message to write</param>
        [Localizable(false)]
        void LogDump(string message);

        /// <summary>
        /// Write an error message
        /// </summary>
        /// <param name="message">The message to write</param>
        [Localizable(false)]
        void LogError(string message);

        /// <summary>
        /// Log exception (object name will be considered as blank by default)
        /// </summary>
        /// <param name="ex">The exception object to log</param>
        [Localizable(false)]
        void LogException(Exception ex);

        /// <summary>
        /// Log exception
        /// </summary>
        /// <param name="message">The message to log. ex.Message is added
        ///						 by default</param>
        /// <param name="ex">The exception object to log</param>
        [Localizable(false)]
        void LogException(string message, Exception ex);

        /// <summary>
        /// Write a fatal message
        /// </summary>
        /// <param name="message">The message to write</param>
        [Localizable(false)]
        void LogFatal(string message);

        /// <summary>
        /// Write an informational message
        /// </summary>
        /// <param name="message">The message to write</param>
        [Localizable(false)]
        void LogInfo(string message);

        /// <summary>
        /// Write a trace message
        /// </summary>
        /// <param name="message">The message to write</param>
        [Localizable(false)]
        void LogTrace(string message);

        /// <summary>
        /// Write a verbose message
        /// </summary>
        /// <param name="message">The message to write</param>
        [Localizable(false)]
        void LogVerbose(string message);

        /// <summary>
        /// Write a warning message
        /// </summary>
        /// <param name="message">The message to write</param>
        [Localizable(false)]
        void LogWarning(string message);


        /// <summary>
        /// Log message
        /// </summary>
        /// <param name="msgType">message type (debug,info...)</param>
        /// <param name="message">message to be written to log</param>
        [Localizable(false)]
        void WriteLog(LogMsgType msgType, string message);

        /// <summary>
        /// The other members carry Localizable(false), which tells localization tools their message
        /// text is not for translation. This member takes no message argument and carries no such
        /// mark. What text it returns is up to the implementation, so callers should not rely on
        /// any particular content or format.
        /// </summary>
        string GetLogMessage();
    }
}
