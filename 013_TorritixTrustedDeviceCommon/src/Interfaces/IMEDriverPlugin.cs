/*
 * Driver-side ME contract: takes crypto info and firmware ranges and returns a list of validation
 * requests.
 */
using System.Collections.Generic;
using System.Threading;
using Torritix.Client.Framework.Common;
using Torritix.Client.Framework.Plugin.Communication.Interfaces;
using Torritix.TrustedDevice.Common.Constants;
using Torritix.TrustedDevice.Common.DataObjects;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// Contracts required so that MEDriverPlugin/Imports/VerificationProviderPlugin can communicate with the driver
    /// </summary>
    public interface IMEDriverPlugin : IFrameworkPlugin
    {
        /// <summary>
        /// The token has no default, unlike the server plugin's methods, so callers must pass one.
        /// </summary>
        List<MEValidationRequest> RequestMeasurement(MECryptoInfo meCryptoInfo,
            List<MEFirmwareInfo> meRangeInfoList, CancellationToken _cancellationToken);
    }


}
