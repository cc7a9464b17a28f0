/*
 * Manages the SDK's on-disk state: a per-install device application id, XML-serialized device and
 * error profiles stored in a per-key subfolder, cleanup of dated log folders, write-access probes,
 * and gzip packaging of XML files. Public entry points such as RefreshDeviceProfile and
 * SaveErrorProfile first resolve and probe the folder through GetFolderPath, then pick a file name
 * by profile type and read or write it. Reads and writes of the same profile kind share one static
 * lock, so within the process a reader never overlaps a writer of that file. Most failures are
 * logged through SDKLogger and swallowed, so callers usually see null or false rather than an
 * exception.
 */
using Torritix.Pla.LogFile.Capture.SDK.Entities;
using Torritix.Pla.LogFile.Capture.SDK.Exceptions;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Torritix.Pla.LogFile.Capture.SDK.Helpers
{
    internal class FileHelper
    {
        /// <summary>
        /// Default profile age limit in seconds: 172800 / 3600 = 48 hours.
        /// </summary>
        private const int DEFAULT_ProfileExpiration = 172800;
        private static object _profileLock = new object();
        private static object _errorProfileLock = new object();
        private static object _deviceAppLock = new object();
        private static object _writeLock = new object();
        /// <summary>
        /// Names of dated log folders are eight digits, month then day then four-digit year,
        /// matched exactly by DeleteEmptyFolders.
        /// </summary>
        internal static string Date_Folder_Format = "MMddyyyy";

        /// <summary>
        /// Formats a byte count as kilobytes with two decimals in the current culture, e.g. 1536
        /// gives 1536 / 1024 = 1.5, shown as "1.50".
        /// </summary>
        internal static string ConvertBytesToKilobytes(Int64 bytes)
        {
            if (bytes > 0)
            {
                return (bytes / 1024F).ToString("n2");
            }
            // Zero and negative counts skip the division and come back as the plain integer text,
            // e.g. -5 gives "-5".
            return bytes.ToString();
        }

        /// <summary>
        /// Checks if the registry file is present on the device or not
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        internal static bool FileExists(string filePath)
        {
            return File.Exists(filePath);
        }

        internal static bool DirectoryExists(string path)
        {
            return Directory.Exists(path);
        }

        /// <summary>
        /// Returns the Guid stored on the first line of the file, or creates, persists and returns
        /// a new one when the file is missing, empty or its first line is not a Guid.
        /// </summary>
        internal static Guid GetDeviceApplicationIdFromFile(string filePath)
        {
            Guid result = Guid.Empty;
            var hasValidId = false;
            // The lock makes the read-then-maybe-write sequence atomic within the process, so two
            // callers cannot each generate and write a different id.
            lock (_deviceAppLock)
            {
                if (System.IO.File.Exists(filePath))
                {
                    string[] goodKeys = System.IO.File.ReadAllLines(filePath);
                    if (goodKeys.Length > 0)
                    {
                        try
                        {
                            result = new Guid(goodKeys[0]);
                            // When the first line does not parse as a Guid, a new id is
                            // generated and the file is overwritten.
                            hasValidId = true;
                        }
                        catch (Exception)
                        {
                            hasValidId = false;
                        }
                    }
                }

                if (!hasValidId)
                {
                    result = Guid.NewGuid();
                    var reginfo = new FileInfo(filePath);
                    // The parent directory is created first so the write cannot fail on a missing
                    // folder on first run.
                    SecureFileHelper.CreateSecureDirectory(reginfo.Directory.FullName);
                    SecureFileHelper.WriteAllTextSecure(filePath, result.ToString());
                }
            }
            return result;
        }

        internal static void SaveSettings(LogFileProfile settings, string path)
        {
            // Shares _profileLock with GetLogFileProfileFromFile so a read cannot see this file
            // half-written by another thread.
            lock (_profileLock)
            {
                var reginfo = new FileInfo(path);
                SecureFileHelper.CreateSecureDirectory(reginfo.Directory.FullName);
                XmlSerializer xs = new XmlSerializer(typeof(LogFileProfile));

                using (FileStream fs = SecureFileHelper.CreateSecureFile(path))
                {
                    xs.Serialize(fs, settings);
                    fs.Close();
                }
            }
        }

        internal static void SaveErrorProfile(ShutdownPolicy errorPolicy, string path)
        {
            // Shares _errorProfileLock with GetErrorProfileFromFile for the same reason as the
            // device profile lock.
            lock (_errorProfileLock)
            {
                var reginfo = new FileInfo(path);
                SecureFileHelper.CreateSecureDirectory(reginfo.Directory.FullName);
                XmlSerializer xs = new XmlSerializer(typeof(ShutdownPolicy));

                using (FileStream fs = SecureFileHelper.CreateSecureFile(path))
                {
                    xs.Serialize(fs, errorPolicy);
                    fs.Close();
                }
            }
        }

        /// <summary>
        /// Builds a fresh device profile stamped with the current UTC time and writes it to the
        /// given path; exceptionMsg records the step reached so the log shows where a failure
        /// happened. Errors are logged, not thrown, and the result is null only if building failed
        /// before the profile object was created.
        /// </summary>
        private static LogFileProfile BuildAndSaveProfile(string profileFilePath)
        {
            var exceptionMsg = string.Empty;
            LogFileProfile profile = null;
            try
            {
                exceptionMsg = "Build valid device profile";
                var device = DeviceProfileHelper.BuildDeviceProfile();

                exceptionMsg = "Build Settings";
                profile = new LogFileProfile
                {
                    Device = device,
                    lastSavedDateTime = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff")
                };

                exceptionMsg = "Save Settings File";
                DirectoryInfo dirInfo = SecureFileHelper.CreateSecureDirectory(Path.GetDirectoryName(profileFilePath));
                if (dirInfo == null)
                    throw new LogFileClientException("Failed to create directory in configured path");
                SaveSettings(profile, profileFilePath);
                SDKLogger.Info("Refreshed Device profile");
            }
            catch (WmiException ex)
            {
                SDKLogger.Error("Building Device Profile: WMI exception", ex);
            }
            catch (Exception ex)
            {
                SDKLogger.Error("Building Device Profile:" + exceptionMsg, ex);
            }
            return profile;
        }

        internal static int GetProfileRefreshThresholdInSeconds()
        {
            return DEFAULT_ProfileExpiration;
        }

        /// <exception cref="DirectoryNotFoundException"></exception>
        internal static string GetFolderPath(string folderPath, string apiKey)
        {
            bool checkPath = false;
            string filePath = folderPath + Path.DirectorySeparatorChar + GetSubFolderName(apiKey);
            checkPath = CheckPath(filePath);

            if (!checkPath)
            {
                // The inner AccessViolationException carries the same message as the outer
                // DirectoryNotFoundException.
                throw new DirectoryNotFoundException("Folder Path (" + filePath + ") not accessible", new AccessViolationException("Folder Path(" + filePath + ") not accessible"));
            }
            return filePath;
        }

        /// <summary>
        /// When the profile type is unknown GetFileName yields null, which string concatenation
        /// treats as empty, so the result ends with the separator.
        /// </summary>
        internal static string GetFilePath(string folderPath, int profileType)
        {
            return folderPath + Path.DirectorySeparatorChar + GetFileName(profileType);
        }

        /// <summary>
        /// Rebuilds the device profile file when it is missing, cannot be deserialized, or is older
        /// than the threshold. With the default of 172800 seconds, a profile saved 50 hours ago
        /// (180000 seconds) is rebuilt, while one saved 10 hours ago is kept.
        /// </summary>
        public static void RefreshDeviceProfile(string path, string apiKey, int ProfileRefreshThresholdInSeconds = DEFAULT_ProfileExpiration)
        {
            var exceptionMsg = string.Empty;
            try
            {
                string folderPath = GetFolderPath(path, apiKey);
                string filePath = GetFilePath(folderPath, (int)ProfileType.DeviceProfile);

                exceptionMsg = "Check if Settings file exists";
                if (FileExists(filePath))
                {
                    exceptionMsg = "Get Settings File Data";

                    // A corrupt file is deleted inside GetLogFileProfileFromFile and null comes
                    // back, which routes to the rebuild branch below.
                    LogFileProfile logFileProfileData = GetLogFileProfileFromFile(filePath);

                    if (logFileProfileData != null)
                    {
                        DateTime lastModifiedDateTime = DateTime.Parse(logFileProfileData.lastSavedDateTime);
                        if ((DateTime.UtcNow - lastModifiedDateTime).TotalSeconds > ProfileRefreshThresholdInSeconds)
                        {
                            BuildAndSaveProfile(filePath);
                        }
                    }
                    else
                    {
                        BuildAndSaveProfile(filePath);
                    }
                }
                else
                {
                    BuildAndSaveProfile(filePath);
                }
            }
            catch (Exception ex)
            {
                // Every failure, including an inaccessible folder or an unparsable timestamp, is
                // logged and swallowed so profile refresh never reaches the caller.
                SDKLogger.Error("Refresh Device Profile : " + exceptionMsg, ex);
            }
        }

        /// <summary>
        /// Every branch ends by writing errorPolicy to the error profile file, so after success the
        /// file always holds the given policy. Reading the existing file first can delete it if it
        /// does not deserialize.
        /// </summary>
        public static void SaveErrorProfile(string path, string apiKey, ShutdownPolicy errorPolicy)
        {
            var exceptionMsg = string.Empty;
            try
            {
                string folderPath = GetFolderPath(path, apiKey);
                string filePath = GetFilePath(folderPath, (int)ProfileType.ErrorProfile);


                exceptionMsg = "Check if Error profile file exists";
                if (FileExists(filePath))
                {
                    exceptionMsg = "Get Error profile Data";
                    ShutdownPolicy errorPolicyData = GetErrorProfileFromFile(filePath);

                    if (errorPolicyData != null && errorPolicyData.HasExpired == true)
                    {
                        SaveErrorProfile(errorPolicy, filePath);
                    }

                    else
                    {
                        SaveErrorProfile(errorPolicy, filePath);
                    }
                }
                else
                {
                    SaveErrorProfile(errorPolicy, filePath);
                }
            }
            catch (Exception ex)
            {
                SDKLogger.Error("Refresh Error Policy : " + exceptionMsg, ex);
                // Unlike the refresh path, failures here are rethrown after logging, so callers
                // must handle them.
                throw;
            }
        }

        /// <summary>
        /// Deletes the error profile for the key if present; errors, including an inaccessible
        /// folder, are only logged.
        /// </summary>
        public static void RemoveErrorProfile(string path, string apiKey)
        {
            var exceptionMsg = string.Empty;
            try
            {
                string folderPath = GetFolderPath(path, apiKey);
                string filePath = GetFilePath(folderPath, (int)ProfileType.ErrorProfile);

                exceptionMsg = "Check if Error profile file exists";
                if (FileExists(filePath))
                {
                    File.Delete(filePath);
                }
            }
            catch (Exception ex)
            {
                SDKLogger.Error("Remove Error Policy : " + exceptionMsg, ex);
            }
        }

        internal static string GetSubFolderName(string apiKey)
        {
            return apiKey;
        }

        /// <summary>
        /// Maps a ProfileType value to its fixed XML file name, or null for any other value.
        /// </summary>
        private static string GetFileName(int profileType)
        {
            if (profileType == (int)ProfileType.DeviceProfile)
                return "LogFileProfile.xml";
            else if (profileType == (int)ProfileType.ErrorProfile)
                return "ErrorProfile.xml";


            return null;
        }


        /// <summary>
        /// Returns false on any exception, so a folder that cannot be created and one that cannot
        /// be written are reported the same way.
        /// </summary>
        private static bool CheckPath(string path)
        {
            try
            {
                SecureFileHelper.CreateSecureDirectory(path);
                return CheckPathAccess(path);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Deserializes a LogFileProfile; on any failure, such as a missing file or malformed XML,
        /// the file is deleted and null is returned, letting the caller rebuild it.
        /// </summary>
        internal static LogFileProfile GetLogFileProfileFromFile(string path)
        {
            LogFileProfile result = null;

            lock (_profileLock)
            {
                try
                {
                    XmlSerializer ser = new XmlSerializer(typeof(LogFileProfile));
                    using (StreamReader reader = new StreamReader(path))
                    {
                        result = (LogFileProfile)ser.Deserialize(reader);
                        reader.Close();
                    }
                }
                catch (Exception)
                {
                    File.Delete(path);
                }
            }
            return result;
        }


        /// <summary>
        /// Same read-or-delete behaviour as GetLogFileProfileFromFile, for ShutdownPolicy files
        /// under the error profile lock.
        /// </summary>
        internal static ShutdownPolicy GetErrorProfileFromFile(string path)
        {
            ShutdownPolicy result = null;

            lock (_errorProfileLock)
            {
                try
                {
                    XmlSerializer ser = new XmlSerializer(typeof(ShutdownPolicy));
                    using (StreamReader reader = new StreamReader(path))
                    {
                        result = (ShutdownPolicy)ser.Deserialize(reader);
                        reader.Close();
                    }
                }
                catch (Exception)
                {
                    File.Delete(path);
                }
            }
            return result;
        }

        /// <summary>
        /// Deletes each named file relative to filePath; failures on one file are ignored so the
        /// remaining files are still attempted.
        /// </summary>
        internal static void DeleteFiles(string filePath, List<string> deletionlist)
        {
            foreach (string file in deletionlist)
            {
                try
                {
                    FileInfo fileinfo = new FileInfo(filePath + Path.DirectorySeparatorChar + file);
                    if (fileinfo.Exists)
                    {
                        File.Delete(filePath + Path.DirectorySeparatorChar + file);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Removes direct subfolders whose name parses exactly in Date_Folder_Format, whose date is
        /// at least one day before today in UTC, and which hold no files. A folder named for today
        /// differs by zero days and is kept; yesterday's differs by one and qualifies; a folder
        /// like "logs" fails to parse and is skipped.
        /// </summary>
        internal static void DeleteEmptyFolders(string filePath)
        {
            var directory = new DirectoryInfo(filePath);
            var folders = directory.GetDirectories().ToList();
            foreach (var folder in folders)
            {
                try
                {
                    DateTime logDate;
                    var parseResult = DateTime.TryParseExact(folder.Name, Date_Folder_Format, CultureInfo.InvariantCulture, DateTimeStyles.None, out logDate);
                    if (parseResult && (DateTime.UtcNow.Date - logDate.Date) >= new TimeSpan(01, 00, 00, 00))
                    {
                        var delFolder = new DirectoryInfo(filePath + Path.DirectorySeparatorChar + folder.Name);
                        if (delFolder.Exists)
                        {
                            // GetFiles counts only files directly inside; a folder that still has
                            // subfolders makes the non-recursive Directory.Delete throw, which the
                            // empty catch absorbs.
                            if (delFolder.GetFiles().Count() <= 0)
                            {
                                Directory.Delete(filePath + Path.DirectorySeparatorChar + folder.Name);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Proves write access by creating a small file and deleting it again; the Guid name keeps
        /// concurrent probes in the same folder from colliding.
        /// </summary>
        internal static bool CheckPathAccess(string path)
        {
            try
            {
                string filePath = path + Path.DirectorySeparatorChar + (Guid.NewGuid()) + ".txt";
                SecureFileHelper.WriteAllTextSecure(filePath, "test");
                File.Delete(filePath);
                return true;
            }
            catch (Exception ex)
            {
                SDKLogger.Error("Path access error", ex);
                return false;
            }
        }

        /// <summary>
        /// Loads an XML file and returns its re-serialized text (OuterXml) as UTF-8,
        /// gzip-compressed, or null when the file is missing or any step fails.
        /// </summary>
        internal static byte[] GetCompressedXmlFile(string filePath)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                // Clearing the resolver stops the loader from fetching external DTDs or entities
                // referenced by the file.
                doc.XmlResolver = null;
                if (FileExists(filePath))
                {
                    doc.Load(filePath);
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        // leaveOpen is true so memoryStream survives disposal of the gzip stream;
                        // disposing it first is what flushes the final compressed block and footer
                        // before ToArray reads the buffer.
                        using (GZipStream zipStream = new GZipStream(memoryStream, CompressionMode.Compress, true))
                        {
                            zipStream.Write(Encoding.UTF8.GetBytes(doc.OuterXml), 0, Encoding.UTF8.GetBytes(doc.OuterXml).Length);
                        }
                        return memoryStream.ToArray();
                    }
                }
                else
                {
                    SDKLogger.Error(string.Format("File cannot be accesed access:{0}", filePath));
                }

            }
            catch (Exception ex)
            {
                SDKLogger.Error("File access error", ex);
            }
            return null;

        }


    }
}
