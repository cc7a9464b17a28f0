/*
 * Scan frequency, with None as 0; Quarterly is 3, placed after Weekly.
 */
namespace Torritix.DordeTor.Client.DomainModel;

public enum EScanScheduled
{
    None,
    Monthly,
    Weekly,
    Quarterly
}
