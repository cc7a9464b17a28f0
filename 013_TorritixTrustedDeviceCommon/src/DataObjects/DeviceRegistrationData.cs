namespace Torritix.TrustedDevice.Common.DataObjects
{
    /// <summary>
    /// The data sent to register the device (IDeviceRegistrationRestProvider, IPrimaryActionDeviceRegistration).
    /// </summary>
    public class DeviceRegistrationData
    {
    }
}
