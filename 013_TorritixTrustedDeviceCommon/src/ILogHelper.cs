/*
 * Declares the logging helper passed through the agent, which wraps a framework Log instance with
 * one method per message level plus verbosity control. It also defines an enum for how often a
 * message should be logged.
 */
using System;
using Torritix.Client.Framework.Common;

namespace Torritix.TrustedDevice.Common
{
    public interface ILogHelper
    {
        bool InitializeInstance(Log log);
        Log Instance { get; }
        void LogDebug(string message);
        void LogDump(string message);
        void LogError(string message);
        void LogException(Exception ex);
        void LogException(string message, Exception ex);
        void LogFatal(string message);
        void LogInfo(string message);
        void LogTrace(string message);
        void LogVerbose(string message);
        void LogWarning(string message);
        void SetVerbosity(Log.LogMsgType level);
        void WriteLog(Log.LogMsgType msgType, string message);
        Log.LogMsgType GetVerbosity();
        string GetLogMessage();
    }

    public enum LogFrequencySetting
    {
        Never = 0,
        FirstTimeOnly = 1,
        Always = 16
    }
}
