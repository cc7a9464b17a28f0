/*
 * Filterable BIOS attribute data exposing only whether an admin password is set.
 */
namespace Torritix.TrustedDevice.Common.Interfaces
{
    public interface IBiosAttributeStatusData : IFilterableData
    {
        bool BiosAdminPasswordSet { get; }
    }
}
