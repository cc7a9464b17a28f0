namespace Torritix.TrustedDevice.Common.DataObjects
{
    /// <summary>
    /// An error answered by the registration server (IDeviceRegistrationRestProvider).
    /// </summary>
    public class ServerResponseError
    {
    }
}
