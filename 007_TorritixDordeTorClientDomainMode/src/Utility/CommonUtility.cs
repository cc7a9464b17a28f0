using System;
using System.Linq;
using System.Management;

namespace Torritix.DordeTor.Client.DomainModel.Utility
{
    /// <summary>
    /// Device form factor and power state.
    /// </summary>
    public static class CommonUtility
    {
        private static readonly string[] PortableTypes = { "Laptop", "Notebook" };

        /// <summary>
        /// True when the device's type names a portable computer.
        /// </summary>
        public static bool CheckIsDeviceIsLaptop(DeviceDetails deviceDetails)
        {
            return PortableTypes.Any(type => string.Equals(type, deviceDetails?.Type, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The first battery's Win32_Battery status (2 = on AC power), charge left in percent,
        /// estimated run time in minutes and status text; all zero and null without a battery.
        /// Windows only (WMI).
        /// </summary>
        public static (int batteryStatus, int chargeRemaining, int runTime, string status) getBatteryStatus()
        {
            using var searcher = new ManagementObjectSearcher("SELECT BatteryStatus, EstimatedChargeRemaining, EstimatedRunTime, Status FROM Win32_Battery");
            foreach (ManagementBaseObject battery in searcher.Get())
            {
                return (Convert.ToInt32(battery["BatteryStatus"]), Convert.ToInt32(battery["EstimatedChargeRemaining"]),
                    Convert.ToInt32(battery["EstimatedRunTime"]), Convert.ToString(battery["Status"]));
            }

            return (0, 0, 0, null);
        }
    }
}
