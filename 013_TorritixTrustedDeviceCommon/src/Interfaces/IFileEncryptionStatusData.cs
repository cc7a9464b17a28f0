/*
 * Filterable data listing file encryption drivers alongside a list of upgrade code GUIDs.
 */
using System;
using System.Collections.Generic;
using Torritix.TrustedDevice.Common.DataObjects;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IFileEncryptionStatusData : IFilterableData
    {
        List<FileEncryptionProduct> FileEncryptionDrivers { get; }
        List<Guid> UpgradeCodes { get; }
    }
}
