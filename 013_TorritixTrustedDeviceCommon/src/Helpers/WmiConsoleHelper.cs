using System;
using System.Linq;
using System.Management;
using Microsoft.Win32;
using Torritix.Client.Framework.Common;
using Torritix.TrustedDevice.Common.Interfaces;

namespace Torritix.TrustedDevice.Common.Helpers
{
    /// <summary>
    /// Helper class to provide data from Wmi query to DordeTor UI interface 
    /// </summary>
    public class WmiConsoleHelper
    {
        //Private class objects
        private readonly IWmiDataHelper _wmiDataHelper;

        /// <summary>
        /// Constructor to initialize wmi abstraction helper class
        /// </summary>
        public WmiConsoleHelper()
        {
            _wmiDataHelper = new WmiDataHelper();
        }

        /// <summary>
        /// This function will provide OS version
        /// </summary>
        /// <returns>String format os version</returns>
        public string GetOsVersion()
        {
            using var obj = _wmiDataHelper.GetMngObj("Win32_OperatingSystem");
            // Returns null rather than empty when the instance exists but has no Version value,
            // because "as string" yields null for a missing property.
            return (obj != null) ? obj["Version"] as string : string.Empty;
        }
        /// <summary>
        /// This function gets the computer's service tag
        /// </summary>
        /// <returns>Service tag of computer</returns>
        public string GetServiceTag()
        {
            // Returns whatever the helper gives, which is an empty string when the WMI query
            // finds no instance.
            return _wmiDataHelper.GetDataByWmiHelper("Win32_BIOS", "SerialNumber");
        }

        /// <summary>
        /// This function will provide client System model 
        /// </summary>
        /// <returns>String format system model</returns>
        public string GetSystemModel()
        {
            // Takes the Model property of the first Win32_ComputerSystem instance, or an empty
            // string when there is none.
            return _wmiDataHelper.GetDataByWmiHelper("Win32_ComputerSystem", "Model");
        }

        /// <summary>
        /// Returns the computer Name property of Win32_ComputerSystem, not the model, despite the
        /// method name.
        /// </summary>
        public string GetModelID()
        {
            return _wmiDataHelper.GetDataByWmiHelper("Win32_ComputerSystem", "Name");
        }
        /// <summary>
        /// This function provides the system processor
        /// </summary>
        /// <returns>Returns string containing Processor details</returns>
        public string GetProcessor()
        {
            // On machines with several processors only the first instance is read.
            return _wmiDataHelper.GetDataByWmiHelper("Win32_Processor", "Name");
        }
        /// <summary>
        /// This function will provide the application version from the registry
        /// </summary>
        /// <param name="IsValid">False when the stored value is not a valid version</param>
        /// <returns>Returns the version, or the Base64 form of an invalid value </returns>
        public string GetApplicationVersion(out bool IsValid)
        {
            IsValid = true;
            // Passing null as the default means a missing value or a missing key gives null and
            // this method returns an empty string.
            var version = _wmiDataHelper.GetRegistryValue("Version", null);
            if (version != null)
            {
                // Version.TryParse needs two to four numeric parts, so "5" fails and "5.2.1"
                // passes.
                if (System.Version.TryParse(version.ToString(), out Version result))
                    return result.ToString();
                else
                {
                    IsValid = false;
                    // The raw text is Base64 encoded, so "abc" becomes "YWJj", letting the caller
                    // log or send it without further escaping.
                    return Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(version.ToString()));
                }
            }
            return string.Empty;
        }
        public string GetLastBootTime()
        {
            DateTime LastBootTime = DateTime.MinValue;
            // The WMI value is a DMTF datetime string; an empty string from a failed query is
            // passed straight to the converter.
            LastBootTime = ManagementDateTimeConverter.ToDateTime(_wmiDataHelper.GetDataByWmiHelper("Win32_OperatingSystem", "LastBootUpTime"));
            return FormatLastBootTime(LastBootTime);
        }
        /// <summary>
        /// This function will format the last boot time
        /// </summary>
        /// <returns>Last Boot Time</returns>
        private static string FormatLastBootTime(DateTime LastBootTime)
        {
            // Twelve-hour clock with AM/PM, for example 09:05 PM on 03/14/25, using the current
            // culture.
            var time = LastBootTime.ToString("hh:mm" + " tt");
            var date = LastBootTime.ToString("MM/dd/yy");
            time += " on " + date;
            return time;
        }

        /// <summary>
        /// Check for any pending reboot state if available in registry
        /// </summary>
        /// <returns>Return reboot pending status</returns>
        public bool GetRebootPending()
        {
            // The mere presence of this key marks a pending restart; its values are not read.
            using (var componentBasedServicingKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Component Based Servicing\RebootPending"))           
                if (componentBasedServicingKey != null)
                    return true;            

            // Windows Update signals a required restart by creating this key, so presence alone is
            // enough.
            using (var windowsUpdateKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\WindowsUpdate\Auto Update\RebootRequired"))
                if (windowsUpdateKey != null)
                    return true;

            // Pending file renames are applied at the next start, so any entry counts as a pending
            // restart; an empty array does not.
            using (var sessionManagerKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\Session Manager"))
                if (sessionManagerKey != null)
                    if ((sessionManagerKey.GetValue("PendingFileRenameOperations") as string[])?.Length > 0)
                        return true;

            // Reached only when none of the three registry indicators is present.
            return false;
        }
    }
}
