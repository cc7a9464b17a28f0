namespace Torritix.DordeTor.Client.Utilities.AddOnUtility
{
    /// <summary>
    /// Level of a line an add-on script writes to the agent's log.
    /// </summary>
    public enum LogLevel
    {
        Info,
        Warning,
        Error,
        Debug
    }
}
