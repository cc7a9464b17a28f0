namespace Torritix.DordeTor.Client.Utilities.Contracts
{
    /// <summary>
    /// What to launch and how, and what came back (see LaunchProcessArguments).
    /// </summary>
    public interface ILaunchProcessArguments
    {
        string ExePath { get; set; }

        string Arguments { get; set; }

        string Output { get; set; }

        string Error { get; set; }

        string ExitCode { get; set; }

        bool WaitForExit { get; set; }

        bool NoWindow { get; set; }

        bool IsElevationRequired { get; set; }

        int ErrorCode { get; set; }

        bool CanSkipIdentityConversion { get; set; }
    }
}
