/*
 * Pairs a V2 response outcome with its response list; both settable.
 */
using Torritix.TrustedDevice.Common.DataObjects;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IBiosInformationResponseListV2
    {
        BiosInformationResponseResultV2 Result { get; set; }
        BiosInformationResponseList ResponseList { get; set; }
    }
}
