namespace Torritix.DordeTor.Client.Utilities
{
    /// <summary>
    /// LaunchProcessArguments used to pass arguments
    /// </summary>
    public class LaunchProcessArguments : Contracts.ILaunchProcessArguments
    {
        /// <summary>
        /// Gets or sets exepath property
        /// </summary>
        public string ExePath { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets arguments property
        /// </summary>
        public string Arguments { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets output property
        /// </summary>
        public string Output { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets error property
        /// </summary>
        public string Error { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets exitcode property
        /// </summary>
        public string ExitCode { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets WaitForExit property
        /// </summary>
        public bool WaitForExit { get; set; } = true;

        /// <summary>
        /// Gets or sets IsNoWindow property
        /// </summary>
        public bool NoWindow { get; set; } = true;

        /// <summary>
        /// Gets or sets IsElevationRequired property
        /// </summary>
        public bool IsElevationRequired { get; set; } = true;

        /// <summary>
        /// Stays 0 unless the launcher sets it.
        /// </summary>
        public int ErrorCode { get; set; }

        /// <summary>
        /// Defaults are elevated, windowless and waiting for exit; callers opt out explicitly.
        /// </summary>
        public bool CanSkipIdentityConversion { get; set; } = false;
    }
}
