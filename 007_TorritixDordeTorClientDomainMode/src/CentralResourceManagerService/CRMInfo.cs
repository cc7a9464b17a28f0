using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace Torritix.DordeTor.Client.DomainModel.CentralResourceManagerService
{
    /// <summary>
    /// Model to contain CRM activation related information.
    /// </summary>
    public class CrmInfo
    {
        /// <summary>
        /// If the crm instance information is successfully fetched from CRM API.
        /// </summary>
        public bool IsSuccess { get; set; } = false;

        /// <summary>
        /// The latest CRM version for the device.
        /// </summary>
        public string LatestVersion { get; set; }

        /// <summary>
        /// The CRM name where the client is registered.
        /// </summary>
        public string CrmFriendlyName { get; set; }

        /// <summary>
        /// Indicates whether the client is registered to any CRM.
        /// </summary>
        public bool IsIotProvisioned { get; set; } = false;

    }
}
