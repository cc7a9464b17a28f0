namespace Torritix.Pla.LogFile.Capture.SDK.Entities
{
    /// <summary>
    /// Defines a device: its hardware identity and its os profile.
    /// </summary>
    public class DeviceProfile
    {
        /// <summary>
        /// Gets or sets the manufacturer of the computer system.
        /// </summary>
        public string Manufacturer { get; set; }

        /// <summary>
        /// Gets or sets the model of the computer system.
        /// </summary>
        public string Model { get; set; }

        /// <summary>
        /// Gets or sets the BIOS serial number.
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// Gets or sets the service tag (identifying number) of the computer system.
        /// </summary>
        public string ServiceTag { get; set; }

        /// <summary>
        /// Gets or sets the os profile of the device.
        /// </summary>
        public OsProfile OsProfile { get; set; }
    }
}
