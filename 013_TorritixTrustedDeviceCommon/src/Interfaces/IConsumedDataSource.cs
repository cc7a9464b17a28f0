using System;
using System.Collections.Generic;
using Torritix.TrustedDevice.Common.DataAggregator;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// Disposable wrapper over a data source; DataSource is write-only and set by the owner.
    /// </summary>
    public interface IConsumedDataSource: IDisposable
    {
        string DataSourceName { get; }
        Guid DataProviderId { get; }
        Guid DataSourceId { get; }
        IDataSource DataSource { set; }
        IEnumerable<DataType> DataTypes { get; }

        event EventHandler<SourceDataAvailableEventArgs> DataAvailable;

        /// <summary>
        /// Queries the most recent data from the 
        /// </summary>
        /// <param name="queryFilter">Information that define the scope of the query.  Can be null.</param>
        /// <returns>returns a type defined by the data type.</returns>
        object Query(string queryFilter = null);
    }
}
