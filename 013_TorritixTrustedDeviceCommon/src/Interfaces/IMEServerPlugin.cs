/*
 * Server-side ME contract: fetch crypto and firmware info, request validation of one request, and
 * refresh policy.
 */
using Torritix.Client.Framework.Common;
using Torritix.Client.Framework.Plugin.Communication.Interfaces;
using Torritix.TrustedDevice.Common.DataObjects;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// Contracts required so that MEManager can communicate with MEPlugin.
    /// </summary>
    public interface IMEServerPlugin : IFrameworkPlugin
    {
        MECryptoAndFirmwareInfo RequestCryptoAndFirmwareInfo(System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
        /// <summary>
        /// Handles one MEValidationRequest, while RequestMeasurement on the driver side returns a
        /// list of them.
        /// </summary>
        MEValidationResult RequestFirmwareValidation(MEValidationRequest validationRequest,System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
        void UpdatePolicy();
    }

}
