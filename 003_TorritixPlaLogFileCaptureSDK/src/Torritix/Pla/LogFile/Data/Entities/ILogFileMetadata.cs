using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Torritix.Pla.LogFile.Data.Entities {
    /// <summary>
    /// Metadata of an uploaded log file
    /// </summary>
    interface ILogFileMetadata {
        /// <summary>
        /// CPU Geographical unique values
        /// </summary>
        /// <remarks>
        /// Refer to the Windows API geographical location identifiers (GEOID). GEOID_NOT_AVAILABLE is -1.
        /// </remarks> 
        string GeoID { get; set; }
        /// <summary>
        /// Serial number or service tag of the client SERVICE_TAG
        /// </summary>
        [JsonProperty("SN")]
        string SerialNumber { get; set; }

        /// <summary>
        /// Application Id provided by OEM
        /// </summary>
        [JsonProperty("AppKey")]
        string ApplicationKey { get; set; }

        /// <summary>
        /// Timestamp (UTC) for indicating when the message was sent
        /// </summary>
        [JsonProperty("TS")]
        string TimeSentUtc { get; set; }

        /// <summary>
        /// Indicated the log type list of supported types are sll, jsn, sdb, csv, TXT, TRC, TMP, DIR, tgz, dmp, EVTX, PNG, LDB, etl, cab.
        /// </summary>
        [JsonProperty("FT")]
        string FileType { get; set; }

        /// <summary>
        /// Base64 encoded log content
        /// </summary>
        [JsonProperty("FC")]
        string FileContent { get; set; }

        /// <summary>
        /// Sha1 Checksum.
        /// </summary>
        [JsonProperty("Chksum")]
        string Checksum { get; set; }

        /// <summary>
        /// Compression type for the provided file content. eg GZIP or NONE.
        /// </summary>
        [JsonProperty("CompressionType")]
        string CompressionType { get; set; }

        /// <summary>
        /// Indicates the file loaction of the log file. Supported file locations are defined in the FXFileLocation enumerator.
        /// </summary>
        [JsonProperty("SRC")]
        string Source { get; set; }
    }
}
