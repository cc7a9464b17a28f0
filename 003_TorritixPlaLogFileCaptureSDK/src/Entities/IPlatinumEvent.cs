using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Torritix.Pla.LogFile.Capture.SDK.Entities
{
    /// <summary>
    /// The JsonProperty names on the members below are the short keys Newtonsoft.Json writes and
    /// reads. Changing one changes the wire format of every event.
    /// </summary>
    internal interface IPlatinumEvent
    {
        /// <summary>
        /// It is serialized as "AppKey", the same key that ILogFileMetadata uses for its
        /// application key.
        /// </summary>
        [JsonProperty("AppKey")]
        string ApplicationKey {get; set;}

        /// <summary>
        /// It is serialized as "AppVersion". Renaming the property does not change this key, but
        /// editing the attribute does.
        /// </summary>
        [JsonProperty("AppVersion")]
        string ApplicationVersion {get; set;}

        /// <summary>
        /// Optional device application id.
        /// </summary>
        [JsonProperty("DAID")]
        string DeviceAppId { get; set; }

        /// <summary>
        /// Serial number or service tag of the OEM hardware.
        /// </summary>
        [JsonProperty("SN")]
        string SerialNumber { get; set; }

        /// <summary>
        /// Service tag of the OEM hardware.
        /// </summary>
        [JsonProperty("ST")]
        string ServiceTag { get; set; }

        /// <summary>
        /// Optional manufacturer of the computer system.
        /// </summary>
        [JsonProperty("MFR")]
        string Manufacturer { get; set; }

        /// <summary>
        /// The product name/number/model of the OEM hardware.
        /// </summary>
        [JsonProperty("PN")]
        string Model { get; set; }


        /// <summary>
        /// Optional OS OOBE Date
        /// </summary>
        [JsonProperty("OCD")]
        string OobeDate { get; set; }

        /// <summary>
        /// OS Sku
        /// </summary>
        [JsonProperty("OSSku")]
        string OSSku { get; set; }

        /// <summary>
        /// Gets the geo id.
        /// </summary>
        /// <value>
        /// The geo id usually taken from the region settings of the OS.
        /// </value>
        [JsonProperty("GeoId")]
        string GeoID { get; set; }

        /// <summary>
        /// OS Version
        /// </summary>
        [JsonProperty("OSVer")]
        string OsVersion { get; set; }

        /// <summary>
        /// OS language
        /// </summary>
        [JsonProperty("LC")]
        string OsLanguage { get; set; }

        /// <summary>
        /// The UTC date and time that the event was created
        /// </summary>
        [JsonProperty("TS")]
        string EventCreatedUtc { get; set; }

        /// <summary>
        /// The Event Tag or Event Id.
        /// </summary>
        [JsonProperty("ET")]
        string EventTag { get; set; }

        /// <summary>
        /// The key/value pairs that further identify the event.
        /// </summary>
        [JsonProperty("EV")]
        Dictionary<string, string> EventValue { get; set; }
    }
}
