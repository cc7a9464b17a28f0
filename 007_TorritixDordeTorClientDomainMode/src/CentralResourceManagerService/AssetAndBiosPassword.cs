using System;
using System.Linq;
using System.Net;

namespace Torritix.DordeTor.Client.DomainModel.CentralResourceManagerService
{
    /// <summary>
    /// The model class representing the service provided BIOS password and asset tag.
    /// </summary>
    public class AssetAndBiosPassword
    {
        /// <summary>
        /// Bios password for the asset.
        /// </summary>
        public System.Security.SecureString Password { get; set; }

        /// <summary>
        /// Service tag of the asset.
        /// </summary>
        public string ServiceTag { get; set; }
    }

    /// <summary>
    /// Class represents the BIOS password query status, which is sent as the operation result.
    /// </summary>
    public class BiosPasswordQueryStatus
    {
        /// <summary>
        /// Exception details for tracking purpose in case the STIG Manager has queried the 
        /// on-prem manager API and it returns BAD_REQUEST, INTERNAL_SERVER_ERROR, NOT_FOUND errors.
        /// </summary>
        public string ExceptionDetails { get; set; }

        /// <summary>
        /// The original result code sent by the on-prem manager API.
        /// </summary>
        public string OnPremManagerReturnCode { get; set; }

        /// <summary>
        /// The status code of the STIG manager based on the error, if any received from the on-prem
        /// manager API.
        /// </summary>
        /// <remarks>The values are:
        /// <list type="bullet">
        /// <item><term><see cref="HttpStatusCode.OK"/></term><description>None of the errors are applicable.</description></item>
        /// <item><term><see cref="HttpStatusCode.BadGateway"/></term><description>On-prem manager will return BAD_REQUEST.</description></item>
        /// <item><term><see cref="HttpStatusCode.Unauthorized"/></term><description>On-prem manager will return AUTH_TOKEN_VALIDATION_FAILED.</description></item>
        /// <item><term><see cref="HttpStatusCode.NotFound"/></term><description>On-prem manager will return NOT_FOUND or 404.</description></item>
        /// <item><term><see cref="HttpStatusCode.InternalServerError"/></term><description>On-prem manager will return INTERNAL_SERVER_ERROR.</description></item>
        /// </list></remarks>
        public HttpStatusCode StatusCode { get; set; }
    }
}
