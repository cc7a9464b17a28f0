/*
 * Carries one device event for the IPlatinumEvent contract: application key and version, device
 * identity, OS and locale details, plus an event tag, creation time and a string-to-string value
 * map. Seven properties carry the PlatinumEventMandatoryAttribute marker; the others have none.
 */
using System.Collections.Generic;

namespace Torritix.Pla.LogFile.Capture.SDK.Entities
{
    public class SoftwareComplexEvent : IPlatinumEvent
    {
        public string ApplicationKey { get; set; }
        
        public string ApplicationVersion { get; set; }

        [PlatinumEventMandatoryAttribute]
        public string DeviceAppId { get; set; }

        [PlatinumEventMandatoryAttribute]
        public string SerialNumber { get; set; }
        
        [PlatinumEventMandatoryAttribute]
        public string ServiceTag { get; set; }

        public string Manufacturer { get; set; }

        [PlatinumEventMandatoryAttribute]
        public string Model { get; set; }

        public string OobeDate { get; set; }

        public string OSSku { get; set; }

        public string GeoID { get; set; }
        
        public string OsVersion { get; set; }
        
        public string OsLanguage { get; set; }
        
        /// <summary>
        /// The creation time is held as a string, so its format is set by whoever fills it, not by
        /// this type.
        /// </summary>
        [PlatinumEventMandatoryAttribute]
        public string EventCreatedUtc { get; set; }
        
        [PlatinumEventMandatoryAttribute]
        public string EventTag { get; set; }
        
        [PlatinumEventMandatoryAttribute]
        public Dictionary<string, string> EventValue { get; set; }
    }
}
