namespace Torritix.TrustedDevice.Common.DataAggregator
{
    /// <summary>
    /// A data source the aggregator knows (IDataAggregatorPlugin).
    /// </summary>
    public class DataSourceInfo
    {
    }
}
