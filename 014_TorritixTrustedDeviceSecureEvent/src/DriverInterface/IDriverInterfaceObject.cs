namespace Torritix.TrustedDevice.SecureEventLog.DriverInterface
{
    /// <summary>
    /// Driver interface object
    /// </summary>
    public interface IDriverInterfaceObject
    {
        /// <summary>
        /// Converts the object to the compacted byte array to be sent to the driver
        /// </summary>
        /// <returns>Byte array representation of the object</returns>
        byte[] GetBytes();

        /// <summary>
        /// Gets the byte array representation length of the object
        /// </summary>
        /// <returns>Returns the length of the byte array representation of the object in bytes</returns>
        int GetBytesLength();
    }
}
