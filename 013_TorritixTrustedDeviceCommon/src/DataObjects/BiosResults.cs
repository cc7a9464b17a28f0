namespace Torritix.TrustedDevice.Common.DataObjects
{
    /// <summary>
    /// The measurements posted to the server (IBiosServerPlugin.PostBiosResults).
    /// </summary>
    public class BiosResults
    {
    }
}
