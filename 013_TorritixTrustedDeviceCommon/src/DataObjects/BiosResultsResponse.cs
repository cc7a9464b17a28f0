namespace Torritix.TrustedDevice.Common.DataObjects
{
    /// <summary>
    /// The server's answer to posted BIOS results (IResult, IReadBiosResultFromFile).
    /// </summary>
    public class BiosResultsResponse
    {
    }
}
