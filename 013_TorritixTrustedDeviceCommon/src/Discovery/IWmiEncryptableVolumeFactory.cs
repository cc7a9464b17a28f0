/*
 * Contract listing encryptable volumes as WmiEncryptableVolume objects, either with no target or
 * for a named computer.
 */
using System.Collections.Generic;
using Torritix.TrustedDevice.Common.DataObjects;

namespace Torritix.TrustedDevice.Common.Discovery
{
    public interface IWmiEncryptableVolumeFactory
    {
        List<WmiEncryptableVolume> Discover();
        List<WmiEncryptableVolume> Discover(string computerName);
    }
}
