namespace Torritix.TrustedDevice.Common.DataObjects
{
    /// <summary>
    /// The server's list of BIOS measurement requests (BiosInformationResponseListV2.ResponseList).
    /// </summary>
    public class BiosInformationResponseList
    {
    }
}
