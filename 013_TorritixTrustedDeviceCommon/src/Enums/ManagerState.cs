namespace Torritix.TrustedDevice.Common.Enums
{
    /// <summary>
    /// The state of the BVService.
    /// </summary>
    public enum ManagerState
    {
        /// <summary>
        /// Values are explicit and out of lifecycle order, so keep the numbers when reordering
        /// members.
        /// </summary>
        Unknown = 0,
        Stopped = 1,
        Stopping = 2,
        Starting = 3,
        Active = 4,
        Initial = 5,
        Failed = 6,
        NotPresent = 7
    }
}
