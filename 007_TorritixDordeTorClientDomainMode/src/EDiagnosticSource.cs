namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// Diagnostic type to enable take over dialogs
    /// </summary>
    public enum EDiagSource
    {
        /// <summary>
        /// Represents Diagnostic tools - PC Doctor by default
        /// </summary>
        PcDr = 0,

        /// <summary>
        /// Represents DiTS, Disha
        /// </summary>
        Disha
    }

    /// <summary>
    /// Represents the diagnostic type selection
    /// </summary>
    public enum EDiagnosticType
    {
        /// <summary>
        /// Diagnostic type selected as PCDR
        /// </summary>
        Pcdr,

        /// <summary>
        /// Diagnostics type selected as iDiags
        /// </summary>
        IDiags
    }
}
