/*
 * Declares an aggregator that creates consumers by ID, keeps them in a list, and looks up
 * providers and their sources by GUID.
 */
using System;
using System.Collections.Generic;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IDataAggregator
    {
        List<IDataConsumer> Consumers { get; }

        IDataConsumer CreateConsumer(Guid dataConsumerId);
        IEnumerable<Guid> QuerySources(Guid providerId);
        IEnumerable<Guid> ProviderIds { get; }

        IDataSource GetDataSource(Guid providerId, Guid sourceId);
    }
}
