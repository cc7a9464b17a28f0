using Serilog.Events;

namespace Torritix.DordeTor.Client.Logger
{
    /// <summary>
    /// A logger for one class: each line carries the class name and goes to LogManager's file.
    /// </summary>
    internal sealed class FileLogger : ILogger
    {
        private readonly string _source;

        internal FileLogger(string source)
        {
            _source = source;
        }

        public void Debug(string message) => LogManager.Write(LogEventLevel.Debug, _source, message);

        public void Info(string message) => LogManager.Write(LogEventLevel.Information, _source, message);

        public void Warning(string message) => LogManager.Write(LogEventLevel.Warning, _source, message);

        public void Error(string message) => LogManager.Write(LogEventLevel.Error, _source, message);

        public void Error(Exception exception) => LogManager.Write(LogEventLevel.Error, _source, exception?.Message, exception);
    }
}
