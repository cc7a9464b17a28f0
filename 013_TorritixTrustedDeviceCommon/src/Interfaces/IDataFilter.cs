/*
 * Carries a settable Location string, passed to IDataSource.GetData queries.
 */
namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IDataFilter
    {
        string Location { get; set; }
    }
}
