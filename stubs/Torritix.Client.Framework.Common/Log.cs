// Stands in for Torritix.Client.Framework.Common.Log, the agent framework's logger (with its nested
// LogMsgType levels): it writes one time-stamped line a message, at or above its verbosity, to a file
// (or to standard error when no file is given).
using System;
using System.IO;

namespace Torritix.Client.Framework.Common
{
    public class Log : ILog
    {
        public enum LogMsgType
        {
            Trace,
            Dump,
            Verbose,
            Debug,
            Info,
            Warning,
            Error,
            Fatal
        }

        private readonly object _lock = new object();

        public Log(string name, string filePath = null)
        {
            Name = name;
            FilePath = filePath;
        }

        public string Name { get; }

        /// <summary>The file the lines go to; null writes them to standard error.</summary>
        public string FilePath { get; }

        /// <summary>Messages below this level are dropped.</summary>
        public LogMsgType Verbosity { get; set; } = LogMsgType.Info;

        public void Write(LogMsgType msgType, string message)
        {
            if (msgType < Verbosity)
            {
                return;
            }
            string line = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{msgType}] {Name}: {message}";
            lock (_lock)
            {
                if (FilePath == null)
                {
                    Console.Error.WriteLine(line);
                }
                else
                {
                    File.AppendAllText(FilePath, line + Environment.NewLine);
                }
            }
        }

        public void Info(string message) => Write(LogMsgType.Info, message);

        public void Error(Exception exception, string message) => Write(LogMsgType.Error, message + " " + exception);

        public void Error(string format, params object[] args) => Write(LogMsgType.Error, string.Format(format, args));
    }
}
