/*
 * Creates system information; useMock defaults to false.
 */
namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface ISystemInformationFactory
    {
        ISystemInformation Create(bool useMock = false);
    }
}
