namespace Torritix.TrustedDevice.Common.Enums
{
    /// <summary>
    /// Indicates the state of threats for a triggered IoA, clear, partial, or full
    /// </summary>
    public enum ThreatState
    {
        /// <summary>
        /// Clear is zero, so an unset trigger type reads as Clear.
        /// </summary>
        Clear,
        Partial,
        Full
    }
}
