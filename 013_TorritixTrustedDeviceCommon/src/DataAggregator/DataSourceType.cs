/*
 * Names three kinds of data source, numbered from 1, so 0 is no member.
 */
namespace Torritix.TrustedDevice.Common.DataAggregator
{
    public enum DataSourceType
    {
        Records = 1,
        Stream = 2,
        Blob = 3
    }
}
