namespace Torritix.TrustedDevice.Sel.Interfaces
{
    /// <summary>
    /// Why a log moved on to a new file. The value is written into the rollover notice as four
    /// bytes, so the numbers must not change.
    /// </summary>
    public enum RolloverReason : uint
    {
        /// <summary>No rollover is needed.</summary>
        None = 0,
        NoReason = None,
        Full = 1,
        Manual = 2,
        NewLogFileCreated = 3,
        MaxLogFileSizeExceeded = 4,
        MaxLogAgeExceeded = 5,
        CorruptLogFileFound = 6,
        RadixError = 7,
        IOCTLError = 8,
        InvalidRecord = 9
    }
}
