/*
 * Declares a provider, identified by a GUID, holding data sources that can be added or removed,
 * with an Updated event carrying source-change arguments.
 */
using System;
using System.Collections.Generic;
using Torritix.TrustedDevice.Common.DataAggregator;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IDataProvider
    {
        IEnumerable<IDataSource> Sources { get; }
        Guid DataProviderId { get; }
        event EventHandler<DataSourceChangedEventArgs> Updated;

        void AddSource(IDataSource source);
        void RemoveSource(IDataSource source);
    }
}
