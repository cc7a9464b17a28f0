namespace Torritix.DordeTor.Client.Logger
{
    /// <summary>
    /// The agent's logger, one per class (see LogManager.GetLogger). Each call writes one line to
    /// the agent's log file; a logger never throws into its caller.
    /// </summary>
    public interface ILogger
    {
        void Debug(string message);

        void Info(string message);

        void Warning(string message);

        void Error(string message);

        /// <summary>
        /// Writes the exception's message, type and stack trace.
        /// </summary>
        void Error(Exception exception);
    }
}
