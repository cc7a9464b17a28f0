/*
 * Holds one device's hardware, operating system and identity properties as plain settable values,
 * with one method that picks the host name to show. Every property starts at its type default
 * except Model, which starts empty, so readers get null strings and DateTime.MinValue until a
 * caller fills them.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    [Serializable]
    public class DeviceDetails
    {
        #region Properties

        public string ClientType { get; set; }

        public string ServiceTag { get; set; }

        public string ExpressServiceCode { get; set; }

        public string Type { get; set; }

        public string DeviceName { get; set; }

        public string OperatingSystem { get; set; }

        public string IPAddress { get; set; }

        public string SystemType { get; set; }

        /// <summary>
        /// Starts as an empty string rather than null, so code that reads Model before it is set
        /// gets no null.
        /// </summary>
        public string Model { get; set; } = string.Empty;

        public string Processor { get; set; }

        public string SystemRam { get; set; }

        public string SystemId { get; set; }

        public string Platform { get; set; }

        public DateTime ManufacturingDate { get; set; }

        public string ServicePack { get; set; }

        public string EditionID { get; set; }

        public string OSArchitecture { get; set; }

        public string ProcessorArchitecture { get; set; }

        public string Country { get; set; }

        public string Company { get; set; }

        public string InstallID { get; set; }

        public string MacAddress { get; set; }

        public string ManufacturerCode { get; set; }

        public string SerialNumber { get; set; }

        public string SystemImageSrc { get; set; }

        public string TimeZone { get; set; }

        public DateTime FirstBootDate { get; set; }

        public string OSSPVersion { get; set; }

        public string BiosVersion { get; set; }

        public DateTime LastBootUpTime { get; set; }

        public string DiskSize { get; set; }

        public long Id { get; set; }

        /// <summary>
        /// GetHostNameByPii reads this as a text flag, and only the value "true" in any letter case
        /// lets the device name through.
        /// </summary>
        public string IdentificationInformation { get; set; }

        public string OSVersion { get; set; }

        public long SystemEndOfLife { get; set; }

        public long SystemAge { get; set; }

        public string OSLocale { get; set; }

        public string CountryCode { get; set; }

        public string Version { get; set; }

        public DateTime OOBEDate { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Returns DeviceName only when IdentificationInformation is "true", compared ordinally and
        /// ignoring case. For null, empty or any other text, such as "yes", it returns
        /// defaultDeviceName. With "TRUE" it returns DeviceName even if that is null.
        /// </summary>
        public string GetHostNameByPii(string defaultDeviceName)
        {
            if (string.IsNullOrEmpty(IdentificationInformation))
            {
                return defaultDeviceName;
            }

            if (!IdentificationInformation.Equals("true", StringComparison.OrdinalIgnoreCase))
            {
                return defaultDeviceName;
            }

            return DeviceName;
        }

        #endregion
    }
}
