using System.Management;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// Interface for TD WMI data helper
    /// </summary>
    public interface IWmiDataHelper
    {
		/// <summary>
		/// Gets/Sets the WMI registry key path
		/// </summary>
		string RegistrykeyPath{ get; set; }

        /// <summary>
        /// Uses WMI and get WMI properties
        /// </summary>
        /// <param name="wmiQuery">the WMI query string</param>
        /// <param name="wmiData">the WMI data</param>
        /// <returns>the wmi data</returns>
        string GetDataByWmiHelper(string wmiQuery, string wmiData);

        /// <summary>
        /// Gets the management object
        /// </summary>
		/// <param name="className">WMI class name</param>
        /// <returns>ManagementObject</returns>
        ManagementObject GetMngObj(string className);

		/// <summary>
        /// Reads registry key
        /// </summary>
        /// <param name="keyName">The key name.</param>
        /// <param name="defaultValue"> the default key value</param>
        /// <returns>The key value</returns>
        object GetRegistryValue(string keyName, object defaultValue);
    }
}
