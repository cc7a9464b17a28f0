/*
 * Communication policy extended with device registration servers and their root certificates.
 */
using System.Collections.Generic;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IDeviceRegistrationPolicy : IServerCommunicationPolicy
    {
        List<string> DevRegServers { get; set; }
        List<List<string>> DevRegServerRootCertificates { get; set; }
    }
}
