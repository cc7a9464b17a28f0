/*
 * Declares a disposable consumer, tied to an aggregator, that subscribes to sources by provider
 * and source GUID or by data type, and raises DataAvailable.
 */
using System;
using System.Collections.Generic;
using Torritix.TrustedDevice.Common.DataAggregator;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IDataConsumer: IDisposable
    {
        Guid DataConsumerId { get; }
        IDataAggregator DataAggregator { get; }
        IEnumerable<IConsumedDataSource> Sources { get; }

        event EventHandler<SourceDataAvailableEventArgs> DataAvailable;

        void AddDataSource(Guid providerId, Guid sourceId);
        
        void RemoveDataSource(Guid providerId, Guid sourceId);

        bool OnDataSourceChanged(DataSourceChangedEventArgs eventArgs);

        /// <summary>
        /// Maps an availability event back to the consumed source it refers to.
        /// </summary>
        IConsumedDataSource Find(SourceDataAvailableEventArgs eventArgs);

        void AddDataSourcesByType(Guid typeId);

    }
}
