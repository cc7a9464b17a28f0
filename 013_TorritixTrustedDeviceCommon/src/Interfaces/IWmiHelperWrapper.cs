using System;
using System.Collections.Generic;
using System.Management;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// Defines a WMI Wrapper class.  This class and interface are used to make testing 
    /// successful.  Don't remove this class.
    /// </summary>
    public interface IWmiHelperWrapper : IDisposable
    {
        /// <summary>
        /// Gets the WMI class name.
        /// </summary>
        string ClassName { get; }
        /// <summary>
        /// Gets the WMI object collection.
        /// </summary>
        List<ManagementBaseObject> Collection { get; }
        /// <summary>
        /// Gets or sets the WMI connect time span.
        /// </summary>
        TimeSpan ConnectTimeSpan { get; set; }
        /// <summary>
        /// Gets the WMI target computer name.
        /// </summary>
        string ComputerName { get; }
        /// <summary>
        /// Gets the WMI name space.
        /// </summary>
        string NameSpace { get; }
        /// <summary>
        /// Gets the number of objects returned by a query.
        /// </summary>
        int ObjectCount { get; }

        /// <summary>
        /// Scopes and runs the WMI query.
        /// </summary>
        /// <param name="wmiNameSpace">WMI namespace</param>
        /// <param name="className">class name</param>
        /// <param name="throwExceptions"></param>
        /// <returns></returns>
        int ConnectAndQueryObjects(string wmiNameSpace, string className, bool throwExceptions = false);

        /// <summary>
        /// Retrieves the WMI property from the ManagementBaseObject.
        /// </summary>
        /// <param name="m">ManagementBaseObject</param>
        /// <param name="prop">WMI property name</param>
        /// <returns>WMI property value</returns>
        string GetProp(ManagementBaseObject m, string prop);

        /// <summary>
        /// Retrieves the WMI property from the ManagementBaseObject.
        /// </summary>
        /// <param name="m">ManagementBaseObject</param>
        /// <param name="prop">WMI property name</param>
        /// <returns>WMI property value</returns>
        bool GetBool(ManagementBaseObject m, string prop);

    }
}
