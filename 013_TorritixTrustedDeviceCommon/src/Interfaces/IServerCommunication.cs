/*
 * Exposes server URLs, the service certificate verifier and the device registration pin list, and
 * accepts a device registration policy.
 */
using Torritix.Client.Framework.Security.Interfaces;
using System.Collections.Generic;
using Torritix.Client.Framework.Common;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IServerCommunication
    {
        string BaseUrl { get; }
        string ApiUrl { get; }
        string ServiceUrl { get; }
        string DevRegUrl { get; }
        ISslCertVerifier ServiceSslCertVerifier { get; }
        List<string> DevRegCertPinList { get; }
        void ApplyDeviceRegistrationPolicy(IDeviceRegistrationPolicy policy);
    }
}
