namespace Torritix.TrustedDevice.Common.Interfaces
{

    /// <summary>
    /// Product status values reported by WSC
    /// </summary>
    public enum SecurityProductStatus
    {
        /// <summary>
        /// Values are implicit, On = 0 through Expired = 3.
        /// </summary>
        On,
        Off,
        Snoozed,
        Expired
    }

    /// <summary>
    /// Security Products signature status
    /// </summary>
    public enum SecurityProductSignatureStatus
    {
        /// <summary>
        /// OutOfDate is 0, so an unset value reads as out of date.
        /// </summary>
        OutOfDate,
        UpToDate
    }
}
