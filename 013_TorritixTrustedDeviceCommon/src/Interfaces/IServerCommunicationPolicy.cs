/*
 * Settable server list and nested root certificate lists; BaseUri is typed int.
 */
using System.Collections.Generic;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IServerCommunicationPolicy
    {
        List<string> Servers { get; set; }
        int BaseUri { get; set; }
        List<List<string>> ServerRootCertificates { get; set; }
    }
}
