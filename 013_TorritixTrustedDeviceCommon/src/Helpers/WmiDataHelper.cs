using System.Management;
using Microsoft.Win32;
using Torritix.Client.Framework.Common;
using Torritix.TrustedDevice.Common.Interfaces;

namespace Torritix.TrustedDevice.Common.Helpers
{
    /// <summary>
    /// Helper class to provide data from Wmi query to Trusted Device service
    /// </summary>
    public class WmiDataHelper : IWmiDataHelper
    {
        /// <summary>
        /// Get Wmi query string based on the WMIClass and the parameter data to be retrived
        /// </summary>
        /// <param name="wmiQuery">WMIClass query name</param>
        /// <param name="wmiData">data to be retrived</param>
        /// <returns>string</returns>
        public string GetDataByWmiHelper(string wmiQuery, string wmiData)
        {
            using (WmiHelper oWmiHelper = new WmiHelper(@"root\cimv2", wmiQuery, "."))
            {
                using (var oReturnCollection = oWmiHelper.Collection?.GetEnumerator())
                {
                    if (oReturnCollection?.MoveNext() == true)
                    {
                        // Only the first instance returned by the query is used; further instances
                        // are ignored.
                        return WmiHelper.GetProp(oReturnCollection.Current, wmiData);
                    }
                }
            }
            // Also reached when the collection is null or the query returns no instances.
            return string.Empty;
        }
        /// <summary>
        /// This function returns Management object.
        /// </summary>
        /// <param name="className">ManagementClass class name</param>
        /// <returns></returns>
        public  ManagementObject GetMngObj(string className)
        {
            // Stays null when the class has no non-null instances, which callers must check.
            ManagementObject mngObj = null;
            using (ManagementClass mngClassObj = new ManagementClass(className))
            {
                using (var obj = mngClassObj.GetInstances())
                {
                    foreach (ManagementObject o in obj)
                    {
                        if (o != null)
                        {
                            // The object is returned after the collection is disposed, so the
                            // caller owns and must dispose it.
                            mngObj = o;
                            break;
                        }
                    }
                    return mngObj;
                }
            }
        }

        /// <summary>
        /// This function will provide the registry keyvalue
        /// </summary>
        /// <param name="keyName">Key Name</param>
        /// <param name="defaultValue">Default value for given key</param>
        /// <returns>Returns Key value </returns>
        public object GetRegistryValue(string keyName,object defaultValue)
        {        
            // Registry.GetValue returns null when the key does not exist and the default when only
            // the value is missing.
            return Registry.GetValue(RegistrykeyPath, keyName, defaultValue);                 
        }
        /// <summary>
        /// Settable so the key path can be redirected, for example in tests.
        /// </summary>
        public string RegistrykeyPath { get; set; } = @"HKEY_LOCAL_MACHINE\SOFTWARE\TORRITIX\TrustedDevice";
    }
}
