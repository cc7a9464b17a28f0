/*
 * Four status kinds; Error is zero, so an unset value reads as Error.
 */
using Torritix.TrustedDevice.Common.Enums;

namespace Torritix.TrustedDevice.Common.DataObjects
{
    public enum PrimaryActionStatusType
    {
        Error = 0,
        Completed,
        Message,
        ResendComplete
    }
}
