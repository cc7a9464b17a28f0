namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// Settings that the product will respect in every operational state.
    /// </summary>
    public interface IAgentConfiguration
    {
        /// <summary>
        /// Determine if the DCF logs should include the BIOS attributes not in the dictionary.
        /// </summary>
        bool ShouldLogEventLogPrettyMessages { get; }

        /// <summary>
        /// Determine if the DCF logs should include the BIOS attributes without a known status.
        /// </summary>
        bool ShouldLogEventUndeterminedCodes { get; }

        /// <summary>
        /// Determine if the DCF logs should include the BIOS attributes whose status has not changed.
        /// </summary>
        bool ShouldLogEventCodeUnchanged { get; }

        /// <summary>
        /// If the BIOS has settings we didn't expect, log them.
        /// </summary>
        bool ShouldLogNewMissingAttributes { get; }

        /// <summary>
        /// If we should log new attribute values that are unchanged when updating the BIOS product status.
        /// </summary>
        bool ShouldLogUnchangedAttributes { get; }

        /// <summary>
        /// Allow components to perform a forced unhandled exception, if they so choose.
        /// </summary>
        bool ForcedExceptionTest_BiosEventTask { get; }

        /// <summary>
        /// Only relevant for testing, allows suppressed storage of DCF secrets
        /// </summary>
        bool SuppressDCFSecureStoreForTest { get; }

    }
}
