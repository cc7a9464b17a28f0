using Torritix.Client.Framework.Common;
using System;
using Torritix.TrustedDevice.Common.Interfaces;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// Manage Path Integrity for Torritix folder
    /// All Torritix code should get IPathIntegrityImplementation object 
    /// in this GetPathIntegrityImplementation method
    /// </summary>
    public interface IPathIntegrityImplementationObject
    {
        /// <summary>
        /// Get IPathIntegrityImplementation object
        /// </summary>
        /// <param name="logHelper">log helper. If logHelper is null a new
        /// LogHelper will be created.</param>
        /// <returns>IPathIntegrityImplementation Object</returns>
        IPathIntegrityImplementation GetPathIntegrityImplementationObject(ILogHelper logHelper = null);
    }
}
