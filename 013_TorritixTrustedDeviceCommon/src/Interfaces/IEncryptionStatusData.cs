/*
 * Filterable encryption status: BitLocker volume states, detected encryption products and file
 * encryption drivers, each a get-only list property.
 */
using System.Collections.Generic;
using Torritix.TrustedDevice.Common.DataObjects;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IEncryptionStatusData : IFilterableData
    {
        List<EncryptableVolume> BitlockerStatus { get; }
        List<ProductDetectionDefinition> DetectedProducts { get; }
        List<FileEncryptionProduct> FileEncryptionDrivers { get; }
    }
}
