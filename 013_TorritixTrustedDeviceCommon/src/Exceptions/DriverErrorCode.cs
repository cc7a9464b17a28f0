namespace Torritix.TrustedDevice.Common.Exceptions
{
    /// <summary>
    /// These are driver values intended to be passed to the event log, where the particular error value can be better explained.
    /// </summary>
    public static class DriverErrorCode
    {
        /// <summary>
        /// Plain int constants rather than an enum, so any integer can pass through to the log.
        /// </summary>
        public const int Unknown = 0;
        public const int ContextFailure = 1;
        public const int SetupFailure = 2;
        public const int CryptoFailure = 3;
    }
}
