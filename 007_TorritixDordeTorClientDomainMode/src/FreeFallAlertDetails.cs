using System;

namespace Torritix.DordeTor.Client.DomainModel
{
    /// <summary>
    /// This class contains free fall alert details detected from the WiFi driver diagnostics for premium devices with G-sensor.
    /// </summary>
    [Serializable]
    public class FreeFallAlertDetails : ScanResultBase
    {
        /// <summary>
        /// Gets or sets the File time stamp of start of the fall.
        /// </summary>
        public long Start_FileTimestamp { get; set; }

        /// <summary>
        /// Gets or sets the File time stamp of end of the fall.
        /// </summary>
        public long End_FileTimestamp { get; set; }

        /// <summary>
        /// Gets or sets the Fall height in centimeter.
        /// </summary>
        public long Fall_Height_In_Centimeters { get; set; }
    }
}
