using System;
using Torritix.Client.Framework.Common;

namespace Torritix.TrustedDevice.Common
{
    /// <summary>
    /// Writes the library's log lines to the framework's Log. Made without a Log, it logs to
    /// standard error under the name "TrustedDevice" until InitializeInstance hands it another.
    /// </summary>
    public class LogHelper : ILogHelper
    {
        private string _lastMessage = string.Empty;

        public LogHelper() : this(new Log("TrustedDevice"))
        {
        }

        public LogHelper(Log log)
        {
            Instance = log ?? throw new ArgumentNullException(nameof(log));
        }

        public Log Instance { get; private set; }

        /// <summary>Uses the given Log from now on; false (and no change) for null.</summary>
        public bool InitializeInstance(Log log)
        {
            if (log == null)
            {
                return false;
            }
            Instance = log;
            return true;
        }

        public void LogDebug(string message) => WriteLog(Log.LogMsgType.Debug, message);

        public void LogDump(string message) => WriteLog(Log.LogMsgType.Dump, message);

        public void LogError(string message) => WriteLog(Log.LogMsgType.Error, message);

        public void LogException(Exception ex) => WriteLog(Log.LogMsgType.Error, ex?.ToString());

        public void LogException(string message, Exception ex) => WriteLog(Log.LogMsgType.Error, $"{message} {ex}");

        public void LogFatal(string message) => WriteLog(Log.LogMsgType.Fatal, message);

        public void LogInfo(string message) => WriteLog(Log.LogMsgType.Info, message);

        public void LogTrace(string message) => WriteLog(Log.LogMsgType.Trace, message);

        public void LogVerbose(string message) => WriteLog(Log.LogMsgType.Verbose, message);

        public void LogWarning(string message) => WriteLog(Log.LogMsgType.Warning, message);

        public void SetVerbosity(Log.LogMsgType level) => Instance.Verbosity = level;

        public Log.LogMsgType GetVerbosity() => Instance.Verbosity;

        public void WriteLog(Log.LogMsgType msgType, string message)
        {
            _lastMessage = message ?? string.Empty;
            Instance.Write(msgType, _lastMessage);
        }

        /// <summary>The last message given to this helper, written or below the verbosity.</summary>
        public string GetLogMessage() => _lastMessage;
    }
}
