/*
 * Creates IThreadHelper instances, so callers obtain thread helpers through an interface.
 */
namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IThreadHelperFactory
    {
        IThreadHelper CreateThreadHelper();
    }
}
