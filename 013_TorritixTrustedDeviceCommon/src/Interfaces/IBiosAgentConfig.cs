namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// Validate should be called before use; NonceString is the only settable member.
    /// </summary>
    public interface IBiosAgentConfig
    {
        bool Run { get; }
        IBVServer BVServer { get; }
        bool UseHttp { get; }
        string OverrideUrl { get; }
        bool Headless { get; }
        string NonceString { get; set; }

        /// <summary>
        /// Enables 64-bit region
        /// </summary>
        bool Debug { get; }

        /// <summary>
        /// Sets smbios bios breakpoint for 64 bit region
        /// </summary>
        bool SetBreakpoint { get; }

        // Determines agent configuration is valid.
        bool Validate();
    }
}
