/*
 * Plugin contract that creates a device management context for a base URI.
 */
using System;
using Torritix.Client.Framework.Common;
using Torritix.Client.Framework.Security.Interfaces;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IDeviceManagementController : ITrustedDevicePluginBase, IFrameworkPlugin, IDataProvider
    {
        /// <summary>
        /// Verifier and tenant values default to null; the tenant trio matches Reregister's
        /// optional parameters.
        /// </summary>
        IDeviceManagementContext CreateContext(Uri managementReferenceBase, ISslCertVerifier verifier = null,
            string tenantName = null, string tenantApiKey = null, string tenantId = null);
    }
}
