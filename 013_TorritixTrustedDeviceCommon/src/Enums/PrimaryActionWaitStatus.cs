/*
 * Outcomes of waiting on a primary action; Completed is zero, the default.
 */
using Torritix.TrustedDevice.Common.Enums;
using System.Threading;

namespace Torritix.TrustedDevice.Common.Enums
{
    public enum PrimaryActionWaitStatus
    {
        Completed=0,
        Cancelled,
        Timeout
    }
}
