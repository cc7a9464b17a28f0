namespace Torritix.TrustedDevice.Common.DataObjects
{
    /// <summary>
    /// The driver's measurement results (IBiosDriverPlugin.GetBiosResults).
    /// </summary>
    public class BiosResultsList
    {
    }
}
