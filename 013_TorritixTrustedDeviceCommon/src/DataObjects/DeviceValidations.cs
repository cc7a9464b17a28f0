namespace Torritix.TrustedDevice.Common.DataObjects
{
    /// <summary>
    /// The validations of a device registration (IPrimaryActionDeviceRegistration).
    /// </summary>
    public class DeviceValidations
    {
    }
}
