/*
 * Declares a collector, identified by a GUID, that keeps a set of data providers which can be
 * added and removed.
 */
using System;
using System.Collections.Generic;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IDataCollector
    {
        Guid DataCollectorId { get; }
        IEnumerable<IDataProvider> Providers { get; }
        void AddProvider(IDataProvider provider);
        void RemoveProvider(IDataProvider provider);
    }
}
