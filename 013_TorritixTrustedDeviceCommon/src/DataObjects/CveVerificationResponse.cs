namespace Torritix.TrustedDevice.Common.DataObjects
{
    /// <summary>
    /// The server's CVE answer (IBiosServerPlugin.GetBiosCveInformation, ICveVerificationResult).
    /// </summary>
    public class CveVerificationResponse
    {
    }
}
