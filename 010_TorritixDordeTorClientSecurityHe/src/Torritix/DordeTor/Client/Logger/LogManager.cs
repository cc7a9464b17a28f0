using Serilog;
using Serilog.Events;

namespace Torritix.DordeTor.Client.Logger
{
    /// <summary>
    /// Hands out the agent's loggers and owns the one log file they all write to, through Serilog's
    /// file sink (shared, so the agent's processes can write to the same file).
    /// </summary>
    public static class LogManager
    {
        private const string OutputTemplate = "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {SourceContext}: {Message:l}{NewLine}{Exception}";

        private static readonly object Sync = new();

        private static Serilog.Core.Logger _fileLogger;

        /// <summary>
        /// %ProgramData%\Torritix\DordeTor\logs\DordeTor.log on Windows; elsewhere the same path
        /// under the temp folder.
        /// </summary>
        private static readonly string DefaultLogFilePath = Path.Combine(
            OperatingSystem.IsWindows() ? Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) : Path.GetTempPath(),
            "Torritix", "DordeTor", "logs", "DordeTor.log");

        private static string _logFilePath = DefaultLogFilePath;

        /// <summary>
        /// The log file. Setting it closes the current file; every logger, including those
        /// already handed out, writes to the new one from the next line on.
        /// </summary>
        public static string LogFilePath
        {
            get => _logFilePath;
            set
            {
                lock (Sync)
                {
                    _fileLogger?.Dispose();
                    _fileLogger = null;
                    _logFilePath = value;
                }
            }
        }

        public static ILogger GetLogger(Type type) => new FileLogger(type.FullName);

        internal static void Write(LogEventLevel level, string source, string message, Exception exception = null)
        {
            lock (Sync)
            {
                // The file is opened on the first line written; a file that cannot be opened makes
                // the sink drop lines rather than throw.
                _fileLogger ??= new LoggerConfiguration()
                    .MinimumLevel.Debug()
                    .WriteTo.File(_logFilePath, outputTemplate: OutputTemplate, shared: true)
                    .CreateLogger();
                // The text goes in as a property, so braces in it are not read as a template.
                _fileLogger.ForContext(Serilog.Core.Constants.SourceContextPropertyName, source)
                    .Write(level, exception, "{Text:l}", message);
            }
        }
    }
}
