/*
 * Plugin contract for BIOS server calls: fetch BIOS information, post results, query latest
 * versions and CVE data, report the API URL and refresh policy.
 */
using System.Threading;
using Torritix.Client.Framework.Common;
using Torritix.TrustedDevice.Common.DataObjects;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IBiosServerPlugin : ITrustedDevicePluginBase, IFrameworkPlugin, IDataProvider
    {
        /// <summary>
        /// Returns the list type that IBiosDriverPlugin.GetBiosResults consumes.
        /// </summary>
        IBiosInformationResponseList GetBiosInformationListRequest(BiosInformation biosInfo, CancellationToken cancellationToken = default(CancellationToken));
        IBiosResultsResponse PostBiosResults(BiosResults biosResults, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Unlike its siblings, this takes no cancellation token.
        /// </summary>
        IBiosLatestVersion BiosLatestVersion(string imageId);
        CveVerificationResponse GetBiosCveInformation(ISystemInformation systemInformation, CancellationToken cancellationToken = default(CancellationToken));
        string GetServerApiUrl();
        void UpdatePolicy();
    }
}
