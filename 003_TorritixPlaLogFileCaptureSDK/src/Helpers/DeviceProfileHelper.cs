/*
 * Collects a device's identity through Win32, registry and WMI calls: manufacturer, model, BIOS
 * serial number, product identifying number, OS version and SKU, geographic ID, UI language and
 * OOBE completion time. It returns that identity either freshly built or from a profile file
 * cached per API key. Registry reads go through a raw RegOpenKeyEx wrapper that tries the 64-bit
 * view before the 32-bit one. The cache paths read the file that FileHelper.RefreshDeviceProfile
 * writes. GetProfile falls back to BuildDeviceProfile, which throws WmiException when a required
 * WMI value is still empty after its retries.
 */
using System;
using System.Globalization;
using System.IO;
using System.Management;
using System.Runtime.InteropServices;
using System.Threading;
using Torritix.Pla.LogFile.Capture.SDK.Entities;
using Torritix.Pla.LogFile.Capture.SDK.Exceptions;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;

namespace Torritix.Pla.LogFile.Capture.SDK.Helpers
{
    public class DeviceProfileHelper
    {
        /// <summary>
        /// Passed to GetUserGeoID so the returned ID is a nation-level geographic location.
        /// </summary>
        private const int GEOCLASS_NATION = 16;
        /// <summary>
        /// Each WMI loop in BuildDeviceProfile throws once its failure count exceeds this. With 3,
        /// a property gets at most four attempts, run back to back with no delay.
        /// </summary>
        private const int MaxRetryCount = 3;

        [DllImport("kernel32.dll")]
        private static extern int GetUserGeoID(int geoId);

        [DllImport("Advapi32.dll", SetLastError = true)]
        private static extern int RegOpenKeyEx(UIntPtr hkey, string lpSubKey, uint ulOptions, KeyAccess samDesired, ref IntPtr phkResult);

        /// <summary>
        /// Access mask for RegOpenKeyEx. One read or write right is OR-ed with one WOW view flag,
        /// e.g. KeyRead | KeyWow6464Key gives 0x20119.
        /// </summary>
        [Flags]
        private enum KeyAccess : uint
        {
            KeyRead = 0x20019,
            KeyWrite = 0x20006,
            /// <summary>
            /// Indicates that an application on 64-bit Windows should operate on the 64-bit registry view.
            /// </summary>
            KeyWow6464Key = 0x0100,
            /// <summary>
            /// Indicates that an application on 64-bit Windows should operate on the 32-bit registry view.
            /// </summary>
            KeyWow6432Key = 0x0200
        }

        /// <summary>
        /// Inside this class this nested enum hides Microsoft.Win32.RegistryView, so the name here
        /// means this two-value type, which only chooses the WOW flag.
        /// </summary>
        private enum RegistryView
        {
            Registry64 = 0,
            Registry32 = 1
        }

        /// <summary>
        /// Opens a full registry path such as "HKEY_LOCAL_MACHINE\SOFTWARE\X" in the given view. It
        /// returns null for a null path, an unknown root name, a path with no backslash, or any
        /// nonzero status from RegOpenKeyEx.
        /// </summary>
        private static RegistryKey GetKeyFromKeyName(string keyName, RegistryView view, bool isWritable)
        {
            if (keyName == null) return default(RegistryKey);

            // The root name is the text before the first backslash, upper-cased with the invariant
            // culture so matching ignores case; for "HKEY_LOCAL_MACHINE\SOFTWARE\X", i is 18.
            var i = keyName.IndexOf('\\');
            var rootKeyName = i != -1 ? keyName.Substring(0, i).ToUpper(CultureInfo.InvariantCulture) : keyName.ToUpper(CultureInfo.InvariantCulture);
            UIntPtr rootKey = UIntPtr.Zero;

            // Maps the root name to the predefined Win32 HKEY handle value; an unmatched name
            // leaves rootKey at zero.
            switch (rootKeyName)
            {
                case "HKEY_CURRENT_USER":
                    rootKey = new UIntPtr(0x80000001);
                    break;
                case "HKEY_LOCAL_MACHINE":
                    rootKey = new UIntPtr(0x80000002);
                    break;
                case "HKEY_CLASSES_ROOT":
                    rootKey = new UIntPtr(0x80000000);
                    break;
                case "HKEY_USERS":
                    rootKey = new UIntPtr(0x80000003);
                    break;
                case "HKEY_PERFORMANCE_DATA":
                    rootKey = new UIntPtr(0x80000004);
                    break;
                case "HKEY_CURRENT_CONFIG":
                    rootKey = new UIntPtr(0x80000005);
                    break;
                case "HKEY_DYN_DATA":
                    rootKey = new UIntPtr(0x80000006);
                    break;
            }

            if (rootKey == UIntPtr.Zero)
                return default(RegistryKey);

            // A bare root name with no backslash is rejected rather than opened.
            if (i == -1 || i == keyName.Length)
                return default(RegistryKey);

            // Everything after the first backslash becomes the subkey, "SOFTWARE\X" in the
            // example.
            var subKeyName = keyName.Substring(i + 1, keyName.Length - i - 1);
            KeyAccess readOrWrite = isWritable ? KeyAccess.KeyWrite : KeyAccess.KeyRead;

            KeyAccess wow = view == RegistryView.Registry32 ? KeyAccess.KeyWow6432Key : KeyAccess.KeyWow6464Key;
            KeyAccess rorwWow = readOrWrite | wow;
            IntPtr key = IntPtr.Zero;
            // RegOpenKeyEx returns 0 on success and writes the opened handle into key.
            int ret = RegOpenKeyEx(rootKey, subKeyName, 0, rorwWow, ref key);
            if (ret == 0)
            {
                // ownsHandle true makes the SafeRegistryHandle, and so the RegistryKey, close the
                // native handle when disposed.
                return RegistryKey.FromHandle(new SafeRegistryHandle(key, true));
            }

            return default(RegistryKey);
        }

        /// <summary>
        /// Reads one value from the 64-bit view, and from the 32-bit view only if the key can't be
        /// opened in the 64-bit one. A missing key, a missing value or an exception (which is
        /// logged) all give null.
        /// </summary>
        private static object GetValue(string key, string valueName)
        {
            try
            {
                var regKey = GetKeyFromKeyName(key, RegistryView.Registry64, false) ?? GetKeyFromKeyName(key, RegistryView.Registry32, false);

                if (regKey != null)
                {
                    return regKey.GetValue(valueName);
                }
            }
            catch (Exception e)
            {
                SDKLogger.Error("Error retrieving registry value", e);
            }

            return null;
        }

        /// <summary>
        /// Reads the binary OOBE EndTimeStamp value as a SYSTEMTIME and returns it as a UTC
        /// "yyyy-MM-dd HH:mm:ss.fff" string, or null if the value is absent or can't be read.
        /// </summary>
        private static string GetOobeCompleteDate()
        {
            string utcDate = null;
            try
            {
                // The cast throws if the stored value is not a byte array; the catch below turns
                // that into a logged null result.
                var endTimeStampBytes = (byte[])GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\OOBE\Stats", "EndTimeStamp");
                if (endTimeStampBytes != null)
                {
                    var systemTime = new SYSTEMTIME();
                    // Only the struct's size, 16 bytes, is copied: a shorter array makes
                    // Marshal.Copy throw, and any extra bytes are ignored.
                    int sizeofSystemTime = Marshal.SizeOf(systemTime);
                    IntPtr unmanagedPointer = Marshal.AllocHGlobal(sizeofSystemTime);
                    Marshal.Copy(endTimeStampBytes, 0, unmanagedPointer, sizeofSystemTime);
                    systemTime = (SYSTEMTIME)Marshal.PtrToStructure(unmanagedPointer, systemTime.GetType());

                    // DayOfWeek is not used. An out-of-range field makes the DateTime constructor
                    // throw, which is logged.
                    var date = new DateTime(systemTime.Year, systemTime.Month, systemTime.Day, systemTime.Hour, systemTime.Minute,
                        systemTime.Second, systemTime.Milliseconds);
                    // The DateTime has Unspecified kind, so ToUniversalTime treats it as local
                    // time and shifts it by the local UTC offset.
                    utcDate = date.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss.fff");
                }
            }
            catch (Exception e)
            {
                SDKLogger.Error("Error getting OOBE Complete date", e);
            }
            return utcDate;
        }

        /// <summary>
        /// Sequential layout of eight 16-bit fields in the Win32 SYSTEMTIME order, so the raw
        /// registry bytes map field by field.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        struct SYSTEMTIME
        {
            [MarshalAs(UnmanagedType.U2)]
            internal short Year;
            [MarshalAs(UnmanagedType.U2)]
            internal short Month;
            [MarshalAs(UnmanagedType.U2)]
            internal short DayOfWeek;
            [MarshalAs(UnmanagedType.U2)]
            internal short Day;
            [MarshalAs(UnmanagedType.U2)]
            internal short Hour;
            [MarshalAs(UnmanagedType.U2)]
            internal short Minute;
            [MarshalAs(UnmanagedType.U2)]
            internal short Second;
            [MarshalAs(UnmanagedType.U2)]
            internal short Milliseconds;
        }

        /// <summary>
        /// Returns the cached device section when the cache file is younger than the threshold,
        /// e.g. saved 600 s ago with a threshold of 3600 gives the cached copy. If the file is
        /// missing, it asks FileHelper to refresh it and reads again. A stale or unreadable
        /// existing file, a refresh that still yields nothing, or checkProfileCache false all end
        /// in BuildDeviceProfile, which does not write the cache.
        /// </summary>
        internal static DeviceProfile GetProfile(string folderPath, string apiKey, bool checkProfileCache, int ProfileRefreshThresholdInSeconds = SDKConstants.ProfileRefreshThresholdInSeconds)
        {
            LogFileProfile logFileProfile = null;

            if (checkProfileCache)
            {

                var folder = FileHelper.GetFolderPath(folderPath, apiKey);
                string filePath = FileHelper.GetFilePath(folder, (int)ProfileType.DeviceProfile);

                if (File.Exists(filePath))
                {
                    logFileProfile = FileHelper.GetLogFileProfileFromFile(filePath);
                    if (logFileProfile != null)
                    {
                        // DateTime.Parse throws on a malformed stored timestamp, and this method
                        // does not catch it.
                        var lastSavedDateTime2 = DateTime.Parse(logFileProfile.lastSavedDateTime);
                        if ((DateTime.UtcNow - lastSavedDateTime2).TotalSeconds < ProfileRefreshThresholdInSeconds)
                        {
                            return logFileProfile.Device;
                        }
                    }
                }
                else
                {
                    FileHelper.RefreshDeviceProfile(folderPath, apiKey, ProfileRefreshThresholdInSeconds);
                    logFileProfile = FileHelper.GetLogFileProfileFromFile(filePath);
                    if (logFileProfile != null)
                        return logFileProfile.Device;
                }
            }

            return BuildDeviceProfile();
        }

        /// <summary>
        /// Works like GetProfile but returns the whole LogFileProfile and never builds one in
        /// memory. A stale cache, an unreadable file or checkProfileCache false all lead to
        /// RefreshDeviceProfile and a reread, so the result is null if the file still can't be
        /// read.
        /// </summary>
        internal static LogFileProfile GetLogFileProfile(string folderPath, string apiKey, bool checkProfileCache, int ProfileRefreshThresholdInSeconds = SDKConstants.ProfileRefreshThresholdInSeconds)
        {
            LogFileProfile logFileProfile = null;

            // The path is computed before the cache check because the fallback at the end rereads
            // this same file.
            var folder = FileHelper.GetFolderPath(folderPath, apiKey);
            string filePath = FileHelper.GetFilePath(folder, (int)ProfileType.DeviceProfile);
            if (checkProfileCache)
            {
                if (File.Exists(filePath))
                {
                    logFileProfile = FileHelper.GetLogFileProfileFromFile(filePath);
                    if (logFileProfile != null)
                    {
                        var lastSavedDateTime2 = DateTime.Parse(logFileProfile.lastSavedDateTime);
                        if ((DateTime.UtcNow - lastSavedDateTime2).TotalSeconds < ProfileRefreshThresholdInSeconds)
                        {
                            return logFileProfile;
                        }
                    }
                }
                else
                {
                    FileHelper.RefreshDeviceProfile(folderPath, apiKey, ProfileRefreshThresholdInSeconds);
                    logFileProfile = FileHelper.GetLogFileProfileFromFile(filePath);
                    if (logFileProfile != null)
                        return logFileProfile;
                }
            }

            // Also reached when the file was missing and the first refresh produced nothing, so in
            // that case the refresh runs a second time.
            FileHelper.RefreshDeviceProfile(folderPath, apiKey, ProfileRefreshThresholdInSeconds);
            logFileProfile = FileHelper.GetLogFileProfileFromFile(filePath);
            return logFileProfile;
        }

        /// <summary>
        /// Builds a profile from live calls in a fixed order: geo ID, computer system, BIOS serial,
        /// product identifying number, OS, UI language, OOBE date. Failures for geo ID, language
        /// and OOBE date are only logged. Each of the four WMI steps throws WmiException after its
        /// retries, so the caller gets either the full hardware identity or an exception.
        /// </summary>
        internal static DeviceProfile BuildDeviceProfile()
        {
            var infoFound = false;
            var retryCount = 0;
            DeviceProfile deviceProfile = new DeviceProfile();
            deviceProfile.OsProfile = new OsProfile();

            try
            {
                // GetUserGeoID returns an integer geographic ID, which is stored as its decimal
                // string.
                deviceProfile.OsProfile.GeoId = GetUserGeoID(GEOCLASS_NATION).ToString();
            }
            catch (Exception e)
            {
                SDKLogger.Error("Getting GeoId", e);
            }

            var wmiQuery = new SelectQuery("SELECT * FROM Win32_ComputerSystem");
            var wmiQuerySerialNumber = new SelectQuery("SELECT SerialNumber FROM Win32_BIOS");
            var wmiQueryServiceTag = new SelectQuery("SELECT IdentifyingNumber FROM Win32_ComputerSystemProduct");
            var wmiQueryOsVersion = new SelectQuery("SELECT * FROM Win32_OperatingSystem");

            // Loops until both Manufacturer and Model are non-empty. A missing property makes
            // ToString throw, which is logged and counted as a failed attempt.
            while (!infoFound)
            {
                try
                {
                    using (var searcher = new ManagementObjectSearcher(wmiQuery))
                    {
                        // If the query returns several rows, the last row's values win.
                        foreach (ManagementObject wmiObject in searcher.Get())
                        {
                            // Get loads the instance's properties before they are read.
                            wmiObject.Get();
                            deviceProfile.Manufacturer = wmiObject["Manufacturer"].ToString();
                            deviceProfile.Model = wmiObject["Model"].ToString();
                        }
                    }
                }
                catch (Exception e)
                {
                    // Logs whatever values were gathered so far, which shows which of the two was
                    // missing.
                    SDKLogger.Error(string.Format("{0}|{1}", deviceProfile.Manufacturer, deviceProfile.Model), e);
                }

                if (string.IsNullOrEmpty(deviceProfile.Manufacturer) || string.IsNullOrEmpty(deviceProfile.Model))
                {
                    infoFound = false;
                    retryCount++;
                }
                else
                {
                    infoFound = true;
                }

                // On the fourth empty attempt retryCount reaches 4, which exceeds MaxRetryCount of
                // 3, so the throw happens then.
                if (!infoFound && retryCount > MaxRetryCount)
                {
                    throw new WmiException("Failed to retrieve device profile details. Manufacturer detail is null");
                }
            }


            // The counters are reset so each WMI step gets its own retry budget.
            infoFound = false;
            retryCount = 0;

            while (!infoFound)
            {
                //Serial Number
                var wmiQuerySN = wmiQuerySerialNumber;
                try
                {
                    using (var searcherSN = new ManagementObjectSearcher(wmiQuerySN))
                    {
                        foreach (var wmiObject in searcherSN.Get())
                        {
                            // A null SerialNumber makes ToString throw, which is caught below and
                            // counted as a failed attempt.
                            deviceProfile.SerialNumber = wmiObject["SerialNumber"].ToString();
                        }
                    }
                }
	            catch (Exception e)
	            {
		            SDKLogger.Error(e);
	            }

                if (string.IsNullOrEmpty(deviceProfile.SerialNumber))
                {
                    infoFound = false;
                    retryCount++;
                }
                else
                {
                    infoFound = true;
                }

                if (!infoFound && retryCount > MaxRetryCount)
                {
                    throw new WmiException("Failed to retrieve device profile detail. Device Serial number is null");
                }

            }


            //Service Tag
            infoFound = false;
            retryCount = 0;


            while (!infoFound)
            {
                var wmiQueryST = wmiQueryServiceTag;
                try
                {
                    using (var searcherST = new ManagementObjectSearcher(wmiQueryST))
                    {
                        foreach (var wmiObject in searcherST.Get())
                        {
                            // This step casts instead of calling ToString, so a null
                            // IdentifyingNumber leaves ServiceTag null without an exception; an
                            // empty result still counts as a failure.
                            deviceProfile.ServiceTag = (string)wmiObject["IdentifyingNumber"];
                        }
                    }
	            }
	            catch (Exception e)
	            {
		            SDKLogger.Error(e);
	            }

                if (string.IsNullOrEmpty(deviceProfile.ServiceTag))
                {
                    infoFound = false;
                    retryCount++;
                }
                else
                {
                    infoFound = true;
                }

                if (!infoFound && retryCount > MaxRetryCount)
                {
                    throw new WmiException("Failed to retrieve device profile details. Device service tag is null");
                }

            }

            //OS Version

            infoFound = false;
            retryCount = 0;


            while (!infoFound)
            {
                var wmiQueryOS = wmiQueryOsVersion;
                try
                {
                    using (var searcherOS = new ManagementObjectSearcher(wmiQueryOS))
                    {
                        foreach (ManagementObject wmiObject in searcherOS.Get())
                        {
                            wmiObject.Get();
                            deviceProfile.OsProfile.OsVersion = wmiObject["Version"].ToString();
                            deviceProfile.OsProfile.OSSKU = wmiObject["OperatingSystemSKU"].ToString();
                        }
                    }
                }
                catch (Exception e)
                {
                    SDKLogger.Error(string.Format("{0}|{1}", deviceProfile.OsProfile.OsVersion, deviceProfile.OsProfile.OSSKU), e);
                }

                // Either Version or SKU is enough: this step retries only while both are empty.
                if (string.IsNullOrEmpty(deviceProfile.OsProfile.OsVersion) && string.IsNullOrEmpty(deviceProfile.OsProfile.OSSKU))
                {
                    infoFound = false;
                    retryCount++;
                }
                else
                {
                    infoFound = true;
                }

                if (!infoFound && retryCount > MaxRetryCount)
                {
                    throw new WmiException("Failed to retrieve device profile derails. Device OS detail is null");
                }

            }

            try
            {
                // Stores a culture name such as "en-US"; the invariant UI culture gives an empty
                // name.
                deviceProfile.OsProfile.OsLanguage = Thread.CurrentThread.CurrentUICulture.Name;
            }
            catch (Exception e)
            {
                SDKLogger.Error(e);
            }

            try
            {
                // GetOobeCompleteDate catches its own errors, so OobeDate can be null in a
                // returned profile.
                deviceProfile.OsProfile.OobeDate = GetOobeCompleteDate();
            }
            catch (Exception e)
            {
                SDKLogger.Error("Oobe date exception", e);
            }

            return deviceProfile;

        }


    }

}
