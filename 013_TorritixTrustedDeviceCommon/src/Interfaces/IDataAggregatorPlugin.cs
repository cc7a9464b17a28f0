/*
 * Combines plugin, data provider, collector and aggregator roles, and adds listing of data types
 * and of data sources, either all of them or those for one type GUID.
 */
using System;
using System.Collections.Generic;
using Torritix.Client.Framework.Common;
using Torritix.TrustedDevice.Common.DataAggregator;

namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IDataAggregatorPlugin : IPluginBase, IFrameworkPlugin, IDataProvider, IDataCollector, IDataAggregator
    {
        IEnumerable<DataType> GetDataTypes();
        IEnumerable<DataSourceInfo> GetDataSources();
        IEnumerable<DataSourceInfo> GetDataSourcesByType(Guid typeId);
    }
}
