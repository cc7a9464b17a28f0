namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// Result is a single-character code string, not a boolean.
    /// </summary>
    public interface IBiosResultEvent
    {
        /// <summary>
        /// Verification result: 'm' = match, 'X' = mismatch, '!' = measurefail
        /// </summary>
        string Result { get; }
    }
}
