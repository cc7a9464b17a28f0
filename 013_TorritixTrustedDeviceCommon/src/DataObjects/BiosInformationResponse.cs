namespace Torritix.TrustedDevice.Common.DataObjects
{
    /// <summary>
    /// One BIOS's measurement request in the server's answer (IBiosInformationResponseList.ParameterBiosInformation).
    /// </summary>
    public class BiosInformationResponse
    {
    }
}
