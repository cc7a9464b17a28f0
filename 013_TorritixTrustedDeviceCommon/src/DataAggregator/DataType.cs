namespace Torritix.TrustedDevice.Common.DataAggregator
{
    /// <summary>
    /// A kind of data a data source provides (IDataSource, IDataAggregatorPlugin).
    /// </summary>
    public class DataType
    {
    }
}
