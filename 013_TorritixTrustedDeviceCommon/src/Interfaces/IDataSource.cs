using System;
using System.Collections.Generic;
using Torritix.TrustedDevice.Common.DataAggregator;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    /// <summary>
    /// GetData accepts a null queryFilter; the returned object's type depends on the data type.
    /// </summary>
    public interface IDataSource
    {
        string DataSourceName { get; }
        DataSourceType DataSourceType { get; }
        Guid DataSourceId { get; }
        IEnumerable<DataType> DataTypes { get; }

        event EventHandler<SourceDataAvailableEventArgs> DataAvailable;

        /// <summary>
        /// Gets the data from the data source.
        /// </summary>
        /// <param name="filter">Information that quantity the provider data source</param>
        /// <param name="queryFilter">Information that define the scope of the query.  Can be null.</param>
        /// <returns>returns a type defined by the data type.</returns>
        object GetData(IDataFilter filter, string queryFilter = null); 

        void AddDataType(DataType dataType);
        
        void RemoveDataType(Guid dataTypeId);
    }
}
