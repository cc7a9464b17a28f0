/*
 * Holds the fields of an uploaded log file record for Newtonsoft.Json. Properties without
 * JsonProperty keep their C# names as keys. All values are strings except Metadata.
 */
using Newtonsoft.Json;

namespace Torritix.Pla.LogFile.Data.Entities
{
    public class LogFileMetadata : ILogFileMetadata
    {
        public string GeoID { get; set; }
        public string SerialNumber { get; set; }
        public string ApplicationKey { get; set; }
        public string TimeSentUtc { get; set; }
        [JsonProperty("DirectUploadTimeInMS")]
        public string DirectUploadTimeInMS { get; set; }
        public string FileType { get; set; }
        public string FileContent { get; set; }
        [JsonProperty("FileSizeInBytes")]
        public string FileSizeInBytes { get; set; }
        [JsonProperty("UFileSize")]
        public string UFileSize { get; set; }
        /// <summary>
        /// The JSON key is "UT", not the property name, and the same renaming applies to the short
        /// names below.
        /// </summary>
        [JsonProperty("UT")]
        public string UploadType { get; set; }
        public string CompressionType { get; set; }
        public string Checksum { get; set; }
        [JsonProperty("ST")]
        public string ServiceTag { get; set; }
        [JsonProperty("MFR")]
        public string Manufacturer { get; set; }
        [JsonProperty("PN")]
        public string Model { get; set; }
        [JsonProperty("OSVer")]
        public string OsVersion { get; set; }
        [JsonProperty("LC")]
        public string OsLanguage { get; set; }
        [JsonProperty("OSSku")]
        public string OsSku { get; set; }
        /// <summary>
        /// Typed as object, so Newtonsoft serializes whatever runtime value is stored here, whether
        /// a dictionary, a string or null.
        /// </summary>
        [JsonProperty("Metadata")]
        public object Metadata { get; set; }
        public string Source { get; set; }
        public string ClientAppVersion { get; set; }
    }
}
