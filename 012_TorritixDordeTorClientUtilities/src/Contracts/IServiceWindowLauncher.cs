namespace Torritix.DordeTor.Client.Utilities.Contracts
{
    /// <summary>
    /// Starts processes for the agent: in the logged-on user's session when the agent runs as a
    /// service, as the caller otherwise.
    /// </summary>
    public interface IServiceWindowLauncher
    {
        /// <summary>
        /// Starts launchArguments.ExePath; when it waits for the exit, it fills Output, Error and
        /// ExitCode. False when the process could not be started (ErrorCode tells why).
        /// </summary>
        bool LaunchProcessAndReadStdOutput(ILaunchProcessArguments launchArguments, string workingDirectory = "");

        /// <summary>
        /// Starts a process: runAs null for the logged-on user, "runas" elevated, "System" as the
        /// service itself. Returns the exit code when it waits, 0 when it does not, -1 when the
        /// process could not be started.
        /// </summary>
        int StartProcess(string fileName, string arguments, bool waitForExit, string runAs = null, string workingDirectory = null);
    }
}
