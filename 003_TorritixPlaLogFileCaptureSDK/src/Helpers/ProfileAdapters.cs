/*
 * Maps a DeviceProfile and the client configuration into two upload payloads: LogFileMetadata for
 * a log file upload and SoftwareComplexEvent for a platinum event. Both methods reject a null
 * profile or config with PreconditionException and copy the device and OS fields across. Both
 * stamp the current UTC time as "MM-dd-yyyy HH:mm:ss.fff" and read the executing assembly's file
 * version.
 */
using Torritix.Pla.LogFile.Capture.SDK.Entities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using Torritix.Pla.LogFile.Capture.SDK.Exceptions;
using Torritix.Pla.LogFile.Data.Entities;

namespace Torritix.Pla.LogFile.Capture.SDK.Helpers
{
    public class ProfileAdapters
    {

        /// <summary>
        /// File sizes are sent as decimal strings. CompressionType is always "GZIP" whatever the
        /// input. fileContents, checksum and customMeta are passed through unchanged.
        /// </summary>
        public static LogFileMetadata ToLogFileMetadata(LogFileClientConfiguration config, string fileContents, DeviceProfile devProfile, string checksum, List<KeyValuePair<string, string>> customMeta, string uploadType, long fileSize, long uFileSize, string fileType, double uploadTime)
        {
            
            if (devProfile == null) throw new PreconditionException(nameof(devProfile), "Device profile is null");
            if (config == null) throw new PreconditionException(nameof(LogFileClientConfiguration), "Config is null");

            // DirectUploadTimeInMS becomes "NA" when uploadTime is zero or negative. Source is
            // "SDK-" followed by this assembly's file version.
            var metaProfile = new LogFileMetadata
            {
                ApplicationKey = config.WebSvcApiKey,
                ClientAppVersion = config.ClientAppVersion,
                FileContent = fileContents,
                Checksum = checksum,
                CompressionType = CompressionType.GZIP.ToString(),
                FileType = fileType,
                UploadType = uploadType,
                GeoID = devProfile.OsProfile.GeoId,
                Manufacturer = devProfile.Manufacturer,
                Metadata = customMeta,
                Model = devProfile.Model,
                OsLanguage = devProfile.OsProfile.OsLanguage,
                OsSku = devProfile.OsProfile.OSSKU,
                OsVersion = devProfile.OsProfile.OsVersion,
                SerialNumber = devProfile.SerialNumber,
                ServiceTag = devProfile.ServiceTag,
                FileSizeInBytes = fileSize.ToString(),
                UFileSize = uFileSize.ToString(),
                DirectUploadTimeInMS = uploadTime > 0 ? uploadTime.ToString() : "NA",
                TimeSentUtc = DateTime.UtcNow.ToString("MM-dd-yyyy HH:mm:ss.fff"),
                Source = "SDK-" + FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion
            };

            return metaProfile;



        }

        /// <summary>
        /// ApplicationKey comes from sdkApiKey, and config is only checked for null. DeviceAppId is
        /// a new GUID on each call, so it differs between events from the same device. OobeDate is
        /// carried here but not in the log file metadata. EventValue holds the customMeta
        /// dictionary as given.
        /// </summary>
        public static SoftwareComplexEvent ToPlatinumMetadata(LogFileClientConfiguration config, DeviceProfile devProfile, Dictionary<string, string> customMeta, string sdkApiKey, string eventTag)
        {
            if (devProfile == null) throw new PreconditionException(nameof(devProfile), "Device profile is null");
            if (config == null) throw new PreconditionException(nameof(LogFileClientConfiguration), "Config is null");

            var metaProfile = new SoftwareComplexEvent
            {
                ApplicationKey = sdkApiKey,
                ApplicationVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion,
                DeviceAppId = Guid.NewGuid().ToString(),
                SerialNumber = devProfile.SerialNumber,
                ServiceTag = devProfile.ServiceTag,
                Manufacturer = devProfile.Manufacturer,
                Model = devProfile.Model,
                OobeDate = devProfile.OsProfile.OobeDate,
                OSSku = devProfile.OsProfile.OSSKU,
                GeoID = devProfile.OsProfile.GeoId,
                OsVersion = devProfile.OsProfile.OsVersion,
                OsLanguage = devProfile.OsProfile.OsLanguage,
                EventCreatedUtc = DateTime.UtcNow.ToString("MM-dd-yyyy HH:mm:ss.fff"),
                EventTag = eventTag,
                EventValue = customMeta
            };

            return metaProfile;
        }
    }
}
