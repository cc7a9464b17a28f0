/*
 * Lists three deployment environments, valued 0 to 2 in declared order.
 */
namespace Torritix.DordeTor.Client.DomainModel;

public enum EEnvironmentType
{
    SIT,
    UAT,
    PROD
}
