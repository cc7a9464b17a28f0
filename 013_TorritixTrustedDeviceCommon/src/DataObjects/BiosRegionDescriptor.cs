namespace Torritix.TrustedDevice.Common.DataObjects
{
    /// <summary>
    /// A BIOS region the server asks to measure (IBiosInformationResponse.BiosHashRegions, IBiosMeasurement).
    /// </summary>
    public class BiosRegionDescriptor
    {
    }
}
